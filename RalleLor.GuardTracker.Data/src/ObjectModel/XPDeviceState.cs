/*
 * Persistent XPO record of one device's last reported status and settings, linked one-to-one to an
 * XPDevice. The Device setter keeps both ends of that link in step. Every other property stores
 * its value through SetPropertyValue, so XPO tracks the change. Callers reach the object through
 * the IDeviceState interface and visitors, and its IElement members forward to XPO's own Reload
 * and Delete.
 */
using System;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
namespace RalleLor.GuardTracker.Data.ObjectModel
{
	/// <summary>
	/// Turns off XPO's optimistic locking for this class, so a save does not check for changes made
	/// to the same row elsewhere.
	/// </summary>
	[OptimisticLocking(false)]
	class XPDeviceState : XPElement, IDeviceState
	{
		public XPDeviceState(Session session)
			: base(session)
		{
		}


		/// <summary>
		/// Backing field for the one-to-one link; it is written directly rather than through
		/// SetPropertyValue, so the setter reports the change itself.
		/// </summary>
		XPDevice device;
		public XPDevice Device
		{
			get { return device; }
			set
			{
				// An equal value returns at once, so if the device's own State setter assigns this
				// property back, the mutual assignment stops here instead of looping.
				if (value == device)
					return;

				XPDevice deviceOld = device;
				device = value;

				// While XPO loads the object from the database, only the field is set: the other
				// side of the link is not touched and no change is reported.
				if (IsLoading)
					return;

				// The previous device is cleared only if it still points at this state, so a
				// device already moved to another state keeps that state.
				if (deviceOld != null && deviceOld.State == this)
					deviceOld.State = null;

				if (device != null)
					device.State = this;

				// Raised only for real edits, which lets XPO mark the object as modified.
				OnChanged("Device");
			}
		}
		public override void Assign(XPElement obj)
		{
			// Copying is not supported, so ICopyable.Clone, which calls Assign, throws for device
			// states.
			throw new NotSupportedException();
		}
		public override void AfterConstruction()
		{
			// XPO runs AfterConstruction only for newly created objects, so new records start at
			// DateTime.MinValue while loaded ones keep their stored AutopollTime.
			base.AfterConstruction();
			AutopollTime = DateTime.MinValue;
		}
		public override void Visit(IXPElementVisitor visitor)
		{
			visitor.Visit(this);
		}
		public override void Visit(IElementVisitor visitor)
		{
			// The cast selects the visitor's IDeviceState overload.
			visitor.Visit((IDeviceState)this);
		}
		/// <summary>
		/// The nullable fields can hold null as well as false or zero; SetPropertyValue stores and
		/// reports a value only when it differs from the current one.
		/// </summary>
		bool? arm;
		public bool? Arm
		{
			get { return arm; }
			set { SetPropertyValue<Nullable<bool>>("Arm", ref arm, value); }
		}

		bool? balanceState;
		public bool? BalanceState
		{
			get { return balanceState; }
			set { SetPropertyValue<Nullable<bool>>("BalanceState", ref balanceState, value); }
		}

		double? balance;
		public double? Balance
		{
			get { return balance; }
			set { SetPropertyValue<Nullable<double>>("Balance", ref balance, value); }
		}

		bool? registratorEnabled;
		public bool? RegistratorEnabled
		{
			get { return registratorEnabled; }
			set { SetPropertyValue<Nullable<bool>>("RegistratorEnabled", ref registratorEnabled, value); }
		}

		int registratorPeriod;
		public int RegistratorPeriod
		{
			get { return registratorPeriod; }
			set { SetPropertyValue<int>("RegistratorPeriod", ref registratorPeriod, value); }
		}

		TimeUnits registratorTimeUnits;
		public TimeUnits RegistratorTimeUnits
		{
			get { return registratorTimeUnits; }
			set { SetPropertyValue<TimeUnits>("RegistratorTimeUnits", ref registratorTimeUnits, value); }
		}

		bool? autotrackingEnabled;
		public bool? AutotrackingEnabled
		{
			get { return autotrackingEnabled; }
			set { SetPropertyValue<Nullable<bool>>("AutotrackingEnabled", ref autotrackingEnabled, value); }
		}

		int autotrackingPeriod;
		public int AutotrackingPeriod
		{
			get { return autotrackingPeriod; }
			set { SetPropertyValue<int>("AutotrackingPeriod", ref autotrackingPeriod, value); }
		}

		TimeUnits autotrackingTimeUnits;
		public TimeUnits AutotrackingTimeUnits
		{
			get { return autotrackingTimeUnits; }
			set { SetPropertyValue<TimeUnits>("AutotrackingTimeUnits", ref autotrackingTimeUnits, value); }
		}

		Transport autotrackingTransport;
		public Transport AutotrackingTransport
		{
			get { return autotrackingTransport; }
			set { SetPropertyValue<Transport>("AutotrackingTransport", ref autotrackingTransport, value); }
		}

		bool autopollEnabled;
		public bool AutopollEnabled
		{
			get { return autopollEnabled; }
			set { SetPropertyValue<bool>("AutopollEnabled", ref autopollEnabled, value); }
		}

		DateTime autopollTime;
		public DateTime AutopollTime
		{
			get { return autopollTime; }
			set { SetPropertyValue<DateTime>("AutopollTime", ref autopollTime, value); }
		}

		IDevice IDeviceState.Device
		{
			get { return Device; }
			// A null value passes the cast and unlinks the device; an IDevice that is not an
			// XPDevice throws InvalidCastException.
			set { Device = (XPDevice)value; }
		}

		bool invalidLicense;
		public bool InvalidLicense
		{
			get { return invalidLicense; }
			set { SetPropertyValue<bool>("InvalidLicense", ref invalidLicense, value); }
		}

		string invalidLicenseImei;
		public string InvalidLicenseImei
		{
			get { return invalidLicenseImei; }
			set { SetPropertyValue<string>("InvalidLicenseImei", ref invalidLicenseImei, value); }
		}

		bool? caseState;
		public bool? CaseState
		{
			get { return caseState; }
			set { SetPropertyValue<Nullable<bool>>("CaseState", ref caseState, value); }
		}

		bool? temperatureState;
		public bool? TemperatureState
		{
			get { return temperatureState; }
			set { SetPropertyValue<Nullable<bool>>("TemperatureState", ref temperatureState, value); }
		}

		int? temperature;
		public int? Temperature
		{
			get { return temperature; }
			set { SetPropertyValue<Nullable<int>>("Temperature", ref temperature, value); }
		}

		bool? powerState;
		public bool? PowerState
		{
			get { return powerState; }
			set { SetPropertyValue<Nullable<bool>>("PowerState", ref powerState, value); }
		}

		double? power;
		public double? Power
		{
			get { return power; }
			set { SetPropertyValue<Nullable<double>>("Power", ref power, value); }
		}

		BatteryState? batteryState;
		public BatteryState? BatteryState
		{
			get { return batteryState; }
			set { SetPropertyValue<BatteryState?>("BatteryState", ref batteryState, value); }
		}

		int? batteryCharge;
		public int? BatteryCharge
		{
			get { return batteryCharge; }
			set { SetPropertyValue<Nullable<int>>("BatteryCharge", ref batteryCharge, value); }
		}
		/// <summary>
		/// These explicit members route the IElement calls to XPO's own Reload and Delete.
		/// </summary>
		void IElement.Reload()
		{
			Reload();
		}
		void IElement.Delete()
		{
			Delete();
		}
	}
}
