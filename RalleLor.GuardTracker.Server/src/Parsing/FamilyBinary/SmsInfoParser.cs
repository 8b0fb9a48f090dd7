/*
 * Parses SMS-transported binary packets. The base parser turns the SMS text back into bytes,
 * checks the packet, reads its encryption state and unit ID, requires a key for that ID, unpacks
 * the data through RawPacket, and passes the plain bytes to the subclass. The subclass builds an
 * SMS result from those bytes with the common protocol parse helper.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.SmsEncoding;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    internal class SmsInfoParser : SmsParserBase
    {
        protected override SmsIncomingInfo ParseInternal(byte[] packet, string rawData, IUnit unit, bool encrypted)
        {
            // parse
            var result = new SmsIncomingInfo(rawData, encrypted);
            // The raw text and encryption flag go into the result, then the helper fills it from
            // the unpacked bytes for this unit.
            GTProtoParseHelper.Parse(result, packet, unit);

            return result;
        }
    }
    
    internal abstract class SmsParserBase : Parser
    {
        public override ProtocolFamily ProtocolFamily
        {
            get { return ProtocolFamily.Sms; }
        }
        
        public override Transport Transport
        {
            get { return Transport.Sms; }
        }
        
        public override IncomingInfoBase Parse(string packet, IParserParameters parserParameters)
        {
            // decode
            byte[] rawData = SmsEncoder.DataEncoding8Bit.GetBytes(packet);
            // Invalid packets give null, not an exception; only a missing key source or key
            // throws.
            if (!RawPacket.IsValid(rawData))
                return null;

            // get encryption
            bool encrypted = RawPacket.IsEncrypted(rawData);

            // get ID
            string id = RawPacket.GetId(rawData);

            // get key
            if (parserParameters.KeySource == null)
                throw new Licensing.GuardTrackerLicenseException(id);

            // The key is only checked here; Unpack fetches keys again through the key source's
            // callback.
            var key = parserParameters.KeySource[id];
            if (key == null)
                throw new Licensing.GuardTrackerLicenseException(id);
            
            // unpack
            var dataBytes = RawPacket.Unpack(rawData, parserParameters.KeySource);
            
            // Parse
            return ParseInternal(dataBytes, packet, parserParameters.Unit, encrypted);
        }

        protected abstract SmsIncomingInfo ParseInternal(byte[] packet, string rawData, IUnit unit, bool encrypted);
    }
}
