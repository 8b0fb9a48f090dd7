/*
 * Persists one raw byte array as an XPO object and exposes it through IServerConfigData. The Data
 * setter goes through SetPropertyValue so XPO tracks the change.
 */
using System;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using DevExpress.Xpo;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
	internal class XPServerConfigData : XPElement, IServerConfigData
	{
		private byte[] data;

		#region Construction

		public XPServerConfigData(Session session)
			: base(session)
		{ }

		#endregion

		public override void Assign(XPElement obj)
		{
			// Copying between instances is rejected for this type, so Assign always throws
			// NotSupportedException.
			throw new NotSupportedException();
		}

		public override void Visit(IXPElementVisitor visitor)
		{
			visitor.Visit(this);
		}

		public override void Visit(IElementVisitor visitor)
		{
			visitor.Visit((IServerConfigData) this);
		}

		public byte[] Data
		{
			get { return data; }
			set { SetPropertyValue(nameof(Data), ref data, value); }
		}

		#region IElement Members

		void IElement.Reload() => Reload();

		void IElement.Delete() => Delete();

		#endregion
	}
}
