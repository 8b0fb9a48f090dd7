using System;

namespace RalleLor.GuardTracker.Server.Licensing
{
    // Класс лицензии на работу с TCP-устройствами.
    public interface ILicense : IKeySource
    {
        // Дата выдачи лицензии.
        DateTime IssueDate { get; }

        // Дата истечения срока действия лицензии.
        DateTime ExpirationDate { get; }

        // Истекла ли лицензия.
        bool IsLicenseExpired { get; }

        // Разрешена ли работа с транспортными средствами.
        bool IsVehiclesEnabled { get; }

        // Превышено ли допустимое число транспортных средств.
        bool IsVehiclesCountExceeded(int vehiclesCount, int buildingsCount);

        // Превышено ли допустимое число зданий.
        bool IsBuildingsCountExceeded(int vehiclesCount, int buildingsCount);

        // Пустая лицензия.
        bool IsEmpty { get; }

        // Описание лицензии.
        string Description { get; }

        // Открыта ли секция про интеграцию
        bool IsIntegrationEnabled { get; }

    }
}
