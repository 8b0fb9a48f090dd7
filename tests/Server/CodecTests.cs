/*
 * Round-trips packets of three protocol versions through the server's codec wrappers. For each
 * version a packet is packed, checked as valid, has its header fields read back, and is unpacked
 * with the right key, another key and no key. Version 1 also checks the per-direction SessionState
 * that orders packets and rejects duplicates, and the SYN/SYN-ACK flags, reaching a non-public
 * CreateSyn overload by reflection. KeySource stands in for the server's key lookup by IMEI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using NUnit.Framework;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// The packet codec (stubs/GuardTracker.Native, loaded through the server's dllmap) through the server's own
    /// wrappers: version-0 packets (RawPacket, SMS/CSD), version-1 (RawPacket1, TCP/Modbus) and version-3
    /// (TcpRawPacketHelper → RawPacket3, TCP dialogs).
    /// </summary>
    [TestFixture]
    public class CodecTests
    {
        private const string Imei = "356938035643809";
        /// <summary>
        /// Two 16-byte keys that differ in every byte; unpacking with OtherKey must fail.
        /// </summary>
        private static readonly byte[] Key = Enumerable.Range(1, 16).Select(i => (byte)(i * 7)).ToArray();
        private static readonly byte[] OtherKey = Enumerable.Range(1, 16).Select(i => (byte)(i * 7 + 1)).ToArray();
        /// <summary>
        /// Printable text after the first byte, so the encrypted case can check that the plain text
        /// is absent.
        /// </summary>
        private static readonly byte[] Data = Encoding.ASCII.GetBytes("\x04 event data of the device");

        /// <summary>
        /// Key lookup with at most one entry. A null key leaves it empty, so every id yields null,
        /// as for a device with no key.
        /// </summary>
        private class KeySource : IKeySource
        {
            private readonly Dictionary<string, byte[]> keys = new Dictionary<string, byte[]>();

            public KeySource(string imei, byte[] key)
            {
                if (key != null)
                    keys[imei] = key;
            }

            public byte[] this[string imei] => keys.TryGetValue(imei, out var key) ? key : null;
        }

        [TestCase(RawPacketPackFlags.Default)]
        [TestCase(RawPacketPackFlags.Encrypted)]
        public void Version0_PackedForImeiWithKey_UnpacksWithThatKeyOnly(int flags)
        {
            // Even with Default flags the packet unpacks only with the key held for its IMEI, as
            // the two null results below show.
            var packet = RawPacket.Pack(Data, Imei, flags, new KeySource(Imei, Key));

            Assert.That(packet, Is.Not.Null);
            Assert.That(RawPacket.IsValid(packet), Is.True);
            Assert.That(RawPacket.IsEncrypted(packet), Is.EqualTo(flags == RawPacketPackFlags.Encrypted));
            Assert.That(RawPacket.GetId(packet), Is.EqualTo(Imei));
            Assert.That(RawPacket.Unpack(packet, new KeySource(Imei, Key)), Is.EqualTo(Data));
            Assert.That(RawPacket.Unpack(packet, new KeySource(Imei, OtherKey)), Is.Null);
            Assert.That(RawPacket.Unpack(packet, new KeySource(Imei, null)), Is.Null);
            if (flags == RawPacketPackFlags.Encrypted)
                Assert.That(Encoding.ASCII.GetString(packet), Does.Not.Contain("event data"));
        }

        [Test]
        public void Version0_WithoutId_IsChecksummedAndNeedsNoKey()
        {
            // No IMEI and no key source: the packet is guarded only by a check that fails after
            // one flipped bit.
            var packet = RawPacket.Pack(Data);

            Assert.That(RawPacket.IsValid(packet), Is.True);
            Assert.That(RawPacket.IsEncrypted(packet), Is.False);
            Assert.That(RawPacket.GetId(packet), Is.Null);
            Assert.That(RawPacket.Unpack(packet, null), Is.EqualTo(Data));

            // Flips one bit (0x20) of byte 6; IsValid must then fail, and Unpack returns null
            // rather than altered data.
            packet[6] ^= 0x20;
            Assert.That(RawPacket.IsValid(packet), Is.False);
            Assert.That(RawPacket.Unpack(packet, null), Is.Null);
        }

        [Test]
        public void Version0_WithoutKeyForImei_PacksNothing()
        {
            // A missing key makes Pack return null instead of an unkeyed packet.
            Assert.That(RawPacket.Pack(Data, Imei, RawPacketPackFlags.Encrypted, new KeySource(Imei, null)), Is.Null);
        }

        [Test]
        public void Version1_PackedWithKey_UnpacksWithThatKeyOnly()
        {
            // SessionState holds the sequence state of one direction; it is passed by ref so that
            // each PackData or UnpackData advances it.
            var sender = RawPacket1.CreateSessionState();
            var length = RawPacket1.PackData(Data, Key, ref sender, out var packet);

            Assert.That(length, Is.EqualTo(packet.Length));
            Assert.That(RawPacket1.ValidatePacket(packet), Is.EqualTo(1));
            // The header length comes from the first byte alone, and the header plus
            // GetDataLength(header) must equal the whole packet.
            var header = packet.Take(RawPacket1.GetHeaderLength(packet[0])).ToArray();
            Assert.That(header.Length + RawPacket1.GetDataLength(header), Is.EqualTo(packet.Length));

            // A separate fresh state takes the failing unpacks, so receiver still starts at the
            // beginning of the sequence.
            var other = RawPacket1.CreateSessionState();
            Assert.That(RawPacket1.UnpackData(packet, OtherKey, ref other, out _), Is.LessThan(0));
            Assert.That(RawPacket1.UnpackData(packet, null, ref other, out _), Is.LessThan(0));

            var receiver = RawPacket1.CreateSessionState();
            Assert.That(RawPacket1.UnpackData(packet, Key, ref receiver, out var data), Is.EqualTo(Data.Length));
            Assert.That(data, Is.EqualTo(Data));
            // the same packet again is a duplicate for the receiver
            Assert.That(RawPacket1.UnpackData(packet, Key, ref receiver, out _), Is.EqualTo(RawPacketRC.ReceiveDup));
        }

        [Test]
        public void Version1_Plain_FollowsSequence()
        {
            var sender = RawPacket1.CreateSessionState();
            var receiver = RawPacket1.CreateSessionState();
            RawPacket1.PackData(new byte[] { 0x07 }, null, ref sender, out var first);
            RawPacket1.PackData(new byte[] { 0x10, 0x05 }, null, ref sender, out var second);

            // ValidatePacket gives 0 for a packet packed without a key, against 1 above for one
            // packed with a key; a flipped bit makes it negative.
            Assert.That(RawPacket1.ValidatePacket(second), Is.EqualTo(0));
            // The second packet before the first is out of sequence; once the first is accepted,
            // the second unpacks and returns its data length, 2.
            Assert.That(RawPacket1.UnpackData(second, null, ref receiver, out _), Is.EqualTo(RawPacketRC.InvalidSequence));
            Assert.That(RawPacket1.UnpackData(first, null, ref receiver, out var data), Is.EqualTo(1));
            Assert.That(data, Is.EqualTo(new byte[] { 0x07 }));
            Assert.That(RawPacket1.UnpackData(second, null, ref receiver, out data), Is.EqualTo(2));
            // Giving a key for a plain packet makes unpacking fail.
            Assert.That(RawPacket1.UnpackData(second, Key, ref receiver, out _), Is.LessThan(0));

            second[7] ^= 1;
            Assert.That(RawPacket1.ValidatePacket(second), Is.LessThan(0));
        }

        [Test]
        public void Version1_Syn_IsReportedByCheckFlags()
        {
            var server = RawPacket1.CreateSessionState();
            Assert.That(RawPacket1.CreateSyn(ref server, out var syn), Is.EqualTo(syn.Length));

            var device = RawPacket1.CreateSessionState();
            Assert.That(RawPacket1.CheckFlags(syn, ref device), Is.EqualTo(RawPacketRC.ReceiveSyn));

            // the device's answer, made by the same library entry point with synAck 1
            var createSyn = typeof(RawPacket1).GetMethod("CreateSyn", BindingFlags.NonPublic | BindingFlags.Static, null,
                new[] { typeof(byte[]), typeof(SessionState).MakeByRefType(), typeof(int) }, null);
            var args = new object[] { null, device, 1 };
            var synAck = new byte[(int)createSyn.Invoke(null, args)];
            args[0] = synAck;
            createSyn.Invoke(null, args);
            Assert.That(RawPacket1.CheckFlags(synAck, ref server), Is.EqualTo(RawPacketRC.ReceiveSynAck));
        }

        [Test]
        public void Version3_PackedWithKey_CarriesDialogAndUnpacksWithThatKeyOnly()
        {
            // Version 3 adds a dialog id, 128 here, which GetDialogId reads back from the packet;
            // its header length depends only on the version.
            var sender = TcpRawPacketHelper.CreateSession(3);
            Assert.That(TcpRawPacketHelper.PackData(3, Data, Key, 128, ref sender, out var packet), Is.EqualTo(packet.Length));

            Assert.That(TcpRawPacketHelper.IsPacketValid(packet), Is.True);
            Assert.That(RawPacket3.GetDialogId(packet), Is.EqualTo(128));
            var header = packet.Take(TcpRawPacketHelper.GetHeaderLength(3)).ToArray();
            Assert.That(header.Length + TcpRawPacketHelper.GetDataLength(header), Is.EqualTo(packet.Length));

            var other = TcpRawPacketHelper.CreateSession(3);
            Assert.That(TcpRawPacketHelper.UnpackData(packet, OtherKey, ref other, out _), Is.LessThan(0));
            var receiver = TcpRawPacketHelper.CreateSession(3);
            Assert.That(TcpRawPacketHelper.UnpackData(packet, Key, ref receiver, out var data), Is.EqualTo(Data.Length));
            Assert.That(data, Is.EqualTo(Data));
        }
    }
}
