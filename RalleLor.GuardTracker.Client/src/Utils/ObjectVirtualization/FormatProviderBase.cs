/*
 * Routes ICustomFormatter calls to a typed FormatCore. GetFormat hands itself out only for
 * ICustomFormatter, and Format returns an empty string for any argument that is not T, null
 * included.
 */
using System;

namespace RalleLor.GuardTracker.Client.Utils.ObjectVirtualization
{
	public abstract class FormatProviderBase<T> : IFormatProvider, ICustomFormatter
	{
		protected abstract string FormatCore(T value);

		public object GetFormat(Type formatType)
		{
			return formatType == typeof(ICustomFormatter) ? this : null;
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			if(!(arg is T))
				return string.Empty;

			return FormatCore((T)arg);
		}
	}
}
