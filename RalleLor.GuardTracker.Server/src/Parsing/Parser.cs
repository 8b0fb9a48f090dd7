/*
 * Defines the abstract parser contract. Each parser reports its protocol family and transport, and
 * turns a raw packet string into incoming info using the supplied parameters.
 */
namespace RalleLor.GuardTracker.Server.Parsing
{
    using RalleLor.GuardTracker.Common;
    using Common.ObjectModel;
    using Licensing;
    using IncomingInfo;

    internal abstract class Parser
    {
        public abstract ProtocolFamily ProtocolFamily { get; }

        public abstract Transport Transport { get; }

        public abstract IncomingInfoBase Parse(string packet, IParserParameters parserParameters);
    }
}
