/*
 * Importer and map control factory for web map service configuration files. The filter and format
 * are static and shared by all instances. CreateMapControl gives a new WebServiceMapLoader the
 * thread pool service from the constructor, loads the named configuration and returns null if no
 * map results. Unlike the OziExplorer importer, the control it returns has ZoomLevelSupported set.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;
using RalleLor.GuardTracker.Services;

namespace RalleLor.GuardTracker.MapControls.ImageBased
{
   public class WebServiceMapImporter : IMapControlCreator, IImporter<MapFormat, bool>
   {
      #region Static members

      internal static readonly FileDialogFilter filter = new FileDialogFilter("Web Map Service Configuration Files", "wmp");

      public static readonly MapFormat WebServiceExplorer = new MapFormat(3);

      #endregion

      readonly IThreadPoolService threadPoolService;

      public WebServiceMapImporter(IThreadPoolService threadPoolService)
      {
         this.threadPoolService = threadPoolService;
      }

      #region IImporter<MapFormat, bool> implementation

      public FileDialogFilter Filter
      {
         get { return WebServiceMapImporter.filter; }
      }

      public MapFormat Format
      {
         get { return WebServiceMapImporter.WebServiceExplorer; }
      }

      public IImporterOptions SetupLoading()
      {
         return new WebServiceMapImporterOptions();
      }

      public bool Import(string fileName, IImporterOptions options)
      {
         return false;
      }

      #endregion

      #region IMapControlCreator implementation

      public IMapControl CreateMapControl(string mapFileName)
      {
         WebServiceMapLoader loader = new WebServiceMapLoader(threadPoolService);
         ImageBasedMap map = loader.LoadMap(mapFileName);
         if (map == null)
            return null;

         // ZoomLevelSupported is set here only; the OziExplorer importer leaves it at its default.
         return new ImageBasedMapControl { Map = map, ZoomLevelSupported = true };
      }

      #endregion
   }

   /// <summary>
   /// Empty options type returned by SetupLoading; it carries no settings.
   /// </summary>
   public class WebServiceMapImporterOptions : IImporterOptions
   {
   }
}
