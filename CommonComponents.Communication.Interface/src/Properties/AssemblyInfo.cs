using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("CommonComponents.Communication")]
