/*
 * Persists a person with surname, first and middle names, mobile and landline numbers, and an
 * aggregated XPAddress that every new instance creates in AfterConstruction. Two flags set by the
 * caller shape validation: SurnameMandatory makes an empty surname an error, and
 * ValidateMobileStrong makes an empty mobile go through the format check too. Object-level
 * validation reports only the first failure. Per-property validation reports the error for Surname
 * or Mobile alone. Assign copies the names and numbers and copies the address contents into this
 * person's own address.
 */
using System.ComponentModel;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    internal class XPPerson : XPValidatedElement, IPerson
    {
        #region Constructor

        public XPPerson(Session session)
            : base(session)
        { }

        #endregion

        #region Service properties

        /// <summary>
        /// When false, an empty mobile is accepted and only non-empty values are checked. When
        /// true, an empty mobile must also pass DataValidator.IsMobileValid.
        /// </summary>
        [Browsable(false)]
        public bool ValidateMobileStrong { get; set; }

        /// <summary>
        /// When false, ValidateSurname accepts any surname, including null.
        /// </summary>
        [Browsable(false)]
        public bool SurnameMandatory { get; set; }

        /// <summary>
        /// Raises a change notification without changing any value. The two flags above are plain
        /// auto-properties that notify nothing on their own, so this is how a change to them is
        /// announced.
        /// </summary>
        public void Invalidate()
        {
            OnChanged();
        }

        #endregion

        #region Overriden methods

        public override void AfterConstruction()
        {
            base.AfterConstruction();

            // Each new person owns its own address object, and Assign depends on that because it
            // writes into Address instead of replacing it.
            Address = new XPAddress(Session);
        }

        public override string ToString()
        {
            return this.GetCaption();
        }

        /// <summary>
        /// Non-XPPerson input is ignored. Address.Assign copies the contents, so the two people
        /// never share one address object; both addresses must be non-null. Owner is not copied.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            var person = obj as XPPerson;
            if (person == null)
                return;

            Surname = person.Surname;
            FirstName = person.FirstName;
            MiddleName = person.MiddleName;
            Mobile = person.Mobile;
            Phone = person.Phone;
            Address.Assign(person.Address);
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

        #region Validation

        /// <summary>
        /// Example: with SurnameMandatory true, a Surname of null or "" sets a critical error and
        /// returns false; with the flag false it returns true immediately.
        /// </summary>
        private bool ValidateSurname(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            if(!SurnameMandatory)
                return true;
            if (string.IsNullOrEmpty(Surname))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidLastName);
                info.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Trace: flag false and Mobile null returns true at once. Flag false and Mobile "123" goes
        /// to IsMobileValid. Flag true and Mobile null also goes to IsMobileValid and fails there
        /// unless that validator accepts null.
        /// </summary>
        private bool ValidateMobile(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            if(!ValidateMobileStrong && string.IsNullOrEmpty(Mobile))
                return true;
            if (!DataValidator.IsMobileValid(Mobile))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidMobile);
                info.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Surname is checked before Mobile. Each check writes into the same info, so returning on
        /// the first failure keeps the surname message from being overwritten.
        /// </summary>
        protected override void GetErrorCore(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            if(!ValidateSurname(info))
                return;
            if(!ValidateMobile(info))
                return;
        }

        /// <summary>
        /// Only Surname and Mobile have per-property checks; the names and phone fields are never
        /// validated.
        /// </summary>
        protected override void GetPropertyErrorCore(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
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

        #region IPerson members

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after this one
        /// changes, so dependent errors and captions update together.
        /// </summary>
        [LocalizedDisplayName(LocalizationKeys.Person_Surname)]
        [Size(255)]
        [SortOrder(0)]
        [RefreshProperties(RefreshProperties.All)]
        public string Surname
        {
            get { return surname; }
            set { SetPropertyValue(nameof(Surname), ref surname, value); }
        }

        [LocalizedDisplayName(LocalizationKeys.Person_FirstName)]
        [Size(255)]
        [SortOrder(1)]
        [RefreshProperties(RefreshProperties.All)]
        public string FirstName
        {
            get { return firstName; }
            set { SetPropertyValue(nameof(FirstName), ref firstName, value); }
        }

        [LocalizedDisplayName(LocalizationKeys.Person_MiddleName)]
        [Size(255)]
        [SortOrder(2)]
        [RefreshProperties(RefreshProperties.All)]
        public string MiddleName
        {
            get { return middleName; }
            set { SetPropertyValue(nameof(MiddleName), ref middleName, value); }
        }

        [LocalizedDisplayName(LocalizationKeys.Person_Mobile)]
        [Size(255)]
        [SortOrder(3)]
        [RefreshProperties(RefreshProperties.All)]
        public string Mobile
        {
            get { return mobile; }
            set { SetPropertyValue(nameof(Mobile), ref mobile, value); }
        }

        [LocalizedDisplayName(LocalizationKeys.Person_Phone)]
        [Size(255)]
        [SortOrder(4)]
        [RefreshProperties(RefreshProperties.All)]
        public string Phone
        {
            get { return phone; }
            set { SetPropertyValue(nameof(Phone), ref phone, value); }
        }

        [LocalizedDisplayName(LocalizationKeys.Person_Address)]
        [Aggregated]
        [SortOrder(5)]
        public XPAddress Address
        {
            get { return address; }
            // Plain SetPropertyValue: replacing Address here does not copy contents or tie the new
            // address back to this person.
            set { SetPropertyValue(nameof(Address), ref address, value); }
        }

        IAddress IPerson.Address
        {
            get { return Address; }
            set { Address = (XPAddress) value; }
        }

        /// <summary>
        /// Not backed by SetPropertyValue, so setting it raises no change notification.
        /// </summary>
        [Browsable(false)]
        public IElement Owner { get; set; }

        #endregion

        private string firstName;
        private string middleName;
        private string surname;
        private string mobile;
        private string phone;
        private XPAddress address;
    }
}
