/*
 * A modem on a named port, with a voice mode and flags for incoming and outgoing CSD calls and
 * outgoing SMS. UnitBindingsEnabled sits beside the bound units, which are given as an array, as
 * ids and as an editor list.
 */
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IModem : IElement, ICopyable
    {
        string Name { get; set; }
        string PortName  { get; set; }
        ModemVoiceMode VoiceMode { get; set; }
        bool IncomingCsdCallsEnabled { get; set; }
        bool OutgoingCsdCallsEnabled { get; set; }
        bool OutgoingSmsEnabled { get; set; }
        bool UnitBindingsEnabled { get; set; }

        IElementList<IUnit> EditorUnits { get; }
        IUnit[] Units { get; set; }
        ObjectId[] UnitIds { get; set; }
    }
}
