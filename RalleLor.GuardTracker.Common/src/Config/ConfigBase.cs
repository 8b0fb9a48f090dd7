/*
 * Base for data-contract configs: defaults are applied both on construction and before
 * deserialization, then subclasses may validate the loaded values.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
	[DataContract]
	public abstract class ConfigBase
	{
		// Constructor

		public ConfigBase()
		{
			SetDefaultValues();
		}


		// Methods

		protected abstract void SetDefaultValues();

		protected virtual void ValidateDeserializedData()
		{
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			// DataContractSerializer does not run constructors, so defaults are set here. Members
			// missing from the stored data then keep their default values.
			SetDefaultValues();
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			ValidateDeserializedData();
		}
	}
}
