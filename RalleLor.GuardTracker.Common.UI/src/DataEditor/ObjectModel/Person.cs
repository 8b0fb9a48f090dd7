/*
 * Editor-side person record with name parts, phone numbers and an owned Address, validated through
 * the hooks of ValidatedElement. Two flags that callers set tune the checks. SurnameMandatory
 * makes an empty surname a critical error, and ValidateMobileStrong sends even an empty mobile
 * through DataValidator instead of accepting it. The person creates its Address after construction
 * and deletes it when it is deleted itself, so the address lives exactly as long as the person.
 * Owner is a back-reference that a container such as Squad sets to the element holding this
 * person.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;

using IAddress = RalleLor.GuardTracker.Common.ObjectModel.Interfaces.IAddress;


namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    internal class Person : ValidatedElement, IPerson
    {
        private string firstName;
        private string middleName;
        private string surname;
        private string mobile;
        private string phone;
        private Address address;

        public Person(ElementSession session) : base(session) { }

        #region Options

        [LocalizedDisplayName("Person.Address")]
        [SortOrder(5)]
        public Address Address
        {
            get => address;
            set => SetPropertyValue(nameof(Address), ref address, value);
        }

        #endregion 

        /// <summary>
        /// A plain auto-property hidden from the grid; setting it raises no change notification by
        /// itself.
        /// </summary>
        [Browsable(false)]
        public bool ValidateMobileStrong { get; set; }

        [Browsable(false)]
        public bool SurnameMandatory { get; set; }

        /// <summary>
        /// The validation flags notify no one when they change, so this raises a change with no
        /// property name to make listeners re-read the person.
        /// </summary>
        public void Invalidate()
        {
            OnChanged();
        }

        protected override void OnDeleted()
        {
            // Address is dereferenced without a check, so it must be non-null when the person is
            // deleted.
            Address.Delete();
            base.OnDeleted();
        }

        public override void Visit(IElementVisitor visitor)
        {
             visitor.Visit(this);
        }

        public override string ToString()
        {
            return ((IPerson)this).GetCaption();
        }

        protected override void AfterConstruction()
        {
            base.AfterConstruction();
            // Each new person gets a fresh Address in the same session, so newly constructed
            // persons never have a null Address.
            Address = new Address(Session);
        }

        #region Error Handling

        private bool ValidateSurname(ErrorInfo info)
        {
            // When the surname is optional, any value passes, including null.
            if (!SurnameMandatory)
                return true;

            if (string.IsNullOrEmpty(Surname))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidLastName);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        private bool ValidateMobile(ErrorInfo info)
        {
            // With the flag off, an empty or null mobile passes at once, while a non-empty one
            // such as "abc" still goes to the validator; with the flag on, even null goes to the
            // validator.
            if (!ValidateMobileStrong && string.IsNullOrEmpty(Mobile))
                return true;

            if (!DataValidator.IsMobileValid(Mobile))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidMobile);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        protected override void GetErrorCore(ErrorInfo info)
        {
            // Surname is checked before mobile and the first failure stops, so info carries at
            // most one message; when both fail, it is the surname message.
            if (!ValidateSurname(info))
                return;

            if (!ValidateMobile(info))
                return;
        }

        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
        {
            // Other properties, such as Phone or FirstName, have no rule and leave info untouched.
            switch (propertyName)
            {
                case nameof(Surname):
                    ValidateSurname(info);
                    break;
                case nameof(Mobile):
                    ValidateMobile(info);
                    break;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// RefreshProperties.All makes the property grid re-query every property after this one
        /// changes, so error marks on the other fields are redrawn too.
        /// </summary>
        [LocalizedDisplayName("Person.Surname")]
        [SortOrder(0)]
        [RefreshProperties(RefreshProperties.All)]
        public string Surname
        {
            get => surname;
            set => SetPropertyValue(nameof(Surname), ref surname, value);
        }

        [LocalizedDisplayName("Person.FirstName")]
        [SortOrder(1)]
        [RefreshProperties(RefreshProperties.All)]
        public string FirstName
        {
            get => firstName;
            set => SetPropertyValue(nameof(FirstName), ref firstName, value);
        }

        [LocalizedDisplayName("Person.MiddleName")]
        [SortOrder(2)]
        [RefreshProperties(RefreshProperties.All)]
        public string MiddleName
        {
            get => middleName;
            set => SetPropertyValue(nameof(MiddleName), ref middleName, value);
        }

        [LocalizedDisplayName("Person.Mobile")]
        [SortOrder(3)]
        [RefreshProperties(RefreshProperties.All)]
        public string Mobile
        {
            get => mobile;
            set => SetPropertyValue(nameof(Mobile), ref mobile, value);
        }

        [LocalizedDisplayName("Person.Phone")]
        [SortOrder(4)]
        [RefreshProperties(RefreshProperties.All)]
        public string Phone
        {
            get => phone;
            set => SetPropertyValue(nameof(Phone), ref phone, value);
        }

        #endregion

        #region Implementation Of IPerson

        IAddress IPerson.Address
        {
            get => Address;
            // Only this editor's Address type is accepted; any other IAddress throws
            // InvalidCastException.
            set => Address = (Address)value;
        }

        /// <summary>
        /// Squad's Chief setter sets and clears this value; the person never sets it itself.
        /// </summary>
        [Browsable(false)]
        public IElement Owner { get; set; }

        #endregion
    }
}
