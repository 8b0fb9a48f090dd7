/*
 * Formats Transport values for display through their ConvertToString extension.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Extensions;

namespace RalleLor.GuardTracker.Client.Utils.ObjectVirtualization
{
	internal class TransportFormatProvider : FormatProviderBase<Transport>
	{
		protected override string FormatCore(Transport value)
		{
			return value.ConvertToString();
		}
	}
}
