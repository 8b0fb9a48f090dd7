// Replacement of XPO's data layers (DevExpress.Xpo: XpoDefault, IDataLayer, SimpleDataLayer,
// ThreadSafeDataLayer), written for this tree. A layer pairs the class metadata with a store;
// the store's lock makes both kinds safe for many units of work at once.
using System;
using System.Data.SQLite;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    public interface IDataLayer : IDisposable
    {
        XPDictionary Dictionary { get; }
    }

    public abstract class BaseDataLayer : IDataLayer
    {
        private readonly bool ownsStore;

        internal BaseDataLayer(XPDictionary dictionary, IDataStore dataStore, bool ownsStore)
        {
            Dictionary = dictionary ?? new ReflectionDictionary();
            Store = DataCacheNode.Resolve(dataStore);
            this.ownsStore = ownsStore;
        }

        public XPDictionary Dictionary { get; }

        internal ConnectionProviderSql Store { get; }

        /// <summary>Disposes the store only when the layer made it (XpoDefault.GetDataLayer).</summary>
        public void Dispose()
        {
            if (ownsStore)
                Store.Dispose();
        }
    }

    /// <summary>Layer of one client (the data editor).</summary>
    public class SimpleDataLayer : BaseDataLayer
    {
        public SimpleDataLayer(IDataStore provider)
            : this(null, provider)
        {
        }

        public SimpleDataLayer(XPDictionary dictionary, IDataStore provider)
            : base(dictionary, provider, false)
        {
        }

        internal SimpleDataLayer(XPDictionary dictionary, IDataStore provider, bool ownsStore)
            : base(dictionary, provider, ownsStore)
        {
        }
    }

    /// <summary>Layer shared by the server's units of work on many threads.</summary>
    public class ThreadSafeDataLayer : BaseDataLayer
    {
        public ThreadSafeDataLayer(XPDictionary dictionary, IDataStore provider)
            : base(dictionary, provider, false)
        {
        }
    }

    public static class XpoDefault
    {
        /// <summary>The default session; this replacement never makes one, so it only holds what is set.</summary>
        public static Session Session { get; set; }

        /// <summary>A layer over a new store that the layer owns and closes on Dispose.</summary>
        public static IDataLayer GetDataLayer(string connectionString, AutoCreateOption autoCreateOption)
        {
            return new SimpleDataLayer(new ReflectionDictionary(), CreateProvider(connectionString, autoCreateOption), true);
        }

        /// <summary>A new store over an open connection; disposing objectsToDispose closes it.</summary>
        public static IDataStore GetConnectionProvider(string connectionString, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDispose)
        {
            SQLiteConnectionProvider provider = CreateProvider(connectionString, autoCreateOption);
            objectsToDispose = new IDisposable[] { provider };
            return provider;
        }

        private static SQLiteConnectionProvider CreateProvider(string connectionString, AutoCreateOption autoCreateOption)
        {
            return new SQLiteConnectionProvider(new SQLiteConnection(connectionString), autoCreateOption);
        }
    }
}
