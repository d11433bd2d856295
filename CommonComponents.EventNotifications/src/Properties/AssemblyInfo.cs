using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GARVANEX.EventNotifications")]
