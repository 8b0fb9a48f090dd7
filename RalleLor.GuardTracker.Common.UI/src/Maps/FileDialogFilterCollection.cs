/*
 * Named list of FileDialogFilter items, adding nothing beyond the type name.
 */
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Common.UI.Maps
{
    public class FileDialogFilterCollection : List<FileDialogFilter>
    {
    }
}
