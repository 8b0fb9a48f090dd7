using System.Runtime.CompilerServices;

// The first commit's database tests read RequestHandler.GetRecordTypes(), which is internal.
[assembly: InternalsVisibleTo("RalleLor.GuardTracker.Tests")]
