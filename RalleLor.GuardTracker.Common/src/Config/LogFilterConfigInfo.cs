using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
	/// <summary>
	/// Object is used for storing filter info for detecting what log's events are assigned for dispatching.
	/// </summary>
	[DataContract]
	public class LogFilterConfigInfo : ConfigBase
	{
		// Properties

		[DataMember]
		public FilterConfigInfo Filter { get; set; }

		[DataMember]
		public RecordTypeFilterConfigInfo RecordTypeFilter { get; set; }

		/// <summary>
		/// Is filtering by units enabled.
		/// </summary>
		[DataMember]
		public bool UnitFilter { get; set; }
		
		// Methods

		protected override void SetDefaultValues()
		{
			// Nested filters are created so they are not null after construction or after reading
			// data that omits them.
			Filter = new FilterConfigInfo();
			RecordTypeFilter = new RecordTypeFilterConfigInfo();
		}
	}
}
