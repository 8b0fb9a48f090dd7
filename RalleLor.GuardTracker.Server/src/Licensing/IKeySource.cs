namespace RalleLor.GuardTracker.Server.Licensing
{
    // Интерфейс, предоставляющий ключи для MAC-кодов.
    public interface IKeySource
    {
        /// <summary>
        /// Null when no key is known for this IMEI.
        /// </summary>
        byte[]? this[string imei] { get; }
    }
}
