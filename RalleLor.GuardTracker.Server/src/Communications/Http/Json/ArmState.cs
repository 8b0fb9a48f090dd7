namespace RalleLor.GuardTracker.Server.Communications.Http.Json
{
    // Режим охраны
    internal enum ArmState
    {
        Arm,        // Под охраной.
        /// <summary>
        /// A separate armed mode, distinct from Arm.
        /// </summary>
        Protect,    // Под охраной "Вневедомственной вохраны".
        Disarm,     // Снят с охраны.
    }
}
