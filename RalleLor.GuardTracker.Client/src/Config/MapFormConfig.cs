/*
 * Persisted settings of a map window, pairing one MapConfig with a window layout; the defaults
 * create a fresh instance of each so both are present.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Client.Config
{
	[DataContract]
	public class MapFormConfig : ConfigBase
	{
		public MapFormConfig()
		{
		}

		[DataMember]
		public MapConfig Map { get; set; }

		[DataMember]
		public FormLayoutConfig FormLayout { get; set; }

		protected override void SetDefaultValues()
		{
			Map = new MapConfig();
			FormLayout = new FormLayoutConfig();
		}
	}
}
