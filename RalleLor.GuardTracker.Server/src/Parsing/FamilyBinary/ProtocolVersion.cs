namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    // Версии протокола - семейства GT и Виртуального реле.
    internal enum ProtocolVersion
    {
        /// <summary>
        /// Only GT_1 and GT_3 appear as GT versions.
        /// </summary>
        GT_1,    // Первая версия протокола семейства.
        GT_3,    // Третья версия протокола семейства.
        Relay,   // Протокол виртуального реле.
        GT_2 = GT_1,
    }
}
