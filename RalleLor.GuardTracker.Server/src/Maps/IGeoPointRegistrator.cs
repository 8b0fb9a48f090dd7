using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Maps
{
    // "Регистратор трека" - промежуток времени, в течение которого регистрируются трековые данные от устройства с одного и того же IP-адреса.
    interface IGeoPointRegistrator
    {
        // Зарегистрировать пакет трековых данных от устройства с одного и того же IP-адреса.
        void RegisterSinglePoint(ObjectId unitId, 
                                 Direction? connectionDirection,
                                 Common.Transport transport, 
                                 GeoIncomingInfo geoInfo);
        
        // Зарегистрировать очередной элемент трека.
        void RegisterTrackPoint(ObjectId unitId, 
                                GeoPointCollector collector, 
                                Direction? connectionDirection, 
                                Common.Transport transport, 
                                GeoIncomingInfo geoInfo);

        // Закончить регистрацию трековых данных по таймауту.
        void EndTrackRegistrationByTimeout(GeoPointCollector collector);

        // Закончить регистрацию трековых данных.
        void EndTrackRegistration(GeoPointCollector collector);
    }
}
