/*
 * Root of every parse result. It holds the transport and raw packet text, both fixed at
 * construction, while subclasses decide IsValid and route themselves to the IIncomingInfoVisitor
 * overload for their own type, so each concrete kind of result gets its own visitor method.
 */
using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    abstract class IncomingInfoBase
    {
        private readonly Transport transport;
        private readonly string rawData;

        public IncomingInfoBase(Transport transport, string rawData)
        {
            this.transport = transport;
            this.rawData = rawData;
        }

        public Transport Transport
        {
            get { return transport; }
        }

        public string RawData
        {
            get { return rawData; }
        }

        public abstract bool IsValid { get; }

        public abstract void Visit(IIncomingInfoVisitor visitor);
    }
}
