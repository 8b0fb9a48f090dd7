/*
 * Editor-side partition element that belongs to a device and exposes its number, hidden flag, name
 * and SMS identifier in a property grid ordered by SortOrder. One check decides both whether the
 * SMS identifier is shown and whether it is validated: the owning device's features must support
 * the Sms protocol family. If they do not, the property is filtered out and its validation always
 * passes. Errors reach the editor through the GetErrorCore and GetPropertyErrorCore hooks of
 * ValidatedElement. A state object from DtoFactory is attached after construction and is reachable
 * only through IPartition.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;


namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    public class Partition : ValidatedElement, IPartition
    {
        private string smsIdentifier;
        private string name;
        private int number;
        private bool hidden;
        /// <summary>
        /// Backing field for the owning device; it is hidden from the grid, so code sets it rather
        /// than the user.
        /// </summary>
        private Device device;

        public Partition(ElementSession session) : base(session) { }

        [Browsable(false)]
        public Device Device
        {
            get => device;
            set => SetPropertyValue(nameof(Device), ref device, value);
        }

        #region Filter

        /// <summary>
        /// Device is dereferenced without a null check, so a device must be assigned before
        /// filtering or validation reads this.
        /// </summary>
        private bool IsSmsIdentifierVisible => ((IDevice)Device).GetFeatures().IsProtocolSupported(ProtocolFamily.Sms);

        /// <summary>
        /// The base class adds its entries first; SmsIdentifier is then added only when the device
        /// lacks SMS support.
        /// </summary>
        protected override void FillFilteredProperties(List<string> list)
        {
            base.FillFilteredProperties(list);
            if (!IsSmsIdentifierVisible)
                list.Add(nameof(SmsIdentifier));
        }

        #endregion

        protected override void AfterConstruction()
        {
            // State has no public member, so it can only be assigned through the interface cast.
            base.AfterConstruction();
            ((IPartition)this).State = DtoFactory.Instance.CreateObject<IPartitionState>();
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            return ((IPartition)this).GetCaption();
        }

        #region Error Handling

        /// <summary>
        /// Object-level validation covers only the SMS identifier, so the object's error is the
        /// same as that property's error.
        /// </summary>
        protected override void GetErrorCore(ErrorInfo info)
        {
            if (!ValidateSmsIdentifier(info))
                return; 
        }

        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
        {
            // Properties other than SmsIdentifier leave info untouched, which means no error.
            switch (propertyName)
            {
                case nameof(SmsIdentifier):
                    ValidateSmsIdentifier(info);
                    break;
            }
        }

        private bool ValidateSmsIdentifier(ErrorInfo info)
        {
            // Returning before touching info means a device without SMS support never reports a
            // bad identifier, whatever the stored value is.
            if (!IsSmsIdentifierVisible)
                return true;

            // The format rules live in DataValidator; this method only turns a rejection into a
            // localized critical error.
            if (!DataValidator.IsSmsIdentifierValid(SmsIdentifier))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidSmsIdentifier);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// ReadOnly blocks editing in the grid only; code can still assign the number through the
        /// setter.
        /// </summary>
        [LocalizedDisplayName("Partition.Number")]
        [SortOrder(0)]
        [ReadOnly(true)]
        public int Number
        {
            get => number;
            set => SetPropertyValue(nameof(Number), ref number, value);
        }

        [LocalizedDisplayName("Partition.Hidden")]
        [SortOrder(1)]
        public bool Hidden
        {
            get => hidden;
            set => SetPropertyValue(nameof(Hidden), ref hidden, value);
        }

        [LocalizedDisplayName("Partition.Name")]
        [SortOrder(2)]
        public string Name
        {
            get => name;
            set => SetPropertyValue(nameof(Name), ref name, value);
        }

        [LocalizedDisplayName("Partition.SmsIdentifier")]
        [SortOrder(3)]
        public string SmsIdentifier
        {
            get => smsIdentifier;
            set => SetPropertyValue(nameof(SmsIdentifier), ref smsIdentifier, value);
        }

        #region Implementation Of IPartition

        IDevice IPartition.Device
        {
            get => Device;
            // Any IDevice that is not this editor's Device type fails the cast with an
            // InvalidCastException.
            set => Device = (Device)value;
        }

        /// <summary>
        /// Plain storage held only behind the interface, filled by AfterConstruction.
        /// </summary>
        IPartitionState IPartition.State { get; set; }

        #endregion
    }
}
