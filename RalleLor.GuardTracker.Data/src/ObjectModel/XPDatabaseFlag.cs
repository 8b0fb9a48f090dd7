using System;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// One database-wide flag (see DatabaseFlagHelper), found by FlagId; its value is an optional
    /// integer or raw bytes.
    /// </summary>
    internal class XPDatabaseFlag : XPElement, IDatabaseFlag
    {
        public XPDatabaseFlag(Session session)
            : base(session)
        { }

        /// <summary>
        /// Flags are never copied from another object; they are changed through their values.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            throw new NotSupportedException();
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit((IDatabaseFlag)this);
        }

        public DatabaseFlagId FlagId
        {
            get { return flagId; }
            set { SetPropertyValue(nameof(FlagId), ref flagId, value); }
        }

        public int? IntValue
        {
            get { return intValue; }
            set { SetPropertyValue(nameof(IntValue), ref intValue, value); }
        }

        public byte[] Data
        {
            get { return data; }
            set { SetPropertyValue(nameof(Data), ref data, value); }
        }

        void IElement.Reload() => Reload();

        void IElement.Delete() => Delete();

        private DatabaseFlagId flagId;
        private int? intValue;
        private byte[] data;
    }
}
