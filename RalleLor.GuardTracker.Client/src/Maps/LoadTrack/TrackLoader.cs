/*
 * Lets the user pick a track file and sends its points to the server. The steps run in order: an
 * open dialog, a read through TrcFileReader, a check for a failed read or no points, a map service
 * call through the connection manager, then a message with the outcome. Cancelling the dialog ends
 * the method without a message, and each failure shows an error and stops.
 */
using System.Windows.Forms;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Maps.LoadTrack
{
    /// <summary>
    /// Loads a track file (.trc) chosen by the user and hands its points to the server, for a unit
    /// or, with a null unit, for no unit.
    /// </summary>
    internal static class TrackLoader
    {
        public static void LoadTrcFile(IUnit unit)
        {
            string fileName;
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = GTLocalizer.GetString(GTStringId.Caption_TrcFilesFilter);
                dialog.CheckFileExists = true;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                fileName = dialog.FileName;
            }

            GeoPoint[] points;
            if (!TrcFileReader.TryRead(fileName, out points))
            {
                MsgHelper.Error(GTLocalizer.GetString(GTStringId.Msg_TrackFileLoadError));
                return;
            }

            // A read that succeeds can still give null or no points, and both are reported as a
            // file with zero points.
            if (points == null || points.Length == 0)
            {
                MsgHelper.Error(string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_TrackFileZeroPoints), fileName));
                return;
            }

            // With no unit, the server is sent ObjectId.DontCare as the unit id.
            var unitId = unit == null ? ObjectId.DontCare : unit.Id;
            var loaded = GTClient.Instance.ConnectionManager.InvokeCall((server, ct) => server.MapService.LoadTrackAsync(unitId, fileName, points, ct));
            if (!loaded)
            {
                MsgHelper.Error(string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_TrackFileLoadFail), fileName));
                return;
            }

            // The message counts the points sent: a file of 250 points shows 250.
            if (unit == null)
                MsgHelper.Info(string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_TrackFileLoadedWithoutUnit), points.Length));
            else
                MsgHelper.Info(string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_TrackFileLoadedForUnit), unit.GetCaption(), points.Length));
        }
    }
}
