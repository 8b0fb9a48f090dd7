/*
 * Stores an opaque byte array as a persisted XPO object and exposes it through ILicenseData.
 * Copying through Assign throws NotSupportedException, and visitors are dispatched to the XPO or
 * the interface overload.
 */
using System;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
  internal class XPLicenseData : XPElement, ILicenseData
  {
    #region ctor
    public XPLicenseData(Session session) : base(session)
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// The array reference is stored as given, so later changes to its contents are not seen by
    /// SetPropertyValue as a property change.
    /// </summary>
    public byte[] Data
    {
      get { return data; }
      set { SetPropertyValue("Data", ref data, value); }
    }

    #endregion

    #region Fields

    private byte[] data;

    #endregion

    #region XPElement overrides
    public override void Assign(XPElement obj)
    {
      throw new NotSupportedException();
    }
    #endregion
    public override void Visit(IXPElementVisitor visitor)
    {

      visitor.Visit(this);
    }

    public override void Visit(IElementVisitor visitor)
    {
      visitor.Visit((ILicenseData)this);
    }

    #region IElement Members

    void IElement.Reload()
    {
      this.Reload();
    }

    void IElement.Delete()
    {
      this.Delete();
    }
    #endregion
  }
}
