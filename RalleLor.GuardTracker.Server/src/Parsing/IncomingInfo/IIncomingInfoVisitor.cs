/*
 * Visitor with one Visit overload per incoming-info class: voice call, SMS, CSD, TCP and Modbus,
 * plus error, invalid and invalid-license outcomes.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    // Посетитель входящей информации.
    internal interface IIncomingInfoVisitor
    {
        void Visit(VoiceCallIncomingInfo info);
        void Visit(SmsIncomingInfo info);
        void Visit(CsdIncomingInfo info);
        void Visit(TcpIncomingInfo info);
        void Visit(ModbusIncomingInfo info);
        void Visit(ErrorIncomingInfo info);
        void Visit(InvalidIncomingInfo info);
        void Visit(InvalidLicenseIncomingInfo info);
    }
}
