/*
 * Named list of extension strings; IndexOf on it uses case-sensitive string equality.
 */
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Common.UI.Maps
{
    public class FileExtensionCollection : List<string>
    {

    }
}
