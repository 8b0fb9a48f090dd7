/*
 * Defines one property descriptor per geo point column, each reading one value straight from a
 * GeoPoint under the property name given to the base. Course, speed and altitude are typed
 * nullable, matching the point's own fields, while latitude, longitude and time stamp always hold
 * a value.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using System;
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Client.Maps.GeoPointVirtualization
{
	class AltitudePropertyDescriptor : GeoPointPropertyDescriptorBase<double?>
	{
		public AltitudePropertyDescriptor()
			: base("Altitude")
        {
        }
        
        protected override double? GetValueCore(GeoPoint item)
        {
			return item.Altitude;
        }
    }

	class CoursePropertyDescriptor : GeoPointPropertyDescriptorBase<double?>
	{
        public CoursePropertyDescriptor()
			: base("Course")
        {
        }

		protected override double? GetValueCore(GeoPoint item)
		{
			return item.Course;
		}
    }

	class LatitudePropertyDescriptor : GeoPointPropertyDescriptorBase<double>
	{
		public LatitudePropertyDescriptor()
			: base("Latitude")
        {
        }
        
        protected override double GetValueCore(GeoPoint item)
        {
			return item.Latitude;
        }
    }

	class LongitudePropertyDescriptor : GeoPointPropertyDescriptorBase<double>
	{
		public LongitudePropertyDescriptor()
			: base("Longitude")
        {
        }
        
        protected override double GetValueCore(GeoPoint item)
        {
			return item.Longitude;
        }
    }

	/// <summary>
	/// The number is not stored on the point but is its 1-based position in the list given at
	/// construction: the third point has IndexOf 2, so 3. A point not in the list gives 0, and
	/// IndexOf scans from the start on each call.
	/// </summary>
	class NumberPropertyDescriptor : GeoPointPropertyDescriptorBase<int>
	{
		readonly IList<GeoPoint> list;

		public NumberPropertyDescriptor(IList<GeoPoint> list)
			: base("Number")
        {
			this.list = list;
        }
        
        protected override int GetValueCore(GeoPoint item)
        {
			return this.list.IndexOf(item) + 1;
        }
    }

	/// <summary>
	/// Pins the container and item types, so every descriptor here works on GeoPoint items of a
	/// VirtualGeoPointList.
	/// </summary>
	abstract class GeoPointPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualGeoPointList, GeoPoint>
	{
		protected GeoPointPropertyDescriptorBase(string propertyName)
			: base(propertyName)
        {
        }
    }

	class SpeedPropertyDescriptor : GeoPointPropertyDescriptorBase<double?>
	{
		public SpeedPropertyDescriptor()
			: base("Speed")
        {
        }
        
        protected override double? GetValueCore(GeoPoint item)
        {
			return item.Speed;
        }
    }

	class TimeStampPropertyDescriptor : GeoPointPropertyDescriptorBase<DateTime>
	{
		public TimeStampPropertyDescriptor()
			: base("TimeStamp")
        {
        }
        
        protected override DateTime GetValueCore(GeoPoint item)
        {
			return item.TimeStamp;
        }
    }
}
