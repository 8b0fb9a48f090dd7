/*
 * Persists one partition of a device as an XPO object that is paired one-to-one with an aggregated
 * XPPartitionState. The State and Partition setters on the two classes each update the other side,
 * so changing either end keeps both references in step. New partitions get a fresh state in
 * AfterConstruction. Whether the device supports the SMS protocol family decides two things:
 * whether SmsIdentifier is filtered out of the editable properties, and whether it is validated.
 * Assign copies only the user-editable values (Hidden, Name, SmsIdentifier), never Number, Device
 * or State.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    internal class XPPartition : XPValidatedElement, IPartition
    {
        private string smsIdentifier;
        private string name;
        private int number;
        private bool hidden;

        /// <summary>
        /// Owning device. IsSmsIdentifierVisible dereferences it without a null check, so it must
        /// be set before properties are filtered or the partition is validated.
        /// </summary>
        private XPDevice device;
        private XPPartitionState state;

        #region Constructor

        public XPPartition(Session session)
            : base(session)
        { }

        #endregion

        #region Service properties

        /// <summary>
        /// Association attribute: XPO pairs this reference with the matching association on
        /// XPDevice.
        /// </summary>
        [Association]
        [Browsable(false)]
        public XPDevice Device
        {
            get { return device; }
            set { SetPropertyValue(nameof(Device), ref device, value); }
        }

        [Browsable(false)]
        [Aggregated]
        public XPPartitionState State
        {
            get { return state; }
            set
            {
                // This early return ends the mutual recursion. Setting State to s calls
                // s.Partition = this, whose setter calls this.State = s again, which returns here
                // because s is already stored.
                if (value == state)
                    return;

                var prevState = state;
                state = value;
                // While XPO is loading from storage, only the field is set. Each side is loaded
                // with its own stored value, so no back-reference fixing and no OnChanged are
                // needed.
                if(IsLoading)
                    return;

                // The old state is detached only if it still points here, so a state that was
                // already moved to another partition keeps its new owner.
                if (prevState != null && prevState.Partition == this)
                    prevState.Partition = null;

                if (state != null)
                    state.Partition = this;

                OnChanged(nameof(State));
            }
        }

        #endregion

        #region Overridden methods

        private bool IsSmsIdentifierVisible
        {
            // Reflects the device's capabilities, not the identifier's value. Both property
            // filtering and SMS validation depend on it.
            get { return Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Sms); }
        }

        /// <summary>
        /// Names added to the list are filtered out. SmsIdentifier is removed when the device lacks
        /// SMS support, which is the same case in which ValidateSmsIdentifier skips its check.
        /// </summary>
        protected override void FillFilteredProperties(List<string> list)
        {
            base.FillFilteredProperties(list);

            if (!IsSmsIdentifierVisible)
                list.Add(nameof(SmsIdentifier));
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();

            // Assigned through the State setter rather than the field, so the new state's
            // Partition points back here before the object is first saved.
            State = new XPPartitionState(Session);
        }

        public override string ToString()
        {
            return this.GetCaption();
        }

        /// <summary>
        /// Anything that is not an XPPartition is ignored silently. Number, Device and State are
        /// left unchanged, so copying settings never moves a partition to another device or slot.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            var part = obj as XPPartition;
            if (part == null)
                return;

            Hidden = part.Hidden;
            Name = part.Name;
            SmsIdentifier = part.SmsIdentifier;
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        #endregion

        #region IPartition members

        /// <summary>
        /// ReadOnly affects only editors; code can still set Number through SetPropertyValue.
        /// </summary>
        [LocalizedDisplayName(LocalizationKeys.Partition_Number)]
        [SortOrder(0)]
        [ReadOnly(true)]
        public int Number
        {
            get { return number; }
            set { SetPropertyValue(nameof(Number), ref number, value); }
        }

        [LocalizedDisplayName(LocalizationKeys.Partition_Hidden)]
        [SortOrder(1)]
        public bool Hidden
        {
            get { return hidden; }
            set { SetPropertyValue(nameof(Hidden), ref hidden, value); }
        }

        [LocalizedDisplayName(LocalizationKeys.Partition_Name)]
        [Size(255)]
        [SortOrder(2)]
        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        [LocalizedDisplayName(LocalizationKeys.Partition_SmsIdentifier)]
        [Size(255)]
        [SortOrder(3)]
        public string SmsIdentifier
        {
            get { return smsIdentifier; }
            set { SetPropertyValue(nameof(SmsIdentifier), ref smsIdentifier, value); }
        }

        IDevice IPartition.Device
        {
            get { return Device; }
            // The cast throws InvalidCastException if an IDevice of another implementation is
            // passed.
            set { Device = (XPDevice)value; }
        }

        IPartitionState IPartition.State
        {
            get { return State; }
            set { State = (XPPartitionState)value; }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Object-level validation checks only the SMS identifier, and the return stops at the
        /// first failure.
        /// </summary>
        protected override void GetErrorCore(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            if(!ValidateSmsIdentifier(info))
                return;
        }

        /// <summary>
        /// Only SmsIdentifier has a per-property check; errors for every other property name are
        /// left empty.
        /// </summary>
        protected override void GetPropertyErrorCore(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            switch (propertyName)
            {
                case nameof(SmsIdentifier):
                    ValidateSmsIdentifier(info);
                    break;
            }
        }

        /// <summary>
        /// Returns false and fills info with a critical error only when SMS is supported and
        /// DataValidator rejects the value. Without SMS support, any value, null included, passes.
        /// </summary>
        private bool ValidateSmsIdentifier(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            if(!IsSmsIdentifierVisible)
                return true;

            if (!DataValidator.IsSmsIdentifierValid(SmsIdentifier))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidSmsIdentifier);
                info.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                return false;
            }
            return true;
        }

        #endregion
    }

    /// <summary>
    /// XPO keeps no optimistic-lock field for this class, so concurrent saves of the same state are
    /// not rejected as conflicts.
    /// </summary>
    [OptimisticLocking(false)]
    internal class XPPartitionState : XPElement, IPartitionState
    {
        #region Constructor

        public XPPartitionState(Session session)
            : base(session)
        { }

        #endregion

        #region Service properties

        public XPPartition Partition
        {
            get { return partition; }
            // Mirrors XPPartition.State: the equality check ends the mutual recursion, loading
            // skips the cross-updates, and the previous partition is cleared only if it still
            // points here.
            set
            {
                if (value == partition)
                    return;

                var prevPart = partition;
                partition = value;
                if (IsLoading)
                    return;

                if (prevPart != null && prevPart.State == this)
                    prevPart.State = null;

                if (partition != null)
                    partition.State = this;

                OnChanged(nameof(Partition));
            }
        }

        #endregion

        #region Overridden methods

        public override void Assign(XPElement obj)
        {
            // A state cannot be copied from another element; calling Assign always throws.
            throw new System.NotSupportedException();
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        #endregion

        #region IPartitionState members

        /// <summary>
        /// A nullable bool, so it has three values: true, false and null.
        /// </summary>
        public bool? Arm
        {
            get { return arm; }
            set { SetPropertyValue(nameof(Arm), ref arm, value); }
        }


        IPartition IPartitionState.Partition
        {
            get { return Partition; }
            set { Partition = (XPPartition) value; }
        }

        int IPartitionState.PartitionNumber
        {
            // Both accessors throw, so code that reads or writes PartitionNumber through
            // IPartitionState cannot work with this class and must go through Partition.
            get { throw new System.NotSupportedException(); }
            set { throw new System.NotSupportedException(); }
        }

        #endregion

        private bool? arm;
        private XPPartition partition;
    }
}
