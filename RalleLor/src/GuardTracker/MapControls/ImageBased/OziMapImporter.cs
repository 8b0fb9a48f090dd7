/*
 * Importer and map control factory for OziExplorer map files. The file dialog filter and MapFormat
 * are static, so every instance reports the same ones. CreateMapControl builds a fresh
 * OziMapLoader from the bitmap loader service passed in and loads the named file. It wraps the
 * resulting map in a new ImageBasedMapControl, or returns null when loading yields no map.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;
using RalleLor.GuardTracker.Services;

namespace RalleLor.GuardTracker.MapControls.ImageBased
{
   public class OziMapImporter : IMapControlCreator, IImporter<MapFormat, bool>
   {
      #region Static members

      internal static readonly FileDialogFilter filter = new FileDialogFilter("OziExplorer Map Files", "map");

      public static readonly MapFormat OziExplorer = new MapFormat(2);

      #endregion

      readonly IMultiScaleTiledBitmapLoaderService bitmapLoaderService;

      public OziMapImporter(IMultiScaleTiledBitmapLoaderService bitmapLoaderService)
      {
         this.bitmapLoaderService = bitmapLoaderService;
      }

      #region IImporter<MapFormat, bool> implementation

      public FileDialogFilter Filter
      {
         get { return OziMapImporter.filter; }
      }

      public MapFormat Format
      {
         get { return OziMapImporter.OziExplorer; }
      }

      /// <summary>
      /// Returns an options object with no settings, which satisfies the importer contract.
      /// </summary>
      public IImporterOptions SetupLoading()
      {
         return new OziMapImporterOptions();
      }

      public bool Import(string fileName, IImporterOptions options)
      {
         return false;
      }

      #endregion

      #region IMapControlCreator implementation

      public IMapControl CreateMapControl(string mapFileName)
      {
         OziMapLoader loader = new OziMapLoader(bitmapLoaderService);
         ImageBasedMap map = loader.LoadMap(mapFileName);
         if (map == null)
            return null;

         return new ImageBasedMapControl { Map = map };
      }

      #endregion
   }

   /// <summary>
   /// Empty options type returned by SetupLoading.
   /// </summary>
   public class OziMapImporterOptions : IImporterOptions
   {
   }
}
