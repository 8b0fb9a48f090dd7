/*
 * Carries no settings and is returned by the Ingit importer's SetupLoading to satisfy
 * IImporterOptions.
 */
using RalleLor.GuardTracker.Common.UI.Maps.Import;

namespace RalleLor.GuardTracker.MapControls.Ingit
{
    public class IngitMapImporterOptions : IImporterOptions
    {
    }
}
