/*
 * Stores one modem's settings as a DevExpress XPO persistent object and exposes them through
 * IModem, with property attributes controlling display and editing order. Each setter goes through
 * SetPropertyValue, so XPO tracks the change and raises change notifications. Validation covers
 * only PortName, and the check is handed to XPModbusNet.ValidatePortName together with the session
 * and this object. Units linked to the modem live in the InnerUnits association, and EditorUnits
 * and Units read that collection through a lazily created wrapper.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
	/// <summary>
	/// Persistent modem record. Its units are reached through InnerUnits, and the editor and
	/// interface members build on that collection.
	/// </summary>
	internal class XPModem : XPValidatedElement, IModem
	{
		private string name;
		private string portName;
		private ModemVoiceMode voiceMode;
		private bool incomingCsdCallsEnabled;
		private bool outgoingCsdCallsEnabled;
		private bool outgoingSmsEnabled;
		private bool unitBindingsEnabled;
		/// <summary>
		/// Created on first read of EditorUnits and kept for the object's lifetime, so the editor
		/// always sees one wrapper over the same association.
		/// </summary>
		private XPElementList<XPUnit, IUnit> editorUnitsWrapper;

		#region Construction

		public XPModem(Session session)
			: base(session)
		{}

		#endregion

		#region Association Properties

		[Association]
		[Browsable(false)]
		public XPCollection<XPUnit> InnerUnits
		{
			get { return GetCollection<XPUnit>(nameof(InnerUnits)); }
		}

		#endregion

		/// <summary>
		/// XPO calls this only for newly created objects, not for ones loaded from the database, so
		/// these defaults never overwrite stored values. UnitBindingsEnabled keeps the bool default
		/// of false.
		/// </summary>
		public override void AfterConstruction()
		{
			base.AfterConstruction();
			VoiceMode = ModemVoiceMode.None;
			IncomingCsdCallsEnabled = true;
			OutgoingCsdCallsEnabled = true;
			OutgoingSmsEnabled = true;
		}

		public override string ToString()
		{
			// Joins PortName and Name with ": " through StringUtils.ConcatStrings.
			return StringUtils.ConcatStrings(": ", PortName, Name);
		}

		/// <summary>
		/// Copies settings from another modem. Any other element type is ignored. PortName is not
		/// copied.
		/// </summary>
		public override void Assign(XPElement obj)
		{
			var modem = obj as XPModem;
			if (modem == null)
				return;

			Name = modem.Name;
			VoiceMode = modem.VoiceMode;
			IncomingCsdCallsEnabled = modem.IncomingCsdCallsEnabled;
			OutgoingCsdCallsEnabled = modem.OutgoingCsdCallsEnabled;
			OutgoingSmsEnabled = modem.OutgoingSmsEnabled;
			UnitBindingsEnabled = modem.UnitBindingsEnabled;
			// AddRange appends the source's units to those already linked here. It does not
			// replace them.
			InnerUnits.AddRange(modem.InnerUnits);
		}

		public override void Visit(IXPElementVisitor visitor)
		{
			visitor.Visit(this);
		}

		public override void Visit(IElementVisitor visitor)
		{
			visitor.Visit((IModem) this);
		}

		#region Validation

		/// <summary>
		/// Only PortName has a per-property check. Other property names leave info untouched.
		/// </summary>
		protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
		{
			switch (propertyName)
			{
				case nameof(PortName):
					ValidatePortName(info);
					break;
			}
		}

		protected override void GetErrorCore(ErrorInfo info)
		{
			// Port name validation is the only whole-object check. The early return stops at its
			// result.
			if (!ValidatePortName(info)) return;
		}

		/// <summary>
		/// Returns whether the port name passed. The check gets the session and this object, so it
		/// can compare the name against other stored records.
		/// </summary>
		private bool ValidatePortName(ErrorInfo info)
		{
			return XPModbusNet.ValidatePortName(
				PortName, info, Session, (XPElement) this);
		}

		#endregion

		[LocalizedDisplayName("Modem.Name")]
		[RefreshProperties(RefreshProperties.All)]
		[SortOrder(0)]
		public string Name
		{
			get { return name; }
			set { SetPropertyValue(nameof(Name), ref name, value); }
		}

		[LocalizedDisplayName("Modem.PortName")]
		[Editor(typeof (PortNameEditor), typeof (UITypeEditor))]
		[RefreshProperties(RefreshProperties.All)]
		[SortOrder(1)]
		public string PortName
		{
			get { return portName; }
			set { SetPropertyValue(nameof(PortName), ref portName, value); }
		}

		[LocalizedDisplayName("Modem.VoiceMode")]
		[SortOrder(2)]
		public ModemVoiceMode VoiceMode
		{
			get { return voiceMode; }
			set { SetPropertyValue(nameof(VoiceMode), ref voiceMode, value); }
		}

		[LocalizedDisplayName("Modem.IncomingCsdCallsEnabled")]
		[SortOrder(3)]
		public bool IncomingCsdCallsEnabled
		{
			get { return incomingCsdCallsEnabled; }
			set { SetPropertyValue(nameof(IncomingCsdCallsEnabled), ref incomingCsdCallsEnabled, value); }
		}

		[LocalizedDisplayName("Modem.OutgoingCsdCallsEnabled")]
		[SortOrder(4)]
		public bool OutgoingCsdCallsEnabled
		{
			get { return outgoingCsdCallsEnabled; }
			set { SetPropertyValue(nameof(OutgoingCsdCallsEnabled), ref outgoingCsdCallsEnabled, value); }
		}

		[LocalizedDisplayName("Modem.OutgoingSmsEnabled")]
		[SortOrder(5)]
		public bool OutgoingSmsEnabled
		{
			get { return outgoingSmsEnabled; }
			set { SetPropertyValue(nameof(OutgoingSmsEnabled), ref outgoingSmsEnabled, value); }
		}

		[LocalizedDisplayName("Modem.UnitBindingsEnabled")]
		[SortOrder(6)]
		public bool UnitBindingsEnabled
		{
			get { return unitBindingsEnabled; }
			set { SetPropertyValue(nameof(UnitBindingsEnabled), ref unitBindingsEnabled, value); }
		}

		[LocalizedDisplayName("Modem.Units")]
		[TypeConverter(typeof (CollectionConverter))]
		[Editor(typeof (UnitsEditor), typeof (UITypeEditor))]
		[SortOrder(7)]
		public IElementList<IUnit> EditorUnits
		{
			// The wrapper is built lazily because InnerUnits is fetched from XPO through
			// GetCollection.
			get
			{
				if (editorUnitsWrapper == null)
					editorUnitsWrapper = new XPElementList<XPUnit, IUnit>(InnerUnits);
				return editorUnitsWrapper;
			}
			
		}

		[Browsable(false)]
		public IUnit[] Units
		{
			set { throw new System.NotSupportedException(); }
			// Returns a snapshot array of the wrapped units. Changes to the array do not reach the
			// association, and the setter rejects assignment.
			get { return EditorUnits.ToArray(); }
		}

		/// <summary>
		/// Both accessors throw NotSupportedException, so callers of IModem must use Units.
		/// </summary>
		ObjectId[] IModem.UnitIds
		{
			set { throw new System.NotSupportedException(); }
			get { throw new System.NotSupportedException(); }
		}

		#region IElement Members

		/// <summary>
		/// Explicit interface members forward to the XPO base methods of the same name.
		/// </summary>
		void IElement.Reload() => Reload();

		void IElement.Delete() => Delete();

		#endregion
	}
}
