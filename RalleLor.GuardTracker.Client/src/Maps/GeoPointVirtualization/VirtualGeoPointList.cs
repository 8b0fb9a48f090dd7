/*
 * Presents geo points as a virtual list whose descriptors are number, time stamp, latitude,
 * longitude, speed, course and altitude, added in that order. The number descriptor gets the inner
 * list, so numbering follows the wrapped list.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using System.Collections.Generic;
using System.ComponentModel;

namespace RalleLor.GuardTracker.Client.Maps.GeoPointVirtualization
{
	class VirtualGeoPointList : VirtualListBase<GeoPoint>
	{
		/// <summary>
		/// The parameterless form wraps an empty array, so the list starts with no points.
		/// </summary>
		public VirtualGeoPointList()
			: base(new GeoPoint[0])
        {
        }
        
        public VirtualGeoPointList(IList<GeoPoint> list)
			: base(list)
        {
        }

        public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
        {
			list.Add(new NumberPropertyDescriptor(this.InnerList));
			list.Add(new TimeStampPropertyDescriptor());
			list.Add(new LatitudePropertyDescriptor());
			list.Add(new LongitudePropertyDescriptor());
			list.Add(new SpeedPropertyDescriptor());
			list.Add(new CoursePropertyDescriptor());
			list.Add(new AltitudePropertyDescriptor());
		}
	}
}
