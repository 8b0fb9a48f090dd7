/*
 * Reports design mode by checking whether the current process is named devenv.
 */
namespace RalleLor.GuardTracker.Client.Utils
{
	using System.Diagnostics;
	
	public static class DesignerUtils
	{
		public static bool IsDesignMode
		{
			get { return (Process.GetCurrentProcess().ProcessName == "devenv"); }
		}
	}
}
