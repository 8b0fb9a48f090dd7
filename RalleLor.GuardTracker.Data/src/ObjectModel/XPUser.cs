/*
 * Implements a persistent user account with login, password, admin rights, auto-login, comments
 * and an owned person record. Validation requires a non-empty login that no other user in the
 * session shares, a non-empty password and a valid person, and reports the first failure. Turning
 * auto-login on clears it on every other user in the session, so at most one user keeps it outside
 * of loading. For users with admin rights, FillFilteredProperties adds AutoLogin to the filtered
 * property list, and ToString appends the localized auto-login label only when that flag is on and
 * the user has no admin rights.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;

using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.Password;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
	internal class XPUser : XPValidatedElement, IUser
	{
		#region Fields
		private string		login;
		private string		password;
		private bool		adminRights;
		private bool		autoLogin;
		private XPPerson	person;

		private const string						autoLoginResName = "User.AutoLogin";
		/// <summary>
		/// Created on first use in ToString and shared by all users.
		/// </summary>
		private static LocalizedDisplayNameAttribute	autoLoginAttr;
		private string comments;
		#endregion

		#region Construction
		public XPUser(Session session) : base(session) { }
		#endregion

		#region Properties
		[Aggregated]
		[LocalizedDisplayName("User.Person")]
		[SortOrder(4)]
		public XPPerson	Person
		{
			get	{ return person; }
			set
			{
				if( value == person )
					return;

				// Unlike the unit's device, the person back-links are updated even while loading;
				// only the change notification is skipped.
				if( person != null && person.Owner == this )
					person.Owner = null;

				person = value;

				if( person != null )
					person.Owner = this;

				if( IsLoading )
					return;

				OnChanged("Person");
			}
		}
		#endregion

		#region Properties (visibility)
		private bool IsAutoLoginVisisble { get { return AdminRights == false; } }
		#endregion

		#region Methods (XPBaseObject)
		protected override void FillFilteredProperties(List<string> list)
		{
			base.FillFilteredProperties(list);

			// When AdminRights is true the AutoLogin name goes into the filtered list.
			if( IsAutoLoginVisisble == false )
				list.Add("AutoLogin");
		}

		public override void AfterConstruction()
		{
			base.AfterConstruction();
			Person = new XPPerson(Session);
		}
		#endregion

		#region Methods (ICopyable, override)
		public override string ToString()
		{
			string result = string.Empty;

			// Example: login "guard" with auto-login on and no admin rights gives "guard (" plus
			// the localized auto-login name plus ")".
			if( IsAutoLoginVisisble && AutoLogin )
			{
				if( autoLoginAttr == null )
					autoLoginAttr = new LocalizedDisplayNameAttribute(autoLoginResName);

				result = string.Format("{0} ({1})", Login, autoLoginAttr.DisplayName);
			}
			else
				result = Login;

			return result;
		}

		public override void Assign(XPElement obj)
		{
			// Login and password are not copied, so a copy must get its own login before it passes
			// validation.
			XPUser user = obj as XPUser;
			if( user == null )
				return;

			Person.Assign(user.Person);
			AdminRights	= user.AdminRights;
			AutoLogin	= user.AutoLogin;
			Comments	= user.Comments;
		}
		#endregion

		#region Methods (IElement, override)
		public override void Visit(IXPElementVisitor visitor) { visitor.Visit(this); }
		public override void Visit(IElementVisitor visitor) { visitor.Visit((IUser)this); }
		#endregion

		#region Methods (validation)
		private bool ValidatePassword(ErrorInfo info)
		{
			if( string.IsNullOrEmpty(Password) )
			{
				info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_PasswordEmpty);
				info.ErrorType = ErrorType.Critical;
				return false;
			}

			return true;
		}

		private bool ValidateLogin(ErrorInfo info)
		{
			if( string.IsNullOrEmpty(Login) )
			{
				info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_LoginEmpty);
				info.ErrorType = ErrorType.Critical;
				return false;
			}
			else
			{
				// The InTransaction collection also sees users not yet committed, so two new users
				// with the same login are caught.
				var users = new XPCollection<XPUser>(PersistentCriteriaEvaluationBehavior.InTransaction, Session);

				foreach( XPUser user in users )
				{
					// The user itself is skipped, or its own login would always count as a
					// duplicate.
					if( user == this )
						continue;

					if( user.AreLoginsEquals(Login) )
					{
						info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_DuplicateLogin);
						info.ErrorType = ErrorType.Critical;
						return false;
					}
				}
			}

			return true;
		}

		private bool ValidatePerson(ErrorInfo info)
		{
			(Person as IDXDataErrorInfo).GetError(info);

			if( info.ErrorType == ErrorType.Critical )
				return false;

			return true;
		}
		#endregion

		#region Methods (overrride XPValidatedElement)
		protected override void GetErrorCore(ErrorInfo info)
		{
			if( ValidateLogin(info) == false )
				return;

			if( ValidatePassword(info) == false )
				return;

			if( ValidatePerson(info) == false )
				return;
		}

		protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
		{
			switch( propertyName )
			{
				case "Login":		ValidateLogin(info);		break;
				case "Password":	ValidatePassword(info);		break;
				case "Person":		ValidatePerson(info);		break;
			}
		}
		#endregion

		#region Properties (IXPDataInfo members)
		[LocalizedDisplayName("User.Name")]
		[Size(255)]
		[SortOrder(0)]
		[RefreshProperties(RefreshProperties.All)]
		public string Login
		{
			get { return login; }
			set { SetPropertyValue<string>("Login", ref login, value); }
		}

		[LocalizedDisplayName("User.Password")]
		[Editor(typeof(PasswordEditor), typeof(UITypeEditor))]
		[Size(255)]
		[TypeConverter(typeof(EmptyStringTypeConverter))]
		[SortOrder(1)]
		[RefreshProperties(RefreshProperties.All)]
		public string Password
		{
			get { return password; }
			set
			{ 
				SetPropertyValue<string>("Password", ref password, value);
			}
		}

		[LocalizedDisplayName("User.AdminRights")]
		[SortOrder(2)]
		[RefreshProperties(RefreshProperties.All)]
		public bool AdminRights
		{
			get { return adminRights; }
			set { SetPropertyValue<bool>("AdminRights", ref adminRights, value); }
		}

		[LocalizedDisplayName("User.AutoLogin")]
		[SortOrder(3)]
		public bool AutoLogin
		{
			get { return autoLogin; }
			set
			{
				if( value == autoLogin )
					return;

				bool oldValue = autoLogin;
				autoLogin = value;

				// Stored values are loaded as they are, without clearing other users' auto-login.
				if( IsLoading )
					return;

				// Setting other users to false runs their setters too; those already false return
				// at once, and turning auto-login off never touches other users.
				if( value == true )
				{
					var users = new XPCollection<XPUser>(PersistentCriteriaEvaluationBehavior.InTransaction, Session);

					foreach( XPUser user in users )
					{
						if( user == this )
							continue;

						user.AutoLogin = false;
					}
				}

				// The old and new values are passed along, unlike the Person setter.
				OnChanged("AutoLogin", oldValue, value);
			}
		}

		[LocalizedDisplayName("User.Comments")]
		[SortOrder(5)]
		[Size(SizeAttribute.Unlimited)]
		public string Comments
		{
			get { return comments; }
			set { SetPropertyValue<string>("Comments", ref comments, value); }
		}
		#endregion

		#region IUser
		IPerson IUser.Person
		{
			get { return Person; }
			// The value must be an XPPerson or null; any other IPerson makes the cast throw.
			set { Person = (XPPerson)value; }
		}
		#endregion

		#region IElement
		void IElement.Reload()
		{
			Reload();
		}

		void IElement.Delete()
		{
			Delete();
		}
		#endregion
	}
}
