using System.Resources;
using System.Runtime.CompilerServices;

// The language of the embedded resources; the settings page lists it among the interface languages.
[assembly: NeutralResourcesLanguage("en")]
// The NUnit tests start the client past its entry point (login, main window).
[assembly: InternalsVisibleTo("RalleLor.GuardTracker.Tests")]
