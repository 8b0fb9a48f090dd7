/*
 * Unit tests for shared helpers: localized texts, byte-array and hex-text helpers, checksummed
 * frames, validators, password encryption and per-user folder paths. Each test calls the helpers
 * directly with fixed inputs and checks the outputs. Only the folder test touches process state:
 * it sets the XDG variables and a temp directory, then restores both in finally.
 */
using System;
using System.IO;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Tests.Common
{
    [TestFixture]
    public class LocalizerTests
    {
        [Test]
        public void GetString_GivesTextForIdsOfEveryPart()
        {
            // Walks every enum member, so an id without a text fails here with the id's name as
            // the failure message.
            foreach (GTStringId id in Enum.GetValues(typeof(GTStringId)))
                Assert.That(GTLocalizer.GetString(id), Is.Not.Null.And.Not.Empty, id.ToString());
        }

        [Test]
        public void FormatTexts_TakeTheArgumentsTheirCallersPass()
        {
            // Formats with 1 and 247, the bounds ModbusAddress_IsOneTo247 checks. A text whose
            // placeholders need a third argument throws, and one that omits a placeholder drops a
            // number.
            Assert.That(string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_ModbusNetAddressInvalid), 1, 247),
                Does.Contain("1").And.Contain("247"));
            // The identifier generated for partition 3 must itself pass the SMS identifier
            // validator.
            Assert.That(DataValidator.IsSmsIdentifierValid(DefaultData.GetPartitionSmsIdentifier(3)), Is.True);
        }
    }

    [TestFixture]
    public class MiscUtilsTests
    {
        [Test]
        public void HexText_RoundTripsAndRejectsBadText()
        {
            var data = new byte[] { 0x0A, 0xFF, 0x00 };
            // Each byte becomes two uppercase hex digits, so 0x0A, 0xFF, 0x00 give "0AFF00", and
            // parsing that text gives the same bytes back.
            Assert.That(data.ArrayToString(), Is.EqualTo("0AFF00"));
            Assert.That("0AFF00".StringToArray(), Is.EqualTo(data));
            // An odd length ("0AF") and a non-hex character ("0G") both yield null rather than an
            // exception.
            Assert.That("0AF".StringToArray(), Is.Null);
            Assert.That("0G".StringToArray(), Is.Null);
        }

        [Test]
        public void Checksum_AcceptsItsOwnFrameAndRejectsAChangedOne()
        {
            var text = "ARMED 1";
            // The frame is the text followed by its one-byte checksum written as two characters.
            // CheckDataChecksum returns the text part when the checksum matches.
            var frame = text + new[] { MiscUtils.CalcChecksum(text) }.ArrayToString();
            Assert.That(MiscUtils.CheckDataChecksum(frame), Is.EqualTo(text));
            // Changing only the first character must break the checksum and give null.
            Assert.That(MiscUtils.CheckDataChecksum("B" + frame.Substring(1)), Is.Null);
        }

        [Test]
        public void Arrays_SliceConcatAndCompare()
        {
            var data = new byte[] { 1, 2, 3, 4 };
            // SliceArray takes a start and a length, so index 1 with length 2 gives {2, 3}.
            // SliceArrayEnd(1) gives only the last byte, {4}.
            Assert.That(data.SliceArray(1, 2), Is.EqualTo(new byte[] { 2, 3 }));
            Assert.That(data.SliceArrayEnd(1), Is.EqualTo(new byte[] { 4 }));
            // A null first array acts as empty, so appending two bytes of data from index 2 gives
            // {3, 4}.
            Assert.That(((byte[])null).ConcatArrays(data, 2, 2), Is.EqualTo(new byte[] { 3, 4 }));
            // Reading stops at the first zero byte, so the 0x43 after it is not part of the
            // result.
            Assert.That(new byte[] { 0x41, 0x42, 0, 0x43 }.GetNullTerminatedString(0), Is.EqualTo("AB"));
            // Two nulls count as equal, and arrays of different lengths are unequal.
            Assert.That(((byte[])null).AreArraysNullOrEquals(null), Is.True);
            Assert.That(data.AreArraysEquals(new byte[] { 1, 2, 3 }), Is.False);
            Assert.That(MiscUtils.IsArrayNullOrEmpty(new int[0]), Is.True);
        }

        [Test]
        public void FileNameSuffix_GoesBeforeTheExtension()
        {
            // The suffix goes before the last dot, so the extension stays at the end.
            Assert.That(MiscUtils.AddSuffixToFileName("GuardTracker.db", "_ToConvert"), Is.EqualTo("GuardTracker_ToConvert.db"));
        }

        [Test]
        public void ParseDouble_ReadsItsKeyOnly()
        {
            // Reads the value after "key=" only when the key matches. Another key gives false even
            // when the number is valid.
            Assert.That(MiscUtils.ParseDouble("Left", "Left=12.5", out var value), Is.True);
            Assert.That(value, Is.EqualTo(12.5));
            Assert.That(MiscUtils.ParseDouble("Left", "Top=12.5", out _), Is.False);
        }
    }

    [TestFixture]
    public class DataValidatorTests
    {
        /// <summary>
        /// Only the fifteen-digit case passes. Fourteen digits, a letter in place of a digit, or
        /// null all fail.
        /// </summary>
        [TestCase("356938035643809", true)]
        [TestCase("35693803564380", false)]
        [TestCase("35693803564380A", false)]
        [TestCase(null, false)]
        public void Imei_IsFifteenDigits(string imei, bool valid)
        {
            Assert.That(DataValidator.IsImeiValid(imei), Is.EqualTo(valid));
        }

        /// <summary>
        /// The "+" form and the leading-8 form both pass. Seven digits or a trailing letter fail.
        /// </summary>
        [TestCase("+79001234567", true)]
        [TestCase("89001234567", true)]
        [TestCase("9001234", false)]
        [TestCase("+7900123456a", false)]
        public void Mobile_IsElevenToThirteenCharacters(string mobile, bool valid)
        {
            Assert.That(DataValidator.IsMobileValid(mobile), Is.EqualTo(valid));
        }

        [Test]
        public void ModbusAddress_IsOneTo247()
        {
            // Null counts as invalid, and 0 and 248 lie just outside the accepted 1 to 247 range.
            Assert.That(DataValidator.IsModbusNetAddressValid(null), Is.False);
            Assert.That(DataValidator.IsModbusNetAddressValid(0), Is.False);
            Assert.That(DataValidator.IsModbusNetAddressValid(247), Is.True);
            Assert.That(DataValidator.IsModbusNetAddressValid(248), Is.False);
        }

        [Test]
        public void SpellingsOfOneMobile_GiveOneKey()
        {
            // Spaces, dashes and the "+7" versus "8" prefix must not change the key, so both
            // spellings of one number compare equal.
            Assert.That(CompareUtils.GetMobileNumberKey("+7 900 123-45-67"), Is.EqualTo(CompareUtils.GetMobileNumberKey("89001234567")));
        }
    }

    [TestFixture]
    public class CryptoAndPathTests
    {
        [Test]
        public void EncryptPassword_IsStableAndDiffersPerPassword()
        {
            // The result must be the same for the same input, case-sensitive, and different from
            // the plain text.
            Assert.That(CryptoUtils.EncryptPassword("admin"), Is.EqualTo(CryptoUtils.EncryptPassword("admin")));
            Assert.That(CryptoUtils.EncryptPassword("admin"), Is.Not.EqualTo(CryptoUtils.EncryptPassword("Admin")));
            Assert.That(CryptoUtils.EncryptPassword("admin"), Is.Not.EqualTo("admin"));
        }

        [Test]
        public void Folders_LieUnderTheUsersFolders()
        {
            // A unique temp home keeps the test away from the real user folders. The previous
            // variable values are saved so finally can restore them.
            var home = Path.Combine(Path.GetTempPath(), "gt-apphelper-" + Guid.NewGuid().ToString("N"));
            var oldData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            var oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, "config"));
            try
            {
                var database = AppHelper.GetDatabaseFullPath("GuardTracker.db");
                var config = AppHelper.GetUserConfigFullPath("config.xml");
                Assert.That(database, Does.StartWith(Path.Combine(home, "data")));
                Assert.That(config, Does.StartWith(Path.Combine(home, "config")));
                // Asking for the database path must also create its directory.
                Assert.That(Directory.Exists(Path.GetDirectoryName(database)), Is.True);
                Assert.That(AppHelper.IsTestsMode, Is.True);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldData);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
                // A null old value removes the variable again. The temp home is then deleted with
                // all its contents.
                Directory.Delete(home, true);
            }
        }
    }
}
