/*
 * Gives the English text for each string id of the image-map plug-in; an id without a case of its
 * own comes back as its enum name.
 */
namespace RalleLor.GuardTracker.DatabasePacker.Localization {
   public static class GuardTrackerImageMapPluginLocalizer {
      public static string GetString(GuardTrackerImageMapPluginStringId id) {
         switch (id) {
            case GuardTrackerImageMapPluginStringId.Msg_MapLoadError:
               return "The map could not be loaded.";
            case GuardTrackerImageMapPluginStringId.Msg_Loading:
               return "Loading...";
            default:
               return id.ToString();
         }
      }
   }
}
