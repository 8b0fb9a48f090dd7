namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    // Режим вызова.
    public enum CallMode
    {
        /// <summary>
        /// Members are listed in declaration order, so their numeric values start at zero here.
        /// </summary>
        Voice,   // Голос
        Data,    // Данные
        Fax,     // Факс
        /// <summary>
        /// Used when the mode reported by the modem matches none of the values above.
        /// </summary>
        Unknown, // Режим не определен
    }
}
