/*
 * Keeps GPS track points sorted by timestamp and notifies listeners of changes. GeoTrack wraps an
 * OrderedGeoPointList, which places each point at its binary-search position, and after each add
 * or removal it raises PointsAdded or PointsRemoved with the affected points. GeoPoint compares by
 * TimeStamp alone, so points that share a time are told apart by reference in BinarySearchExact.
 * MapFormat wraps an int with value equality, and GeoPointsResult and GeoPoint are data contracts.
 */
using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Maps
{
	/// <summary>
	/// The array passed in is stored as is; the single-point constructor wraps the point in a
	/// one-element array.
	/// </summary>
	public class GeoPointsEventArgs : EventArgs
	{
		private GeoPoint[] points;

		public GeoPointsEventArgs(GeoPoint point)
			: this(new[] { point })
		{
		}

		public GeoPointsEventArgs(GeoPoint[] points)
		{
			this.points = points;
		}

		public GeoPoint[] Points
		{
			get
			{
				return this.points;
			}
		}
	}

	public class GeoTrack
	{
		private readonly OrderedGeoPointList points = new OrderedGeoPointList();

		public GeoTrack()
		{
		}

		public OrderedGeoPointList Points => points;

        /// <summary>
        /// The list is sorted by time, so this is the point with the latest timestamp, or null when
        /// the track is empty.
        /// </summary>
        public GeoPoint LastPoint => Points.Count == 0 ? null : Points[Points.Count - 1];

		/// <summary>
		/// While true, both Add overloads ignore new points, but Remove, Clear and
		/// TruncateFromStart still work.
		/// </summary>
		public bool OutOfMemory { get; set; }

		#region PointsAdded Event

		public event EventHandler<GeoPointsEventArgs> PointsAdded;

		private void RaisePointsAdded(GeoPointsEventArgs e)
		{
			PointsAdded?.Invoke(this, e);
		}
		#endregion

		#region PointsRemoved Event

		public event EventHandler<GeoPointsEventArgs> PointsRemoved;

		private void RaisePointsRemoved(GeoPointsEventArgs e)
		{
			PointsRemoved?.Invoke(this, e);
		}
		#endregion

		/// <summary>
		/// The point is inserted first so the predicate can inspect it at its sorted index; when
		/// the predicate returns false it is taken out again and no event is raised.
		/// </summary>
		public bool Add(GeoPoint point, Func<GeoTrack, int, bool> predicate)
		{
			if (OutOfMemory)
			{
				return false;
			}

			int index = Points.Add(point);
			bool result = predicate(this, index);
			if (result)
			{
				RaisePointsAdded(new GeoPointsEventArgs(point));
			}
			else
			{
				Points.RemoveAt(index);
			}
			return result;
		}

		public void Add(GeoPoint point)
		{
			if (OutOfMemory)
			{
				return;
			}
			Points.Add(point);
			RaisePointsAdded(new GeoPointsEventArgs(point));
		}

		public void Clear()
		{
			if (Points.Count == 0)
				return;
			// The points are copied before clearing so handlers receive the removed points.
			GeoPoint[] points = Points.InnerList.ToArray();
			Points.Clear();
			RaisePointsRemoved(new GeoPointsEventArgs(points));
		}

		public void Remove(GeoPoint point)
		{
			int index = Points.BinarySearchExact(point);
			if (index < 0)
				return;
			Points.RemoveAt(index);
			RaisePointsRemoved(new GeoPointsEventArgs(point));
		}

		/// <summary>
		/// Keeps the newCount latest points and drops the oldest; for example, 10 points with
		/// newCount 3 gives count 7, and indices 0 to 6 are removed in one event.
		/// </summary>
		public void TruncateFromStart(int newCount)
		{
			if (newCount >= Points.Count)
				return;
			int count = Points.Count - newCount;
			GeoPoint[] points = new GeoPoint[count];
			Points.InnerList.CopyTo(0, points, 0, count);
			Points.InnerList.RemoveRange(0, count);
			RaisePointsRemoved(new GeoPointsEventArgs(points));
		}

		/// <summary>
		/// Sums the legs between consecutive points in time order; returns 0 for fewer than two
		/// points and null as soon as any leg yields null.
		/// </summary>
		public double? CalcDistance()
		{
			double distance = 0;
			for (int i = 0; i < Points.Count - 1; i++)
			{
				GeoPoint a = Points[i];
				GeoPoint b = Points[i + 1];
				double? d = GeoUtils.CalcDistance(a.Latitude, a.Longitude, b.Latitude, b.Longitude);
				if (!d.HasValue)
					return d;
				distance += d.Value;
			}
			return distance;
		}
	}

	/// <summary>
	/// Two values are equal when their ints match; the default value holds 0.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public struct MapFormat : Utils.IConvertToInt<MapFormat>
	{
		private int m_value;

		public MapFormat(int value)
		{
			this.m_value = value;
		}

		public override bool Equals(object obj)
		{
			return obj is MapFormat && m_value == ((MapFormat)obj).m_value;
		}

		public override int GetHashCode()
		{
			return m_value.GetHashCode();
		}

		public override string ToString()
		{
			return m_value.ToString();
		}

		public static bool operator ==(MapFormat id1, MapFormat id2)
		{
			return id1.m_value == id2.m_value;
		}

		public static bool operator !=(MapFormat id1, MapFormat id2)
		{
			return !(id1.m_value == id2.m_value);
		}

		/// <summary>
		/// Explicit interface members, reachable only through IConvertToInt&lt;MapFormat&gt;.
		/// </summary>
		int Utils.IConvertToInt<MapFormat>.ToInt()
		{
			return m_value;
		}

		MapFormat Utils.IConvertToInt<MapFormat>.FromInt(int value)
		{
			return new MapFormat(value);
		}
	}

	public class GeoPointList
	{
		private System.Collections.Generic.List<GeoPoint> innerList = new System.Collections.Generic.List<GeoPoint>();

		public GeoPointList()
		{
		}

		public System.Collections.Generic.List<GeoPoint> InnerList
		{
			get
			{
				return innerList;
			}
		}

		/// <summary>
		/// Gets the <see cref="GeoPoint"/> with the specified index.
		/// </summary>
		public GeoPoint this[int index]
		{
			get
			{
				return this.InnerList[index];
			}
		}

		public int Count
		{
			get
			{
				return this.InnerList.Count;
			}
		}

		/// <summary>
		/// Returns the index of the new point; the base class appends, so this is the last index.
		/// </summary>
		public virtual int Add(GeoPoint point)
		{
			this.InnerList.Add(point);
			return this.InnerList.Count - 1;
		}

		public void RemoveAt(int index)
		{
			this.InnerList.RemoveAt(index);
		}

		public void Clear()
		{
			this.InnerList.Clear();
		}
	}

	public class OrderedGeoPointList : GeoPointList
	{
		public OrderedGeoPointList()
		{
		}

		public override int Add(GeoPoint point)
		{
			// BinarySearch compares with GeoPoint.CompareTo; a miss gives the complement of the
			// insertion point. Timestamps [1,3,5] plus 4 returns ~2, so the point goes in at 2. On
			// an equal timestamp it goes in at whichever match was found.
			int index = this.InnerList.BinarySearch(point);
			index = index < 0 ? ~index : index;
			this.InnerList.Insert(index, point);
			return index;
		}

		/// <summary>
		/// Returns the index of this exact instance, or a negative value when no point has its
		/// timestamp or none of the equal-time points is this instance.
		/// </summary>
		public int BinarySearchExact(GeoPoint point)
		{
			int index = this.InnerList.BinarySearch(point);
			if (index < 0)
				return index;
			if (object.ReferenceEquals(point, this.InnerList[index]))
				return index;
			// BinarySearch may land anywhere in a run of equal timestamps, so the run is scanned
			// forward and then backward from that index.
			int forward_index = this.LookupForward(point, index);
			if (forward_index >= 0)
				return forward_index;
			return this.LookupBackward(point, index);
		}

		private int LookupForward(GeoPoint point, int index)
		{
			for (int i = index; i < this.Count; i++)
			{
				GeoPoint neighbor = this.InnerList[i];
				if (neighbor.TimeStamp != point.TimeStamp)
				{
					break;
				}
				if (object.ReferenceEquals(point, neighbor))
					return i;
			}
			return -1;
		}

		private int LookupBackward(GeoPoint point, int index)
		{
			for (int i = index; i >= 0; i--)
			{
				GeoPoint neighbor = this.InnerList[i];
				if (neighbor.TimeStamp != point.TimeStamp)
				{
					break;
				}
				if (object.ReferenceEquals(point, neighbor))
					return i;
			}
			return -1;
		}
	}

	/// <summary>
	/// Класс - результат серверного метода GetGeoPoints
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute]
	public class GeoPointsResult
	{
	#region Constructors

		public GeoPointsResult()
		{
		}

	#endregion Constructors

	#region Properties

		
		[System.Runtime.Serialization.DataMemberAttribute]
		public bool OutOfMemory { get; set; }


		[System.Runtime.Serialization.DataMemberAttribute]
		public ObjectModel.Interfaces.IGeoPoint[] GeoPoints { get; set; }

	#endregion
	}

	[System.Runtime.Serialization.DataContractAttribute]
	public class GeoPoint : IComparable<GeoPoint>
	{
	#region Constructors

		/// <summary>
		/// TimeStamp stays DateTime.MinValue here, so in a sorted list such points come before any
		/// that carry real times.
		/// </summary>
		public GeoPoint(double latitude, double longitude)
		{
			this.Latitude = latitude;
			this.Longitude = longitude;
		}


		public GeoPoint(DateTime timeStamp, double latitude, double longitude)
		{
			this.TimeStamp = timeStamp;
			this.Latitude = latitude;
			this.Longitude = longitude;
		}
        

		public GeoPoint(DateTime timeStamp, double latitude, double longitude, double? altitude, double? speed, double? course)
		{
			this.TimeStamp = timeStamp;
			this.Latitude = latitude;
			this.Longitude = longitude;
			this.Altitude = altitude;
			this.Speed = speed;
			this.Course = course;
		}

	#endregion Constructors

		#region Properties

		[DataMember]
		public DateTime TimeStamp { get; set; }

		/// <summary>
		/// Широта
		/// </summary>
		[DataMember]
		public double Latitude { get; set; }

		/// <summary>
		/// Долгота
		/// </summary>
		[DataMember]
		public double Longitude { get; set; }

		// Высота
		[DataMember]
		public double? Altitude { get; set; }

		// Скорость
		[DataMember]
		public double? Speed { get; set; }

		// Курс
		[DataMember]
		public double? Course { get; set; }

		#endregion

		/// <summary>
		/// Сравнивает два географических объекта по времени
		/// </summary>
		public int  CompareTo(GeoPoint other)
		{
			// Only TimeStamp is compared, so points at the same time rank equal whatever their
			// coordinates; a null other throws.
			return this.TimeStamp.CompareTo(other.TimeStamp);
		}

	}
}
