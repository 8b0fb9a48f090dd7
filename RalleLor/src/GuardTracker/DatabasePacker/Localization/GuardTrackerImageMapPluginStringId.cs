/*
 * Lists string identifiers for the image map plugin's load-error and loading messages.
 */
namespace RalleLor.GuardTracker.DatabasePacker.Localization {
   public enum GuardTrackerImageMapPluginStringId {
      Msg_MapLoadError,
      Msg_Loading,
   }
}
