using System;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
	/// <summary>
	/// Hardware port for the GSM modem; reads and writes report failure by result, not by
	/// exception.
	/// </summary>
	public interface IPort : IDisposable
	{
	    string PortName { get; }

		bool Open();
		void Close();

        /// <summary>
        /// write <paramref name="data"/> array into port.
        /// </summary>
        /// <param name="data">array of data to be sent</param>
        /// <param name="count">number of bytes in data array</param>
        /// <returns> false - if timeout exception or overlapped operation failed or fatal exception </returns>
        bool WriteData(byte[] data, out int count);

	    /// <summary>
        /// read into <paramref name="data"/> array
        /// </summary>
        /// <param name="data">byte array to be filled</param>
        /// <param name="count">number of bytes in data array</param>
        /// <returns>false if timeout expired or fatal errors occured</returns>
		bool ReadData(byte[] data, out int count);

		bool SetDTR(bool val);
		bool GetDSR(out bool val);

        /// <summary>
        /// Log receives text describing the reset attempt; systemAPI selects how the reset is done.
        /// </summary>
        bool Reset(bool systemAPI, out string log);
	}
}
