/*
 * Serializable result carrying an array of records and a flag telling whether memory ran out.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Utils
{
	[DataContract]
	public class RecordsResult
	{
		public RecordsResult() { }

		[DataMember]
		public bool OutOfMemory { get; set; }

		[DataMember]
		public IRecord[] Records { get; set; }
	}
}
