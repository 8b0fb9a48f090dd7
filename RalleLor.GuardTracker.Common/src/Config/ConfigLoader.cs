/*
 * Stores the whole ServerConfig as one serialized byte blob inside IServerConfigData elements,
 * opening a separate server data session for each call. LoadConfig reads the first such element.
 * SaveConfig removes every existing element, writes a new one and commits, so the blob is replaced
 * rather than added to.
 */
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Config
{
    public class ConfigLoader : IConfigLoader
    {
        private readonly IDataSessionProvider _dataSessionProvider;
        private readonly IServerObjectFactory _serverObjectFactory;

        public ConfigLoader(IDataSessionProvider dataSessionProvider, IServerObjectFactory serverObjectFactory)
        {
            _dataSessionProvider = dataSessionProvider;
            _serverObjectFactory = serverObjectFactory;
        }

        /// <summary>
        /// Only the first stored element is read. If there is none, or deserialization returns
        /// null, a new ServerConfig is returned, so callers never receive null.
        /// </summary>
        ServerConfig IConfigLoader.LoadConfig()
        {
            ServerConfig serverConfig = null;
            using (var dataSession = _dataSessionProvider.CreateServerSession())
            {
                var configData = dataSession.GetElements<IServerConfigData>();
                if (configData.Length > 0)
                    serverConfig = DataContractSerializeHelper<ServerConfig>.DeserializeFromArray(configData[0].Data);
            }

            return serverConfig ?? new ServerConfig();
        }

        void IConfigLoader.SaveConfig(ServerConfig serverConfig)
        {
            using (var dataSession = _dataSessionProvider.CreateServerSession())
            {
                // All existing elements are deleted first so repeated saves do not leave several
                // config records behind.
                foreach (var r in dataSession.GetElements<IServerConfigData>())
                    r.Delete();

                var serData = DataContractSerializeHelper<ServerConfig>.SerializeToArray(serverConfig);
                // When serialization gives null, no element is created, but the deletions above
                // are still committed.
                if (serData != null)
                    _serverObjectFactory.CreateServerConfigData(dataSession, serData);
            
                dataSession.CommitChanges();
            }
        }
    }
}
