/*
 * Duplex WCF contract through which a client connects, logs in, starts services and timer events,
 * and sends unit commands, while the server calls back through IServerCallback. Every remote
 * operation declares ServiceCallFaultDetail as its fault type.
 */
using System.ServiceModel;

using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.Commands;
using RalleLor.GuardTracker.Common.Diagnostics;



namespace RalleLor.GuardTracker.Common.ServiceModel
{
  [ServiceContract(CallbackContract = typeof(IServerCallback))]
  public interface IServerService
  {
    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void Connect();

    /// <summary>
    /// Without OperationContract this overload is not exposed to remote clients; it can only be
    /// called in-process, with the callback passed explicitly.
    /// </summary>
    void Connect(IRootCallback client);

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void Disconnect();

    void Disconnect(IRootCallback client);

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void StartServices();

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void StartTimerEvents();

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void StopTimerEvents();

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void BeginUpdateDataModel();

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void EndUpdateDataModel();

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void ExecuteCommand(UnitCommand unitCommand);

    /// <summary>
    /// Sends a whole array of commands in one call instead of one call per command.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void ExecuteCommands(UnitCommand[] unitCommands);

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    LoginInfo Login(UserCredentials credentials); 

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    LoginInfo AutoLogin();  

  }
  
}
