/*
 * Calls a parameterless non-public instance method by name. Public methods are not searched, and a
 * null object or an unknown name does nothing.
 */
using System.Reflection;

namespace RalleLor.GuardTracker.Client.Utils
{
	public static class ReflectionUtils
	{
		public static void InvokeMethod(object obj, string name)
		{
			if(obj == null)
				return;
			var me = obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
			if(me != null)
				me.Invoke(obj, null);
		}
	}
}
