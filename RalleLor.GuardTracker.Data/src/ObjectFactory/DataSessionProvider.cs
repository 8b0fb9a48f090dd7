/*
 * Builds and owns the XPO data layers for one SQLite database file and hands out sessions over
 * them. Create sets up the connection string and persistent-class assembly first, then opens a
 * single connection provider. That provider is shared by a thread-safe server layer and an
 * STA-wrapped client layer, both using one reflection dictionary. The static UpdateSchema takes a
 * separate path: it only builds the connection string, creates or updates the schema in a
 * short-lived data layer, and disposes the instance. Sessions are returned as XPElementSession
 * wrappers, and Dispose releases what the connection provider call handed back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;
using DevExpress.Xpo.Providers;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectModel;

namespace RalleLor.GuardTracker.Data.ObjectFactory
{
    public class DataSessionProvider : IDataSessionProvider, IClientDataSessionProvider, IDisposable
    {
        private readonly string databaseName;
        private readonly bool enablePooling;
        private string connectionString;
        private Assembly assembly;
        /// <summary>
        /// Filled only by the out parameter of GetConnectionProvider in InitializeMainDataLayer, so
        /// an instance used only for UpdateSchema has nothing here to dispose.
        /// </summary>
        private IDisposable[] objectsToDispose;
        private IDataStore serverDataStore;
        private IDataLayer serverDataLayer;
        private IDataStore clientDataStore;
        private IDataLayer clientDataLayer;

        /// <summary>
        /// The order matters because InitializeMainDataLayer reads the connectionString and
        /// assembly fields that StartupInitialization sets.
        /// </summary>
        public static DataSessionProvider Create(string databaseName, bool enablePooling)
        {
            DataSessionProvider res = new DataSessionProvider(databaseName, enablePooling);
            res.StartupInitialization();
            res.InitializeMainDataLayer();
            return res;
        }


        /// <summary>
        /// No server or client layer is built on this path, and the temporary instance is disposed
        /// when the using block ends.
        /// </summary>
        public static void UpdateSchema(string databaseName, bool enablePooling)
        {
            using (DataSessionProvider dataProvider = new DataSessionProvider(databaseName, enablePooling))
            {
                dataProvider.StartupInitialization();
                dataProvider.UpdateSchema();
            }
        }


        /// <summary>
        /// The constructor is private, so instances come only from Create or UpdateSchema, which
        /// run the initialization steps in the required order.
        /// </summary>
        private DataSessionProvider(string databaseName, bool enablePooling)
        {
            this.databaseName = databaseName;
            this.enablePooling = enablePooling;
        }


        public virtual string DatabaseName
        {
            get { return databaseName; }
        }


        public Assembly Assembly
        {
            get { return assembly; }
        }


        /// <summary>
        /// Valid only after InitializeMainDataLayer; before that serverDataLayer is still null.
        /// </summary>
        public XPDictionary Dictionary
        {
            get { return serverDataLayer.Dictionary; }
        }


        private void StartupInitialization()
        {
            // Resets XPO's process-wide default session; every session created here gets its data
            // layer passed explicitly instead.
            XpoDefault.Session = null;

            // Initializing of connection string
            connectionString = SQLiteConnectionProvider.GetConnectionString(AppHelper.GetDatabaseFullPath(DatabaseName));
            string poolingConnStr = SQLiteConnectionWrapper.GetPoolingConnStr(enablePooling);
            // Pooling settings are appended after a semicolon, giving a string of the form base
            // connection string + ";" + pooling part.
            connectionString = connectionString + ";" + poolingConnStr;

            // Persistent classes are taken from the assembly that contains XPUnit; both the schema
            // update and the main dictionary use this assembly.
            assembly = typeof(XPUnit).Assembly;
        }


        private void UpdateSchema()
        {
            // DatabaseAndSchema lets XPO create the file and tables. The main layer opens with
            // SchemaAlreadyExists and does not create them.
            using (IDataLayer updateDataLayer = XpoDefault.GetDataLayer(connectionString, AutoCreateOption.DatabaseAndSchema))
            using (Session updateSession = new Session(updateDataLayer))
            {
                updateSession.UpdateSchema(assembly);
                updateSession.CreateObjectTypeRecords(assembly);
            }
        }


        private void InitializeMainDataLayer()
        {
            // Initializing of server connection providers
            ReflectionDictionary mainDictionary = new ReflectionDictionary();
            mainDictionary.GetDataStoreSchema(assembly);

            // The same provider instance backs both the server and client layers below.
            IDataStore mainDataStore = XpoDefault.GetConnectionProvider(connectionString, AutoCreateOption.SchemaAlreadyExists, out objectsToDispose);

            serverDataStore = mainDataStore;
            // The server side uses ThreadSafeDataLayer so that sessions on several threads can
            // share it.
            serverDataLayer = new ThreadSafeDataLayer(mainDictionary, serverDataStore);

            // The client side wraps the same store in STASafeDataStore and reuses mainDictionary,
            // so both sides see identical class metadata.
            clientDataStore = new STASafeDataStore(mainDataStore);
            clientDataLayer = new SimpleDataLayer(mainDictionary, clientDataStore);
        }


        public IElementSession CreateServerSession()
        {
            return new XPElementSession(serverDataLayer);
        }


        public IElementSession CreateServerSession(bool optimistic)
        {
            return new XPElementSession(serverDataLayer, optimistic);
        }


        /// <summary>
        /// Static and independent of any database: each call gets its own new, empty in-memory
        /// store.
        /// </summary>
        public static IElementSession CreateInMemorySession()
        {
            SimpleDataLayer inMemoryDataLayer = new SimpleDataLayer(new InMemoryDataStore());
            return new XPElementSession(inMemoryDataLayer);
        }


        public SQLiteConnectionWrapper GetServerSQLiteConnectionWrapper()
        {
            // The cast requires serverDataStore to be a SQLiteConnectionProvider; any other store
            // type throws InvalidCastException here.
            SQLiteConnectionProvider provider = (SQLiteConnectionProvider)serverDataStore;
            SQLiteConnectionWrapper connWrapper = new SQLiteConnectionWrapper(provider);
            return connWrapper;
        }

        #region IDataSessionProvider Members

        IElementSession IDataSessionProvider.CreateServerSession()
        {
            return CreateServerSession();
        }


        ISQLiteConnectionWrapper IDataSessionProvider.GetServerSQLiteConnectionWrapper()
        {
            return GetServerSQLiteConnectionWrapper();
        }


        void IDataSessionProvider.DropRequestsCache()
        {
            // Acts only when the server store is a DataCacheNode; otherwise the call does nothing.
            var cachedProvider = serverDataStore as DataCacheNode;
            cachedProvider?.CatchUp();
        }
        #endregion

        #region IClientDataSessionProvider Members

        IElementSession IClientDataSessionProvider.CreateClientSession()
        {
            XPElementSession session = new XPElementSession(clientDataLayer);
            ((UnitOfWork)session.InnerSession).IdentityMapBehavior = IdentityMapBehavior.Strong;
            return session;
        }

        #endregion

        public void Dispose()
        {
            if (objectsToDispose != null)
            {
                foreach (IDisposable obj in objectsToDispose)
                {
                    obj.Dispose();
                }
                // Clearing the field makes a second Dispose call do nothing.
                objectsToDispose = null;
            }
        }
    }
}
