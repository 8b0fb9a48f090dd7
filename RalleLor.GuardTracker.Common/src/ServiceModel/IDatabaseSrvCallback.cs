/*
 * WCF callback contract for pushing database purge, backup and conversion events to clients; every
 * operation is one-way, so the sender does not wait for a reply.
 */
using System.ServiceModel;



namespace RalleLor.GuardTracker.Common.ServiceModel
{
  #region IDatabaseSrvCallback interface
  public interface IDatabaseSrvCallback
  {
    [OperationContract(IsOneWay = true)]
    void OnDatabasePurgedCountChanged(int count);

    [OperationContract(IsOneWay = true)]
    void OnDatabasePurgeFinished();

    /// <summary>
    /// Progress is nullable, so a call may carry no progress value.
    /// </summary>
    [OperationContract(IsOneWay = true)]
    void OnDatabaseBackupProgressChanged(double? progress);

    [OperationContract(IsOneWay = true)]
    void OnDatabaseConversionStarted();

    [OperationContract(IsOneWay = true)]
    void OnDatabaseConversionFinished();
  }
  #endregion
}
