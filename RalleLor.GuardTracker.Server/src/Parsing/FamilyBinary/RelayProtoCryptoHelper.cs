using System;
using System.Linq;
using System.Security.Cryptography;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
	/// <summary>
	/// Encryption of relay messages after authorization: AES-256-CBC (PKCS7) with a session key
	/// made from the licence key and the challenge of the auth request. A sent packet is the IV,
	/// the cipher text and a 4-byte check of both (the first bytes of their SHA-256).
	/// </summary>
	internal static class RelayProtoCryptoHelper
	{
		private const int ChallengeLength = 16;
		private const int IVLength = 16;
		private const int CheckLength = 4;

		public static byte[] GetChallenge()
		{
			return GetRandomBytes(ChallengeLength);
		}

		/// <summary>
		/// SHA-256 of the licence key followed by the challenge.
		/// </summary>
		public static byte[] CalcCryptoKey(byte[] licenseKey, byte[] challenge)
		{
			using (var sha = SHA256.Create())
				return sha.ComputeHash(licenseKey.ConcatArrays(challenge));
		}

		public static byte[] GetIV()
		{
			return GetRandomBytes(IVLength);
		}

		public static byte[] EncryptData(byte[] key, byte[] iv, byte[] data)
		{
			using (var aes = CreateAes(key, iv))
			using (var encryptor = aes.CreateEncryptor())
				return encryptor.TransformFinalBlock(data, 0, data.Length);
		}

		/// <summary>
		/// Null when the data does not decrypt with this key (wrong padding).
		/// </summary>
		public static byte[] DecryptData(byte[] key, byte[] iv, byte[] data)
		{
			try
			{
				using (var aes = CreateAes(key, iv))
				using (var decryptor = aes.CreateDecryptor())
					return decryptor.TransformFinalBlock(data, 0, data.Length);
			}
			catch (CryptographicException)
			{
				return null;
			}
		}

		public static byte[] AuthData(byte[] iv, byte[] data)
		{
			byte[] ivData = iv.ConcatArrays(data);
			return ivData.ConcatArrays(GetCheck(ivData));
		}

		/// <summary>
		/// False when the packet is too short, its cipher text is not whole blocks or its check
		/// does not match.
		/// </summary>
		public static bool DeauthData(byte[] packet, out byte[] iv, out byte[] data)
		{
			iv = null;
			data = null;
			int dataLength = packet.Length - IVLength - CheckLength;
			if (dataLength <= 0 || dataLength % 16 != 0)
				return false;

			byte[] ivData = packet.SliceArray(0, IVLength + dataLength);
			if (!GetCheck(ivData).SequenceEqual(packet.SliceArrayEnd(CheckLength)))
				return false;

			iv = ivData.SliceArray(0, IVLength);
			data = ivData.SliceArrayEnd(dataLength);
			return true;
		}

		private static byte[] GetCheck(byte[] ivData)
		{
			using (var sha = SHA256.Create())
				return sha.ComputeHash(ivData).SliceArray(0, CheckLength);
		}

		private static Aes CreateAes(byte[] key, byte[] iv)
		{
			var aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = key;
			aes.IV = iv;
			return aes;
		}

		private static byte[] GetRandomBytes(int length)
		{
			var bytes = new byte[length];
			using (var rng = RandomNumberGenerator.Create())
				rng.GetBytes(bytes);
			return bytes;
		}
	}
}
