// Device stand-in (stubs/TrackerDevice): command line of the stand-in tracking device.
using System;
using System.Linq;

namespace GuardTracker.Stubs.TrackerDevice
{
    internal static class Program
    {
        private const string Usage = "usage: TrackerDevice.exe --port PORT --imei IMEI [--host 127.0.0.1] [--key HEX(16 bytes)] " +
                                     "[--ping MINUTES] [--events ID,ID,...] [--armed] [--power-off] [--stay]";

        private static int Main(string[] args)
        {
            string Option(string name) => args.SkipWhile(arg => arg != name).Skip(1).FirstOrDefault();
            string host = Option("--host") ?? "127.0.0.1", imei = Option("--imei"), keyText = Option("--key");
            if (imei == null || !int.TryParse(Option("--port"), out int port))
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            byte ping = byte.Parse(Option("--ping") ?? "1");
            byte[] key = keyText == null ? null : Enumerable.Range(0, keyText.Length / 2).Select(i => Convert.ToByte(keyText.Substring(2 * i, 2), 16)).ToArray();
            byte[] events = Option("--events")?.Split(',').Select(byte.Parse).ToArray();

            using (var device = new TrackerDevice(host, port, key) { Log = Console.Out })
            {
                device.State.Armed = args.Contains("--armed");
                device.State.ExternalPower = !args.Contains("--power-off");
                Console.WriteLine($"connected to {host}:{port} as IMEI {imei}");
                if (!device.Handshake(imei, ping))
                {
                    Console.WriteLine("the server closed the connection after the device info: the device was refused");
                    return 2;
                }
                Console.WriteLine("the server accepted the device");
                if (events != null)
                    device.SendEvents(events);
                while (args.Contains("--stay"))
                {
                    try
                    {
                        byte[] message = device.Receive(ping * 60000);
                        if (message == null)
                        {
                            Console.WriteLine("the server closed the connection");
                            break;
                        }
                        Console.WriteLine("no answer for this server message");
                    }
                    catch (TimeoutException)
                    {
                        device.Ping();
                    }
                }
            }
            return 0;
        }
    }
}
