using System.Runtime.CompilerServices;

// The tests call the presenters' internal members the views call.
[assembly: InternalsVisibleTo("UnitTests")]
