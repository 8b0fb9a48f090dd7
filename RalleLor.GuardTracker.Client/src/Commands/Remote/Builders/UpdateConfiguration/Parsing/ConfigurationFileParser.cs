/*
 * Reads and writes configuration files laid out as a 35-character ASCII header, the configuration
 * body and one checksum byte. Parsing checks the header format, then the checksum over the body,
 * then parses the body and requires its version to match the header's. Any failure along the way
 * becomes an exception, which TryParse turns into null. GetFileData writes the same three-part
 * layout from a version and body.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.Parsing
{
	internal static class ConfigurationFileParser
	{
		/// <summary>
		/// This is the exact length of the header pattern, e.g.
		/// "[CCUControllerConfiguration_v03.07]"; the body starts right after it.
		/// </summary>
		private const int headerLength = 35;
		private static readonly Regex headerRegex = new Regex(@"^\[CCUControllerConfiguration_v(?<b0>\d{2})\.(?<b1>\d{2})\]$");


		public static ConfigurationFileInfo TryParse(Stream stream, int configurationBlockLength)
		{
			try
			{
				return ParseCore(stream, configurationBlockLength);
			}
			catch (Exception)
			{
				return null;
			}
		}


		public static byte[] GetFileData(ConfigurationDataInfo info, byte[] data)
		{
			// The parser reads exactly two digits per field, so each version byte must be below
			// 100 for the written file to parse.
			string header = String.Format(@"[CCUControllerConfiguration_v{0:D2}.{1:D2}]", info.ConfigurationVersion[0], info.ConfigurationVersion[1]);
			byte[] headerData = Encoding.ASCII.GetBytes(header);

			var stream = new MemoryStream(headerData.Length + data.Length + 1);
			stream.Write(headerData, 0, headerData.Length);
			stream.Write(data, 0, data.Length);

			byte crc = CalcChecksum(data);
			stream.WriteByte(crc);

			return stream.ToArray();
		}

		/// <summary>
		/// XOR of all bytes, then negated in two's complement. For {0x01, 0x02} the XOR is 0x03, ~
		/// gives 0xFC and +1 gives 0xFD; an XOR of 0 wraps back to 0.
		/// </summary>
		private static byte CalcChecksum(byte[] data)
		{
			byte crc = 0;

			foreach (byte b in data)
				crc ^= b;

			crc = (byte)~crc;
			crc++;

			return crc;
		}

		private static ConfigurationFileInfo ParseCore(Stream stream, int configurationBlockLength)
		{
			byte[] headerConfigurationVersion = CheckHeader(stream);

			byte[] bodyData = CheckCrc(stream);

			ConfigurationDataInfo bodyInfo = ConfigurationDataParser.TryParse(bodyData, configurationBlockLength);
			if (bodyInfo == null)
				throw new FormatException();

			if (!MiscUtils.AreArraysEquals(headerConfigurationVersion, bodyInfo.ConfigurationVersion))
				throw new FormatException();

			return new ConfigurationFileInfo { ConfigurationInfo = bodyInfo, Data = bodyData };
		}

		private static byte[] CheckHeader(Stream stream)
		{
			stream.Seek(0, SeekOrigin.Begin);

			string headerString = ReadString(stream, headerLength);
			Match match = headerRegex.Match(headerString);
			if (!match.Success)
				throw new FormatException();

			var configurationVersion = new byte[2];
			configurationVersion[0] = byte.Parse(match.Result("${b0}"));
			configurationVersion[1] = byte.Parse(match.Result("${b1}"));

			return configurationVersion;
		}

		private static byte[] CheckCrc(Stream stream)
		{
			int start = headerLength;
			// The body is everything between the header and the final checksum byte. A stream
			// shorter than the header plus one byte fails here, and TryParse returns null.
			var data = new byte[stream.Length - start - 1];

			stream.Seek(start, SeekOrigin.Begin);
			stream.Read(data, 0, data.Length);

			byte calcedCrc = CalcChecksum(data);

			stream.Seek(-1, SeekOrigin.End);
			int readCrc = stream.ReadByte();
			if (readCrc == -1)
				throw new FormatException();

			if (calcedCrc != (byte)readCrc)
				throw new FormatException();

			return data;
		}


		private static string ReadString(Stream stream, int count)
		{
			byte[] data = ReadBytes(stream, count);
			return Encoding.ASCII.GetString(data);
		}

		private static byte[] ReadBytes(Stream stream, int count)
		{
			var data = new byte[count];

			int c = stream.Read(data, 0, data.Length);
			if (c != data.Length)
				throw new FormatException();

			return data;
		}
	}


	internal class ConfigurationFileInfo
	{
		public ConfigurationDataInfo ConfigurationInfo { get; set; }
		public byte[] Data { get; set; }
	}

}
