using System.Threading;
using NUnit.Framework;

// All tests run on the one STA worker: Mono's WindowsFormsSynchronizationContext posts through one
// control made by the first thread that creates a control, so a control made first on another worker
// would leave the continuations of the client's async handlers (e.g. the data editor's save) unrun.
[assembly: Apartment(ApartmentState.STA)]
