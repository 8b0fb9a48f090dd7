/*
 * Wires the image-based map importers into the host's services during plugin initialization. It
 * reuses the bitmap loader and thread pool services already in the container, or creates and
 * registers default ones, so the importers and later users share one instance of each. Both
 * importers are then registered with the map loader manager only if that service exists. Without
 * it, the two services are still added but no importer is registered.
 */
using System.ComponentModel.Design;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Services;
using RalleLor.GuardTracker.Services.Implementation;

namespace RalleLor.GuardTracker.MapControls.ImageBased
{
   public class ImageMapControlPlugin : IGuardTrackerPlugin
   {
      #region IGuardTrackerPlugin implementation

      public void Initialize(IServiceContainer services)
      {
         IMultiScaleTiledBitmapLoaderService bitmapLoaderService = (IMultiScaleTiledBitmapLoaderService)services.GetService(typeof(IMultiScaleTiledBitmapLoaderService));
         if (bitmapLoaderService == null)
         {
            bitmapLoaderService = new MultiScaleTiledBitmapLoaderService();
            services.AddService(typeof(IMultiScaleTiledBitmapLoaderService), bitmapLoaderService);
         }

         IThreadPoolService threadPoolService = (IThreadPoolService)services.GetService(typeof(IThreadPoolService));
         if (threadPoolService == null)
         {
            threadPoolService = new ExtendedThreadPoolService();
            services.AddService(typeof(IThreadPoolService), threadPoolService);
         }

         // Looked up last because the importers built below need both services resolved above.
         IMapLoaderManagerService service = (IMapLoaderManagerService)services.GetService(typeof(IMapLoaderManagerService));
         if (service != null)
         {
            service.RegisterImporter(new OziMapImporter(bitmapLoaderService));
            service.RegisterImporter(new WebServiceMapImporter(threadPoolService));
         }
      }

      #endregion
   }
}
