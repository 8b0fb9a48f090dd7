/*
 * Stores a responsible person as an XPO persistent object. It owns an aggregated XPPerson and
 * links to units and notifications through associations. Validation runs in a fixed order: first
 * the embedded person, then the touch key code format and uniqueness, then the touch key name. The
 * uniqueness check uses a case-insensitive index of every responsible in the same session. That
 * index is shared through a static cache of weak references and is emptied whenever any instance's
 * touch key code changes or an instance is loaded or deleted. The person's validation rules follow
 * the notifications list and are updated each time a notification is added or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Xpo;
using DevExpress.Xpo.DB.Exceptions;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
	internal class XPResponsible : XPValidatedElement, IResponsible
	{
		/// <summary>
		/// Backing field for the aggregated person. Its Owner is kept pointing back to this object
		/// by the Person setter.
		/// </summary>
		private XPPerson person;
		private string touchKeyCode;
		private string touchKeyName;
		private string comments;
		private XPElementList<XPUnit, IUnit> unitsWrapper;
		private XPElementList<XPNotification, INotification> notificationsWrapper;
		/// <summary>
		/// Per-instance handle to the session-wide touch key index. It is resolved through the
		/// static cache on first use.
		/// </summary>
		private Dictionary<string, HashSet<XPResponsible>> touchKeyCodeDictionary;

		#region Construction

		public XPResponsible(Session session)
			: base(session)
		{ }

		#endregion

		#region Reference Properties

		[LocalizedDisplayName("Responsible.Person")]
		[Aggregated]
		[SortOrder(0)]
		public XPPerson Person
		{
			get { return person; }
			// The setter is written by hand instead of using SetPropertyValue, so it can transfer
			// ownership. The old person is detached only if it still names this object as owner,
			// and the new person is attached.
			set
			{
				if (value == person) return;
				if (person != null && person.Owner == this)
					person.Owner = null;
				person = value;
				if (person != null)
					person.Owner = this;
				// While XPO is loading, the setter skips the validation setup and the change
				// notification. OnLoaded applies the validation setup afterwards.
				if (IsLoading) return;
				SetPersonValidationMode();
				OnChanged(nameof(Person));
			}
		}

		#endregion

		#region Association Properties

		[Association]
		[Browsable(false)]
		public XPCollection<XPUnit> Units
		{
			get { return GetCollection<XPUnit>(nameof(Units)); }
		}

		[Association]
		[Browsable(false)]
		public XPCollection<XPNotification> InnerNotifications
		{
			get { return GetCollection<XPNotification>(nameof(InnerNotifications)); }
		}

		#endregion

		#region Event Handling

		protected override void OnChanged(string propertyName, object oldValue, object newValue)
		{
			// Any touch key code edit empties the shared index, so the next uniqueness check
			// rebuilds it from the session.
			if (propertyName == nameof(TouchKeyCode))
				ClearTouchKeyCodeDictionary();
			base.OnChanged(propertyName, oldValue, newValue);
		}

		protected override void OnDeleted()
		{
			ClearTouchKeyCodeDictionary();
			base.OnDeleted();
		}

		/// <summary>
		/// Runs for objects read from the database. AfterConstruction covers new objects, so each
		/// path subscribes to the notification events once.
		/// </summary>
		protected override void OnLoaded()
		{
			SetPersonValidationMode();
			SubscribeNotificationsCollectionChanged();
			ClearTouchKeyCodeDictionary();
			base.OnLoaded();
		}

		public override void AfterConstruction()
		{
			base.AfterConstruction();
			// A new responsible always starts with its own fresh person record.
			Person = new XPPerson(Session);
			SubscribeNotificationsCollectionChanged();
		}

		#endregion

		public override string ToString()
		{
			return this.GetCaption();
		}

		public override void Assign(XPElement obj)
		{
			var responsible = obj as XPResponsible;
			if (responsible == null)
				return;

			// Copies into the existing Person instead of sharing the source's aggregated object.
			// Notifications are appended, and units are not copied.
			Person.Assign(responsible.Person);
			TouchKeyCode = responsible.TouchKeyCode;
			TouchKeyName = responsible.TouchKeyName;
			Comments = responsible.Comments;
			InnerNotifications.AddRange(responsible.InnerNotifications);
		}

		public override void Visit(IXPElementVisitor visitor)
		{
			visitor.Visit(this);
		}

		public override void Visit(IElementVisitor visitor)
		{
			visitor.Visit((IResponsible) this);
		}

		#region Notifications collection

		private void SubscribeNotificationsCollectionChanged()
		{
			InnerNotifications.CollectionChanged += InnerNotifications_CollectionChanged;
		}

		/// <summary>
		/// Only the events that fire after an add or remove matter here. The person is invalidated
		/// so its errors are evaluated again against the new mobile rule.
		/// </summary>
		private void InnerNotifications_CollectionChanged(object sender, XPCollectionChangedEventArgs e)
		{
			if ((e.CollectionChangedType == XPCollectionChangedType.AfterAdd) ||
				(e.CollectionChangedType == XPCollectionChangedType.AfterRemove))
			{
				SetPersonValidationMode();
				person.Invalidate();
			}
		}

		#endregion

		#region Touch Key Code

		/// <summary>
		/// Maps a session's hash code to a weak reference to that session's touch key index. All
		/// instances in the same session share one index, and the index can be collected once no
		/// instance holds it.
		/// </summary>
		private static Dictionary<int, WeakReference> touchKeyCodeCache =
			new Dictionary<int, WeakReference>();

		private Dictionary<string, HashSet<XPResponsible>> TouchKeyCodeDictionary
		{
			get
			{
				if (touchKeyCodeDictionary == null)
				{
					// The lock guards the static map, because instances in any session may reach
					// it concurrently.
					lock (touchKeyCodeCache)
					{
						WeakReference reference;
						if (touchKeyCodeCache.TryGetValue(Session.GetHashCode(), out reference))
							touchKeyCodeDictionary = reference.Target as
								Dictionary<string, HashSet<XPResponsible>>;
						if (touchKeyCodeDictionary == null)
						{
							// Called before Add, because Dictionary.Add throws if the key is
							// already present.
							MiscUtils.ClearDeadKeys(touchKeyCodeCache);
							touchKeyCodeDictionary = new Dictionary<string, HashSet<XPResponsible>>();
							touchKeyCodeCache.Add(Session.GetHashCode(),
								new WeakReference(touchKeyCodeDictionary));
						}
					}
				}
				return touchKeyCodeDictionary;
			}
		}

		/// <summary>
		/// Rebuilds the index if needed and finds the entry for this object's key. A count of 1
		/// means no other responsible in the session shares the code. The indexer throws if the key
		/// is absent. Callers reach this only after the code has passed the same validity check
		/// used when the index was built.
		/// </summary>
		private bool IsTouchKeyCodeUnique(out HashSet<XPResponsible> responsibleSet)
		{
			BuildTouchKeyCodeDictionary();

			var key = GetTouchKeyCodeKey(TouchKeyCode);
			responsibleSet = TouchKeyCodeDictionary[key];
			return (responsibleSet.Count == 1);
		}

		/// <summary>
		/// Lowercasing makes codes case-insensitive. For example, "AB12" and "ab12" both map to
		/// "ab12" and count as duplicates.
		/// </summary>
		private string GetTouchKeyCodeKey(string touchKeyCode)
		{
			return touchKeyCode.ToLower();
		}

		/// <summary>
		/// A non-empty index is treated as already built. An empty one is filled from every
		/// XPResponsible in the session. InTransaction means the query sees objects that are in the
		/// session but not yet committed. Invalid codes are left out.
		/// </summary>
		private void BuildTouchKeyCodeDictionary()
		{
			if (TouchKeyCodeDictionary.Count > 0) return;

			var collection = new XPCollection<XPResponsible>(
				PersistentCriteriaEvaluationBehavior.InTransaction, Session, null);
			foreach (var responsible in collection)
			{
				if (!DataValidator.IsTouchKeyCodeValid(responsible.TouchKeyCode)) continue;

				HashSet<XPResponsible> responsibleList;
				var key = GetTouchKeyCodeKey(responsible.TouchKeyCode);
				if (!TouchKeyCodeDictionary.TryGetValue(key, out responsibleList))
				{
					responsibleList = new HashSet<XPResponsible>();
					TouchKeyCodeDictionary.Add(key, responsibleList);
				}
				responsibleList.Add(responsible);
			}
		}

		private void ClearTouchKeyCodeDictionary()
		{
			// Clears the shared dictionary, not just this instance's view of it. Every instance in
			// the session therefore rebuilds on its next check.
			TouchKeyCodeDictionary.Clear();
		}

		#endregion

		#region Validation

		/// <summary>
		/// Surname is always required. Strict mobile validation is enabled only when at least one
		/// notification is linked, so the number has to be usable.
		/// </summary>
		private void SetPersonValidationMode()
		{
			if (person == null) return;
			person.SurnameMandatory = true;
			person.ValidateMobileStrong = (Notifications.Count > 0);
		}

		#endregion

		#region Validation

		/// <summary>
		/// Lets the person write its errors into info. Only a Critical error counts as failure, so
		/// warnings allow the later checks to run.
		/// </summary>
		private bool ValidatePerson(ErrorInfo info)
		{
			((IDXDataErrorInfo) Person).GetError(info);
			return (info.ErrorType != ErrorType.Critical);
		}

		private bool ValidateTouchKeyCode(ErrorInfo info)
		{
			// An empty code is allowed and skips both the format check and the uniqueness check.
			if (string.IsNullOrEmpty(TouchKeyCode))
				return true;

			if (!DataValidator.IsTouchKeyCodeValid(TouchKeyCode))
			{
				info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidTouchKeyCode);
				info.ErrorType = ErrorType.Critical;
				return false;
			}

			HashSet<XPResponsible> responsibleSet;
			if (!IsTouchKeyCodeUnique(out responsibleSet))
			{
				// Lists the other owners of the same code, excluding this object and sorted by
				// caption. They are joined one per line after a leading line break and inserted
				// into the localized duplicate message.
				var responsibleCaptions = responsibleSet.Where(
					responsible => (responsible != this)).Select(
					responsible => responsible.GetCaption()).OrderBy(
					caption => caption).ToArray();
				info.ErrorText = string.Format(
					GTLocalizer.GetString(GTStringId.MsgFmt_DuplicateTouchKeyCode),
					"\r\n" + StringUtils.ConcatStrings("\r\n", responsibleCaptions));

				info.ErrorType = ErrorType.Critical;
				return false;
			}

			return true;
		}

		private bool ValidateTouchKeyName(ErrorInfo info)
		{
			if (!string.IsNullOrEmpty(TouchKeyName) &&
				!DataValidator.IsTouchKeyNameValid(TouchKeyName))
			{
				info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidTouchKeyName);
				info.ErrorType = ErrorType.Critical;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Stops at the first failing check, so info holds only that check's error.
		/// </summary>
		protected override void GetErrorCore(ErrorInfo info)
		{
			if (!ValidatePerson(info)) return;
			if (!ValidateTouchKeyCode(info)) return;
			if (!ValidateTouchKeyName(info)) return;
		}

		protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
		{
			switch (propertyName)
			{
				case nameof(Person):
					ValidatePerson(info);
					break;
				case nameof(TouchKeyCode):
					ValidateTouchKeyCode(info);
					break;
				case nameof(TouchKeyName):
					ValidateTouchKeyName(info);
					break;
			}
		}

		#endregion

		IPerson IResponsible.Person
		{
			get { return Person; }
			// The cast throws if the interface is given a person that is not an XPPerson.
			set { Person = (XPPerson) value; }
		}

		[LocalizedDisplayName("Responsible.TouchKeyCode")]
		[Size(255)]
		[SortOrder(1)]
		public string TouchKeyCode
		{
			get { return touchKeyCode; }
			set { SetPropertyValue(nameof(TouchKeyCode), ref touchKeyCode, value); }
		}

		[LocalizedDisplayName("Responsible.TouchKeyName")]
		[Size(255)]
		[SortOrder(2)]
		public string TouchKeyName
		{
			get { return touchKeyName; }
			set { SetPropertyValue(nameof(TouchKeyName), ref touchKeyName, value); }
		}

		[LocalizedDisplayName("Unit.Notifications")]
		[TypeConverter(typeof (CollectionConverter))]
		[Editor(typeof (NotificationsEditor), typeof (UITypeEditor))]
		[SortOrder(3)]
		public IElementList<INotification> Notifications
		{
			get
			{
				if (notificationsWrapper == null)
					notificationsWrapper = new XPElementList<XPNotification,
						INotification>(InnerNotifications);
				return notificationsWrapper;
			}
		}

		[LocalizedDisplayName("Responsible.Comments")]
		[SortOrder(4)]
		[Size(SizeAttribute.Unlimited)]
		public string Comments
		{
			get { return comments; }
			set { SetPropertyValue(nameof(Comments), ref comments, value); }
		}

		IUnit[] IResponsible.Units
		{
			get
			{
				if (unitsWrapper == null)
					unitsWrapper = new XPElementList<XPUnit, IUnit>(Units);
				// Lazily wraps the Units association and returns a fresh array each time. The
				// setter throws.
				return unitsWrapper.ToArray();
			}
			set { throw new NotSupportedException(); }
		}

		ObjectId[] IResponsible.UnitIds
		{
			// Both accessors throw NotSupportedException.
			set { throw new NotSupportedException(); }
			get { throw new NotSupportedException(); }
		}

		#region IElement Members

		void IElement.Reload() => Reload();

		void IElement.Delete() => Delete();

		#endregion
	}
}
