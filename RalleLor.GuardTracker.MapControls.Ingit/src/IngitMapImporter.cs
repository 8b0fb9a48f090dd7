/*
 * Describes the Ingit map format to the map-loading framework: files with the "chart" and "gem"
 * extensions, identified by MapFormat 0. It also acts as the factory for IngitMapControl.
 * CreateMapControl does not use the file name passed to it, so the control it returns has no map
 * set until its MapFileName is assigned. SetupLoading hands back an options object that carries no
 * settings.
 */
using System.ComponentModel.Design;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;

namespace RalleLor.GuardTracker.MapControls.Ingit
{
    public class IngitMapImporter : IMapControlCreator, IImporter<MapFormat, bool>
    {
        internal static readonly FileDialogFilter filter =
            new FileDialogFilter("Ingit Map Files", new string[] { "chart", "gem" });

        public static readonly MapFormat Ingit = new MapFormat(0);

        #region IImporter<MapFormat,bool> Members

        public FileDialogFilter Filter
        {
            get { return filter; }
        }

        public MapFormat Format
        {
            get { return Ingit; }
        }

        public IImporterOptions SetupLoading()
        {
            return new IngitMapImporterOptions();
        }

        public bool Import(string fileName, IImporterOptions options)
        {
            return false;
        }

        #endregion IImporter<MapFormat,bool> Members

        #region IMapControlCreator Members

        public IMapControl CreateMapControl(string mapFileName)
        {
            return new IngitMapControl();
        }

        #endregion IMapControlCreator Members
    }
}
