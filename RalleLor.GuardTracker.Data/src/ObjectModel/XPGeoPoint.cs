/*
 * Persistent XPO class for one geographic fix. It holds latitude, longitude, an optional altitude,
 * speed and course, and a timestamp, and it links to a unit and a record. Both links are delayed
 * XPO references, and the IGeoPoint view exposes each one as an object and as an id obtained
 * through XPOHelper. Plain values are written through SetPropertyValue so the session tracks each
 * change. Copying from another element is not supported.
 */
using System;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
  internal class XPGeoPoint : XPElement, IGeoPoint
  {
    /// <summary>
    /// These fields are written only through SetPropertyValue in the setters. Assigning them
    /// directly would skip XPO change tracking.
    /// </summary>
    private double latitude;
    private double longitude;
    private double? altitude;
    private double? speed;
    private double? course;
    private DateTime timeStamp;

    public XPGeoPoint(Session session)
      : base(session)
    {
    }

    #region XPO properties
    [DelayedAttribute]
    public XPUnit Unit
    {
      // The delayed reference is loaded through XPO on first access instead of with the point
      // itself.
      get { return GetDelayedPropertyValue<XPUnit>("Unit"); }
      set { SetDelayedPropertyValue<XPUnit>("Unit", value); }
    }

    [DelayedAttribute]
    public XPRecord Record
    {
      get { return GetDelayedPropertyValue<XPRecord>("Record"); }
      set { SetDelayedPropertyValue<XPRecord>("Record", value); }
    }
    #endregion

    #region IGeoPoint Members

    public override void Assign(XPElement obj)
    {
      // Always throws, so code that copies elements through Assign cannot copy geo points.
      throw new NotSupportedException();
    }

    public override void Visit(IXPElementVisitor visitor)
    {
      visitor.Visit(this);
    }

    public override void Visit(IElementVisitor visitor)
    {
      // The cast selects the IGeoPoint overload of the element visitor, while the other Visit
      // passes the XP class.
      visitor.Visit((IGeoPoint)this);
    }
    #endregion

    #region IGeoPoint Members

    public double Latitude
    {
      get { return latitude; }
      set { SetPropertyValue<double>("Latitude", ref latitude, value); }
    }

    public double Longitude
    {
      get { return longitude; }
      set { SetPropertyValue<double>("Longitude", ref longitude, value); }
    }

    public double? Altitude
    {
      get { return altitude; }
      set { SetPropertyValue<double?>("Altitude", ref altitude, value); }
    }

    public double? Speed
    {
      get { return speed; }
      set { SetPropertyValue<double?>("Speed", ref speed, value); }
    }

    public double? Course
    {
      get { return course; }
      set { SetPropertyValue<double?>("Course", ref course, value); }
    }

    public DateTime TimeStamp
    {
      get { return timeStamp; }
      set { SetPropertyValue<DateTime>("TimeStamp", ref timeStamp, value); }
    }
    #endregion

    #region IGeoPoint Members

    IUnit IGeoPoint.Unit
    {
      get { return Unit; }
      // Any IUnit that is not an XPUnit throws InvalidCastException on this cast; null passes
      // through.
      set { Unit = (XPUnit)value; }
    }

    ObjectId IGeoPoint.UnitId
    {
      // The id comes from XPOHelper reading the delayed "Unit" member. Through this interface the
      // id is read-only, because the setter always throws.
      get { return XPOHelper.GetDelayedFKOid(this, "Unit"); }
      set { throw new NotSupportedException(); }
    }

    IRecord IGeoPoint.Record
    {
      get { return Record; }
      set { Record = (XPRecord)value; }
    }

    ObjectId IGeoPoint.RecordId
    {
      get { return XPOHelper.GetDelayedFKOid(this, "Record"); }
      set { throw new NotSupportedException(); }
    }
    #endregion

    #region IElement Members

    /// <summary>
    /// Explicit IElement members forward to the XPO base object's Reload and Delete.
    /// </summary>
    void IElement.Reload()
    {
      base.Reload();
    }

    void IElement.Delete()
    {
      base.Delete();
    }
    #endregion
  }
}
