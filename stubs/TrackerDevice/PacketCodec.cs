// Device stand-in (stubs/TrackerDevice): the version-1 packet calls of the native packet codec stand-in
// (stubs/GuardTracker.Native, libGuardTracker.Native.so), the same library the server P/Invokes.
using System.Runtime.InteropServices;

namespace GuardTracker.Stubs.TrackerDevice
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SessionState
    {
        public byte Seq;
        public byte Ack;
    }

    internal static class PacketCodec
    {
        private const string Library = "GuardTracker.Native";
        public const int HeaderLength = 6;
        public const int AuxLength = 1553;
        public const int Sealed = 1;
        public const int ReceiveSyn = -8;
        public const int ReceiveDup = -10;

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        public static extern void pkt1_init_state(ref SessionState state);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        public static extern int pkt1_get_data_len(byte[] header, int length);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        public static extern int pkt1_validate_packet(byte[] packet, int length);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        public static extern int pkt1_unpack(byte[] packet, int length, byte[] key, byte[] data, byte[] aux, ref SessionState state);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        public static extern int pkt1_pack(byte[] data, int length, byte[] key, byte[] packet, byte[] aux, ref SessionState state);

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        public static extern int pkt1_create_syn(byte[] packet, ref SessionState state, int synAck);
    }
}
