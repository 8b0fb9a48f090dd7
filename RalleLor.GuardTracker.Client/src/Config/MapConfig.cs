/*
 * Serializable state of one map view: the units it shows, the map file, the centre coordinates and
 * scale, display toggles, the splitter position and a filter. SetDefaultValues gives every member
 * a starting value except the unit id list.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Client.Config
{
	[DataContract]
	public class MapConfig : ConfigBase
	{
		public MapConfig()
		{
		}

		[DataMember]
		public ObjectId[] UnitIdList { get; set; }

		[DataMember]
		public string MapPath { get; set; }
		[DataMember]
		public double CenterLatitude { get; set; }
		[DataMember]
		public double CenterLongitude { get; set; }
		[DataMember]
		public double Scale { get; set; }
		[DataMember]
		public bool PointListEnabled { get; set; }
		[DataMember]
		public bool ShowTracksEnabled { get; set; }
		[DataMember]
		public bool FastDrawingEnabled { get; set; }
		[DataMember]
		public bool LockOnEnabled { get; set; }

		[DataMember]
		public int SplitterPosition { get; set; }

		[DataMember]
		public FilterConfigInfo Filter { get; set; }


		/// <summary>
		/// UnitIdList gets no default here, so it stays unassigned until it is set or loaded.
		/// </summary>
		protected override void SetDefaultValues()
		{
			Filter = new FilterConfigInfo();

			MapPath = string.Empty;
			CenterLatitude = 0.0;
			CenterLongitude = 0.0;
			Scale = 0.0;
			SplitterPosition = 100;
			PointListEnabled = false;
			ShowTracksEnabled = true;
			FastDrawingEnabled = false;
			LockOnEnabled = true;
		}
	}
}
