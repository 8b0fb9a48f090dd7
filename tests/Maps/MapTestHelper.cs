using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;
using RalleLor.GuardTracker.MapControls.ImageBased;
using RalleLor.GuardTracker.MapControls.Ingit;

namespace RalleLor.GuardTracker.Tests.Maps
{
    /// <summary>
    /// Opens a map file the way the client does: the plug-ins register their importers with the map
    /// loader manager, the importer is chosen by the file's extension and creates the map control.
    /// </summary>
    internal static class MapTestHelper
    {
        public static IMapControl OpenMap(string mapFileName)
        {
            var services = new ServiceContainer();
            var loaderManager = new MapLoaderManagerService();
            services.AddService(typeof(IMapLoaderManagerService), loaderManager);
            new ImageMapControlPlugin().Initialize(services);
            new IngitMapControlPlugin().Initialize(services);

            var importer = new ImportHelper<MapFormat, bool>().GetImporterByFileName(mapFileName, loaderManager);
            IMapControl map = ((IMapControlCreator)importer).CreateMapControl(mapFileName);
            map.MapFileName = mapFileName;
            return map;
        }

        public static Bitmap Paint(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }
    }
}
