/*
 * Serializable single Enabled flag for the modem pool, defaulting to true through
 * SetDefaultValues.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
    [DataContract]
    public class ModemPoolConfig : ConfigBase
    {
        public ModemPoolConfig()
        {
        }

        [DataMember]
        public bool Enabled { get; set; }

        protected override void SetDefaultValues()
        {
            Enabled = true;
        }
    }
}
