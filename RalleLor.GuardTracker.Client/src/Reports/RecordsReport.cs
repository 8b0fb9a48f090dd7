using System.Data;
using DevExpress.XtraReports.UI;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Reports
{
    /// <summary>
    /// Report of log records: one row per record with the fields the log grid shows, as text.
    /// </summary>
    internal class RecordsReport : XtraReport
    {
        public RecordsReport(IRecord[] records)
        {
            DisplayName = GTLocalizer.GetString(GTStringId.Fmt_LogHeader);

            // The column names are the captions the report shows, so they are localized texts.
            var table = new DataTable();
            table.Columns.Add(GTLocalizer.GetString(GTStringId.Caption_Time));
            table.Columns.Add(GTLocalizer.GetString(GTStringId.Caption_Object));
            table.Columns.Add(GTLocalizer.GetString(GTStringId.Caption_Msg));
            // No caption id names the transport, so it is taken from the "Transport: {0}" tooltip
            // line without its value.
            table.Columns.Add(string.Format(GTLocalizer.GetString(GTStringId.Caption_AutotrackingTransport), string.Empty).Trim().TrimEnd(':'));
            table.Columns.Add(GTLocalizer.GetString(GTStringId.Caption_Title_Points));
            table.Columns.Add(GTLocalizer.GetString(GTStringId.Caption_Direction));
            table.Columns.Add(GTLocalizer.GetString(GTStringId.Caption_Responsible));

            foreach (IRecord record in records)
            {
                // A unit or responsible that is not found gives an empty cell, as in the log grid.
                IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(record.UnitId);
                IResponsible responsible = GTClient.Instance.ObjectManager.GetResponsibleById(record.ResponsibleId);

                table.Rows.Add(
                    record.TimeStamp.ConvertToString(),
                    unit == null ? string.Empty : unit.GetCaption(),
                    record.Message,
                    record.Transport.ConvertToString(),
                    record.PointsCount > 0 ? record.PointsCount.ToString() : string.Empty,
                    GetDirectionText(record.ConnectionDirection),
                    responsible == null ? string.Empty : responsible.GetCaption());
            }

            DataSource = table;
        }

        private static string GetDirectionText(Direction? direction)
        {
            if (direction == null)
                return string.Empty;

            return GTLocalizer.GetString(direction.Value == Direction.Incoming ? GTStringId.Caption_IncomingConnection : GTStringId.Caption_OutgoingConnection);
        }
    }
}
