/*
 * Wraps one DevExpress XPO UnitOfWork behind IElementSession, so callers deal with element
 * interfaces instead of XPO classes. Every typed call (create, find, get, list) maps the requested
 * interface type to a new ElementFactory bound to the same unit of work and hands the call to it.
 * Change tracking, commit, nested units, identity map handling and raw statements go straight to
 * the wrapped unit of work. A nested session wraps the child unit of work in a new
 * XPElementSession, and Dispose disposes whichever unit of work is wrapped.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using DevExpress.Xpo;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
  internal class XPElementSession : IElementSession
  {
    /// <summary>
    /// Builds its own UnitOfWork over the data layer with XPO's default locking option; that unit
    /// of work is then disposed by this session's Dispose.
    /// </summary>
    public XPElementSession(IDataLayer dataLayer)
      : this(new UnitOfWork(dataLayer))
    {
    }

    /// <summary>
    /// Takes over an existing unit of work: Dispose will dispose it too. BeginNestedUnitOfWork uses
    /// this to wrap the child unit.
    /// </summary>
    public XPElementSession(UnitOfWork session)
    {
      this.session = session;
    }

    /// <summary>
    /// With optimistic false the unit of work writes without the version check, so its commits
    /// never raise LockingException.
    /// </summary>
    public XPElementSession(IDataLayer dataLayer, bool optimistic)
      : this(new UnitOfWork(dataLayer) { LockingOption = optimistic ? LockingOption.Optimistic : LockingOption.None })
    {
    }

    #region Factory methods
    /// <summary>
    /// The cast relies on the factory built for typeof(T) being an IElementFactory&lt;T&gt;. A T
    /// with no branch in GetFactory(Type) throws InternalException before the cast is reached.
    /// </summary>
    private IElementFactory<T> GetFactory<T>()
      where T : IElement
    {
      Type typeForFactory = typeof(T);
      return (IElementFactory<T>)GetFactory(typeForFactory);
    }

    /// <summary>
    /// Compares for the exact interface type, so a concrete class such as XPGroup, or an interface
    /// derived from one listed here, falls through to InternalException. A new factory is created
    /// on every call and nothing is cached. Supporting a new element type needs a branch here.
    /// </summary>
    private IElementFactorySimple GetFactory(Type type)
    {
      if (typeof(IAddress).Equals(type))
        return new ElementFactory<XPAddress, IAddress>(session);
      else if (typeof(IAlarm).Equals(type))
        return new ElementFactory<XPAlarm, IAlarm>(session);
      else if (typeof(IBuilding).Equals(type))
        return new ElementFactory<XPBuilding, IBuilding>(session);
      else if (typeof(ISquad).Equals(type))
        return new ElementFactory<XPSquad, ISquad>(session);
      else if (typeof(IDevice).Equals(type))
        return new ElementFactory<XPDevice, IDevice>(session);
      else if(typeof(IDeviceState).Equals(type))
        return new ElementFactory<XPDeviceState, IDeviceState>(session);
      else if(typeof(IGeoPoint).Equals(type))
        return new ElementFactory<XPGeoPoint, IGeoPoint>(session);
      else if (typeof(IGroup).Equals(type))
        return new ElementFactory<XPGroup, IGroup>(session);
      else if (typeof(IInput).Equals(type))
        return new ElementFactory<XPInput, IInput>(session);
      else if (typeof(IInputState).Equals(type))
        return new ElementFactory<XPInputState, IInputState>(session);
      else if (typeof(ILicenseData).Equals(type))
        return new ElementFactory<XPLicenseData, ILicenseData>(session);
      else if (typeof(IOutput).Equals(type))
        return new ElementFactory<XPOutput, IOutput>(session);
      else if (typeof(IOutputState).Equals(type))
        return new ElementFactory<XPOutputState, IOutputState>(session);
      else if(typeof(IPartition).Equals(type))
        return new ElementFactory<XPPartition, IPartition>(session);
      else if(typeof(IPartitionState).Equals(type))
        return new ElementFactory<XPPartitionState, IPartitionState>(session);
      else if(typeof(IPerson).Equals(type))
        return new ElementFactory<XPPerson, IPerson>(session);
      else if(typeof(IRecord).Equals(type))
        return new ElementFactory<XPRecord, IRecord>(session);
      else if(typeof(IResponsible).Equals(type))
        return new ElementFactory<XPResponsible, IResponsible>(session);
      else if (typeof(ISensor).Equals(type))
        return new ElementFactory<XPSensor, ISensor>(session);
      else if (typeof(IServerConfigData).Equals(type))
        return new ElementFactory<XPServerConfigData, IServerConfigData>(session);
      else if (typeof(IModem).Equals(type))
        return new ElementFactory<XPModem, IModem>(session);
      else if (typeof(IModbusNet).Equals(type))
        return new ElementFactory<XPModbusNet, IModbusNet>(session);
      else if (typeof(IUnit).Equals(type))
        return new ElementFactory<XPUnit, IUnit>(session);
      else if (typeof(IUser).Equals(type))
        return new ElementFactory<XPUser, IUser>(session);
      else if (typeof(IVehicle).Equals(type))
        return new ElementFactory<XPVehicle, IVehicle>(session);
      else if (typeof(IDatabaseFlag).Equals(type))
        return new ElementFactory<XPDatabaseFlag, IDatabaseFlag>(session);
      else if(typeof(INotification).Equals(type))
        return new ElementFactory<XPNotification, INotification>(session);
      else
        throw new InternalException();
    }
    #endregion

    #region IElementSession Members

    /// <summary>
    /// Constant false in this implementation. IsNestedSupported below is constant true, which
    /// matches BeginNestedUnitOfWork.
    /// </summary>
    public bool IsClientSession
    {
      get { return false; }
    }

    public bool IsNestedSupported
    {
      get { return true; }
    }

    public object InnerSession
    {
      // Returns the raw UnitOfWork typed as object, so callers must cast it to use XPO directly.
      get { return session; }
    }

    public bool HasChanges
    {
      get
      {
        // True as soon as either list is non-empty, so a pending delete with no pending saves
        // still counts as a change.
        return session.GetObjectsToSave().Count != 0 || session.GetObjectsToDelete().Count != 0;
      }
    }

    public ICollection GetObjectsToSave()
    {
      return session.GetObjectsToSave();
    }

    public ICollection GetObjectsToDelete()
    {
      return session.GetObjectsToDelete();
    }

    public bool IsObjectMarkedDeleted(IElement element)
    {
      return session.IsObjectMarkedDeleted(element);
    }

    public IElementSession BeginNestedUnitOfWork()
    {
      // XPO's nested unit of work commits into its parent. The parent must then commit for the
      // changes to reach the database.
      return new XPElementSession((UnitOfWork)session.BeginNestedUnitOfWork());
    }

    public void CommitChanges()
    {
      session.CommitChanges();
    }

    public Task CommitChangesAsync()
    {
      // A fresh default token can never be cancelled, so the caller has no way to abort this
      // commit.
      return session.CommitChangesAsync(new System.Threading.CancellationToken());
    }

    public void DropIdentityMap()
    {
      session.DropIdentityMap();
    }

    public void PurgeDeletedObjects()
    {
      session.PurgeDeletedObjects();
    }

    /// <summary>
    /// Non-generic entry for callers that hold only a Type, for example typeof(IAlarm). It goes
    /// through the same type chain as the generic overloads.
    /// </summary>
    public IElement CreateElement(Type type)
    {
      //Following line throws an exception if factory is not found
      return GetFactory(type).CreateElement();
    }

    public T CreateElement<T>()
      where T : IElement
    {
      return GetFactory<T>().CreateElement();
    }

    public T CreateElement<T>(ObjectId objectId)
      where T : IElement
    {
      // Creating an element with a chosen id is not available on this session and always throws.
      throw new NotSupportedException();
    }

    public T FindElementInTransaction<T>(ObjectId objectId)
      where T : IElement
    {
      // Both id lookups build a fresh factory per call. What each lookup can see is decided by the
      // factory.
      return GetFactory<T>().FindElementInTransaction(objectId);
    }

    public T GetElement<T>(ObjectId objectId)
      where T : IElement
    {
      return GetFactory<T>().GetElement(objectId);
    }

    public T[] GetElements<T>()
      where T : IElement
    {
      return GetFactory<T>().GetElements();
    }

    public IElementList<T> GetElementList<T>()
      where T : IElement
    {
      return GetFactory<T>().GetElementList();
    }

    public IElementList<T> GetElementList<T>(IElementList<T> baseList)
      where T : IElement
    {
      return GetFactory<T>().GetElementList(baseList);
    }

    public IElementList<T> GetElementListSortedAsc<T>(IElementList<T> baseList, string[] propertyNames)
      where T : IElement
    {
      return GetFactory<T>().GetElementListSortedAsc(baseList, propertyNames);
    }

    public IElementList<T> GetElementListInTransaction<T>()
      where T : IElement
    {
      return GetFactory<T>().GetElementListInTransaction();
    }

    public IElementList<T> GetElementListInTransactionSortedAsc<T>(string[] propertyNames)
      where T : IElement
    {
      return GetFactory<T>().GetElementListInTransactionSortedAsc(propertyNames);
    }

    void IElementSession.ExecuteNonQuery(string statement)
    {
      // Explicit implementation, so it can only be reached through an IElementSession reference.
      // The statement text goes unchanged to the unit of work.
      session.ExecuteNonQuery(statement);
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      // Disposes the wrapped unit of work, including one passed into the constructor.
      session.Dispose();
      GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Not thread safe!
    /// </summary>
    private readonly UnitOfWork session;

  }
}
