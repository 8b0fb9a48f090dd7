/*
 * Acts as the container of ModbusNet workers and creates one worker per stored network, but only
 * when the pool config is enabled. As the listener for every child, it reacts only to a change
 * into Fail, by writing a server log record and notifying clients. Client queries about unit
 * connection state scan the children under the container's Semaphore.
 */
namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
	#region Using Directives

	using System.Linq;
	using Common;
	using Common.Communications.Modbus;
	using Common.Localization;
	using Common.Logging;
	using Common.ObjectModel;
	using Common.ObjectModel.Interfaces;
	using Common.ServiceModel;
	using Common.Utils;
	using Common.WorkerServices;

	#endregion Using Directives


	/// <summary>
	/// Manages of Modbus network of servers, connected over serial interface.
	/// </summary>
	internal class ModbusNetPool :
		WorkerServiceContainer<ModbusNet>,
		IModbusNetListener,
		IModbusNetPoolService
	{
		#region Fields

		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		private readonly ModbusNetPoolServices svcs;

		#endregion Fields


		#region Constructors

		public ModbusNetPool(ModbusNetPoolServices modbusNetPoolServices)
			: base(modbusNetPoolServices.FaultLogger)
		{
			this.svcs = modbusNetPoolServices;
		}

		#endregion Constructors


		#region Properties

		protected override NLog.Logger Logger
		{
			get { return logger; }
		}

		public override WorkerServiceKind Kind
		{
			get
			{
				return WorkerServiceKind.ModbusNetPool;
			}
		}

		#endregion Properties


		#region Protected methods

		/// <summary>
		/// When the pool is disabled, this returns null instead of an array, so no networks are
		/// created.
		/// </summary>
		protected override ModbusNet[]? CreateChildServices()
		{
			var cfg = svcs.ServerConfigProvider.GetServerConfig().ModbusNetPoolConfig;

			if (cfg.Enabled == false)
				return null;

			using (IElementSession session = svcs.DataSessionProvider.CreateServerSession())
			{
				IModbusNet[] modbusNets = session.GetElements<IModbusNet>();

				return modbusNets.Select(
					dbModbusNet => new ModbusNet(
						dbModbusNet.Id,
						dbModbusNet.PortName,
						this,
						svcs.ModbusNetServices)).
					ToArray();
			}
		}

		protected override void OnStateChanged()
		{
			svcs.ClientInvoker.
				InvokeCall((client) => client.ModbusNetPoolCallback.OnModbusNetPoolStateChanged());
		}

		#endregion Protected methods


		#region Other methods

		void IModbusNetListener.OnModbusNetFsmStateChanged(ModbusNet modbusNet)
		{
			// The state is read again here rather than passed in, so the value seen may already
			// differ from the one that triggered the call.
			var state = modbusNet.FsmState;

			switch (state)
			{
				case ModbusNetFsmState.Fail:

					string caption;

					// The caption is loaded from the stored network so that the log record names
					// the network rather than its id.
					using (IElementSession session = svcs.DataSessionProvider.CreateServerSession())
					{
						IModbusNet dbModbusNet = session.GetElement<IModbusNet>(modbusNet.ModbusNetId);
						caption = dbModbusNet.GetModbusNetCaption();
					}

					string logText = string.Format(GTLocalizer.GetString(GTStringId.LogMsgFmt_ModbusNetFailure), caption);

					svcs.ServerLogger.AddRecord(logText, RecordType.System);

					svcs.ClientInvoker.
						InvokeCall((client) => client.ModbusNetPoolCallback.OnModbusNetFailed(modbusNet.ModbusNetId));

					break;
			}
		}

		IModbusNet[] IModbusNetPoolService.GetModbusNets()
		{
			return svcs.ClientObjectFactory.GetDtoModbusNets(svcs.DataSessionProvider);
		}

		bool IModbusNetPoolService.GetModbusNetPoolStarted()
		{
			return GetStarted();
		}

		bool IModbusNetPoolService.GetUnitModbusConnectionState(ObjectId unitId)
		{
			// DontCare always reports not connected, without scanning the children.
			if (unitId == ObjectId.DontCare)
				return false;

			Semaphore.Wait();

			try
			{
				// The first child that knows the unit decides the result; if no child has a state
				// for it, the result is false. The Semaphore is released in the finally block,
				// including on an early return.
				foreach (var child in ChildServices)
				{
					ModbusDeviceState? state = child.GetDeviceState(unitId);

					if (state != null)
						return state!.Connected;
				}

				return false;
			}
			finally
			{
				Semaphore.Release();
			}
		}

		#endregion Other methods
	}
}
