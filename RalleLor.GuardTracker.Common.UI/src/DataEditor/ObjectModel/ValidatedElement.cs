/*
 * Connects DevExpress error reporting to elements. Whole-object and per-property error requests
 * are forwarded to abstract cores that each subclass implements.
 */
using DevExpress.XtraEditors.DXErrorProvider;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
	public abstract class ValidatedElement : Element, IDXDataErrorInfo
	{
		public ValidatedElement(ElementSession session) : base(session)
		{
		}

		protected abstract void GetPropertyErrorCore(string propertyName, ErrorInfo info);

		protected abstract void GetErrorCore(ErrorInfo info);

		#region IDXDataErrorInfo

		void IDXDataErrorInfo.GetError(ErrorInfo info)
		{
			GetErrorCore(info);
		}

		void IDXDataErrorInfo.GetPropertyError(string propertyName, ErrorInfo info)
		{
			// Only the last segment of a dotted path is passed on, so "Device.Number" is validated
			// as "Number".
			string[] parts = propertyName.Split('.');
			string lastPart = parts.Length == 0 ? string.Empty : parts[parts.Length - 1];
			GetPropertyErrorCore(lastPart, info);
		}

		#endregion
	}
}
