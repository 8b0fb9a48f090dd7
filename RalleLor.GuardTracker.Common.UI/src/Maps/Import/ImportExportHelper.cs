/*
 * Shared base for import and export helpers: turns a filter collection into the single filter
 * string a file dialog takes, and raises the localized unsupported-format error.
 */
using System;
using System.Text;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.UI.Maps.Import
{
    public abstract class ImportExportHelper
    {
        protected ImportExportHelper()
        {
        }
        /// <summary>
        /// Joins each filter's ToString with '|' between them and no trailing bar, so filters A, B,
        /// C give "A|B|C"; an empty collection gives an empty string.
        /// </summary>
        protected string CreateFilterString(FileDialogFilterCollection filters)
        {
            int count = filters.Count;
            if (count <= 0)
                return string.Empty;
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(filters[0].ToString());
            for (int i = 1; i < count; i++)
            {
                stringBuilder.Append('|');
                stringBuilder.Append(filters[i].ToString());
            }
            return stringBuilder.ToString();
        }
        protected void ThrowUnsupportedFormatException()
        {
            throw new Exception(GTLocalizer.GetString(GTStringId.Msg_UnsupportedFormatException));
        }
    }
}
