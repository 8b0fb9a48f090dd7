/*
 * Serializable single Enabled flag for the Modbus net pool. Unlike the TCP and HTTP server
 * settings, it defaults to true.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Config
{
    [DataContract]
    public class ModbusNetPoolConfig : ConfigBase
    {
        public ModbusNetPoolConfig()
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
