/*
 * Adds validation to a persistent element by routing the error-info calls to subclass checks,
 * passing only the last segment of a dotted property path.
 */
using System;

using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;

using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
	[NonPersistent]
	internal abstract class XPValidatedElement : XPElement, IDXDataErrorInfo
	{
		#region Construction
		public XPValidatedElement(Session session) : base(session) { }
		#endregion

		#region Methods (IDXDataErrorInfo members)
		public void GetError(ErrorInfo info)
		{
			GetErrorCore(info);
		}

		public void GetPropertyError(string propertyName, ErrorInfo info)
		{
			// Example: "Unit.Number" is passed on as "Number"; a name with no dot is passed on
			// unchanged.
			string[] tokens = propertyName.Split(new char[]{'.'});
			string	 member = tokens.Length == 0 ? string.Empty : tokens[tokens.Length - 1];
			GetPropertyErrorCore(member, info);
		}
		#endregion

		#region Methods (abstract)
		protected abstract void GetPropertyErrorCore(string propertyName, ErrorInfo info);
		protected abstract void GetErrorCore(ErrorInfo info);
		#endregion
	}
}
