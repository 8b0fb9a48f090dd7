/*
 * Enforces a single running instance with a named mutex, owned on creation and named by AppInfo. A
 * second instance gets an info message and false, while test mode skips the check and returns a
 * null mutex.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using System.Threading;

namespace RalleLor.GuardTracker.Client.Utils
{
	internal static class InstanceHelper
	{
		public static bool ValidateUniqueInstance(out Mutex mutex)
		{
			mutex = null;
			if(AppHelper.IsTestsMode)
				return true;

			bool createdNew;
			mutex = new Mutex(true, AppHelper.AppInfo, out createdNew);

			if(createdNew)
				return true;

			var message = string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_CantRunSecondApplicationInstance), AppHelper.AppInfo);
			MsgHelper.Info(message);
			
			return false;
		}
	}
}
