/*
 * Wraps a Windows serial port handle opened through WinApi calls. The port is set to 19200 baud, 8
 * data bits, no parity and one stop bit, with short read timeouts. Read, write, DTR and DSR calls
 * go straight to the handle. Reset closes the port, restarts the underlying USB device with either
 * the external tool or the CP210x library, and then reopens the port. The parameterless
 * constructor leaves the port unopened with an empty name.
 */
using System;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
	public class Port : IPort, IDisposable
	{
		private const uint GENERIC_READ = 0x80000000;
		private const uint GENERIC_WRITE = 0x40000000;
		private const uint OPEN_EXISTING = 3;
		private const uint SETDTR = 5;
		private const uint CLRDTR = 6;
		private const uint MS_DSR_ON = 0x0020;

		private readonly string portName = String.Empty;
		/// <summary>
		/// Zero means no open handle. Close sets it back to zero, so Close can be called
		/// repeatedly.
		/// </summary>
		private IntPtr hCom = IntPtr.Zero;

		public Port(string portName)
		{
			this.portName = portName;
			Open();
		}

		public Port()
		{
		}

		public string PortName
		{
			get { return portName; }
		}

		public bool Open()
		{
			// Closing first lets Open be called again to reconnect without leaking the previous
			// handle.
			Close();
			// The \\.\ prefix is the Win32 device namespace path, which port names such as COM10
			// and above need.
			hCom = WinApi.CreateFile(@"\\.\" + portName, GENERIC_WRITE | GENERIC_READ, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
			if (hCom == IntPtr.Zero) return false;

			WinApi.DCB dcb = new WinApi.DCB();
			if (!WinApi.GetCommState(hCom, dcb)) return false;

			dcb.BaudRate = 19200;
			dcb.ByteSize = 8;
			dcb.Parity = 0;
			// In a DCB, 0 for Parity and StopBits means no parity and one stop bit.
			dcb.StopBits = 0;

			WinApi.BitField bitField = new WinApi.BitField();
			bitField.fBinary = 1;
			bitField.fParity = 1;
			bitField.fOutxCtsFlow = 0;
			bitField.fOutxDsrFlow = 0;
			// DTR and RTS are set to enabled and are held on while the port is open. Hardware and
			// XON/XOFF flow control are off.
			bitField.fDtrControl = 1;
			bitField.fDsrSensitivity = 0;
			bitField.fTXContinueOnXoff = 1;
			bitField.fOutX = 0;
			bitField.fInX = 0;
			bitField.fErrorChar = 0;
			bitField.fNull = 0;
			bitField.fRtsControl = 1;
			bitField.fAbortOnError = 0;

			dcb.bitField = WinApi.BitField2Value(bitField);

			if (!WinApi.SetCommState(hCom, dcb)) return false;

			// With zero multipliers, a read returns after about 10 ms in total, or after a 10 ms
			// gap between bytes, so ReadData can return fewer bytes than requested or none. Zero
			// write timeouts mean writes are not timed out.
			WinApi.COMMTIMEOUTS commtimeouts = new WinApi.COMMTIMEOUTS();
			commtimeouts.ReadIntervalTimeout = 10;
			commtimeouts.ReadTotalTimeoutMultiplier = 0;
			commtimeouts.ReadTotalTimeoutConstant = 10;
			commtimeouts.WriteTotalTimeoutMultiplier = 0;
			commtimeouts.WriteTotalTimeoutConstant = 0;

			if (!WinApi.SetCommTimeouts(hCom, commtimeouts)) return false;

			return true;
		}

		public void Close()
		{
			if (hCom != IntPtr.Zero)
			{
				WinApi.CloseHandle(hCom);
				hCom = IntPtr.Zero;
			}
		}

		public bool WriteData(byte[] data, out int count)
		{
			count = 0;
			// A failed purge aborts the write and leaves count at 0.
			if (!WinApi.PurgeComm(hCom, 15)) return false;
			return WinApi.WriteFile(hCom, data, data.Length, out count, IntPtr.Zero);
		}

		public bool ReadData(byte[] data, out int count)
		{
			// Because of the short read timeouts, count can be smaller than data.Length, including
			// 0.
			return WinApi.ReadFile(hCom, data, data.Length, out count, IntPtr.Zero);
		}

		public bool SetDTR(bool val)
		{
			uint flag = val ? SETDTR : CLRDTR;
			return WinApi.EscapeCommFunction(hCom, flag);
		}

		public bool GetDSR(out bool val)
		{
			val = false;
			uint state;
			if (!WinApi.GetCommModemStatus(hCom, out state)) return false;
			val = (state & MS_DSR_ON) != 0;
			return true;
		}

		public bool Reset(bool systemAPI, out string log)
		{
			// The handle is closed first so the tool or library can reach the device; finally
			// reopens the port whatever the result or exception.
			Close();
			try
			{
				if (systemAPI) return NativeCmdHelper.RestartUsbDevice(portName, out log);
				return CP210x_Helper.Reset(portName, out log);
			}
			finally
			{
				Open();
			}
		}

		#region IDisposable members

		public void Dispose()
		{
			Close();
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
