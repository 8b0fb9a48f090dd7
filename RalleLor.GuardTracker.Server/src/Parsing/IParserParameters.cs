using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.Licensing;

namespace RalleLor.GuardTracker.Server.Parsing
{
    // Параметры, с которыми работает парсер.
    internal interface IParserParameters
    {
        // Объект.
        IUnit? Unit { get; }

        // Интерфейс, предоставляющий ключи для MAC-кодов.
        IKeySource? KeySource { get; }

        // Направление установленного соединения
        Direction? ConnectionDirection { get; }

        // Признак шифрования трафика используя установленные ключи
        bool? Encrypted { get; }
    }
}
