/*
 * WCF service contract that lets a client start a database purge or backup, with
 * IDatabaseSrvCallback as its duplex callback and ServiceCallFaultDetail declared as the fault
 * each operation may return.
 */
using System.ServiceModel;

using RalleLor.GuardTracker.Common.Diagnostics;



namespace RalleLor.GuardTracker.Common.ServiceModel
{
  #region IDatabaseSrvService interface
  [ServiceContract(CallbackContract = typeof(IDatabaseSrvCallback))]
  public interface IDatabaseSrvService
  {
    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void StartDatabasePurgeByUser();

    [OperationContract]
    [FaultContract(typeof(ServiceCallFaultDetail))]
    void StartDatabaseBackupByUser();
  }
  #endregion
}
