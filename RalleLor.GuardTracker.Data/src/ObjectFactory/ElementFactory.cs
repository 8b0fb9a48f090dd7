/*
 * A generic factory maps one XPO persistent class, TBase, to the interface TOut, working against
 * the single Session given at construction. Lookups turn an ObjectId into the integer Oid key.
 * List methods wrap an XPCollection<TBase> in an XPElementList<TBase, TOut>. The methods that
 * derive a list from an existing one cast it back to XPElementList<TBase, TOut>, so only lists
 * from a factory with the same type arguments can be passed in. The InTransaction variants also
 * consider objects changed in the session but not yet committed.
 */
using System;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Data.ObjectModel;

namespace RalleLor.GuardTracker.Data.ObjectFactory
{
    internal class ElementFactory<TBase, TOut> : IElementFactorySimple, IElementFactory<TOut>
        where TBase : XPElement
        where TOut : IElement
    {
        private readonly Session session;

        public ElementFactory(Session session)
        {
            this.session = session;
        }

        #region IElementFactorySimple Members

        IElement IElementFactorySimple.CreateElement()
        {
            // TBase must have a public constructor that takes a Session; Activator selects it by
            // the argument's type.
            return (IElement)Activator.CreateInstance(typeof(TBase), session);
        }

        #endregion

        #region IElementFactory<TOut> Members

        public TOut FindElementInTransaction(ObjectId objectId)
        {
            // For DontCare the method returns default(TOut), null for an interface type, without
            // querying.
            if (objectId == ObjectId.DontCare) return default(TOut);

            // InTransaction evaluation includes uncommitted changes held in the session, unlike
            // GetElement below.
            TOut res = (TOut)session.FindObject(PersistentCriteriaEvaluationBehavior.InTransaction, typeof(TBase), CriteriaOperator.Parse("[Oid] == ?", (int)objectId));
            return res;
        }


        public TOut GetElement(ObjectId objectId)
        {
            if (objectId == ObjectId.DontCare) return default(TOut);

            TOut res = (TOut)session.GetObjectByKey(typeof(TBase), (int)objectId);
            return res;
        }


        public TOut[] GetElements()
        {
            XPCollection<TBase> collection = new XPCollection<TBase>(session);
            // Loads the whole table of TBase. The Cast requires each TBase to implement TOut.
            return collection.Cast<TOut>().ToArray();
        }


        public IElementList<TOut> GetElementList()
        {
            XPCollection<TBase> collection = new XPCollection<TBase>(session);
            return new XPElementList<TBase, TOut>(collection);
        }


        public IElementList<TOut> GetElementList(IElementList<TOut> baseList)
        {
            XPCollection<TBase> collection = ((XPElementList<TBase, TOut>)baseList).XPCollection;

            // The new collection is built in this factory's session from the source collection's
            // objects and its Filter.
            XPCollection<TBase> newCollection = new XPCollection<TBase>(session, collection, collection.Filter);
            return new XPElementList<TBase, TOut>(newCollection);
        }


        public IElementList<TOut> GetElementListSortedAsc(IElementList<TOut> baseList, string[] propertyNames)
        {
            XPCollection<TBase> collection = ((XPElementList<TBase, TOut>)baseList).XPCollection;

            XPCollection<TBase> newCollection = new XPCollection<TBase>(session, collection, collection.Filter);
            foreach (string propertyName in propertyNames)
                newCollection.Sorting.Add(new SortProperty(string.Format("[{0}]", propertyName), DevExpress.Xpo.DB.SortingDirection.Ascending));

            return new XPElementList<TBase, TOut>(newCollection);
        }


        public IElementList<TOut> GetElementListInTransaction()
        {
            // A null criteria means no filter: every TBase, including uncommitted ones in the
            // session, is listed.
            XPCollection<TBase> collection = new XPCollection<TBase>(PersistentCriteriaEvaluationBehavior.InTransaction, session, (CriteriaOperator)null);
            return new XPElementList<TBase, TOut>(collection);
        }


        public IElementList<TOut> GetElementListInTransactionSortedAsc(string[] propertyNames)
        {
            XPCollection<TBase> collection = new XPCollection<TBase>(PersistentCriteriaEvaluationBehavior.InTransaction, session, (CriteriaOperator)null);
            foreach (string propertyName in propertyNames)
                collection.Sorting.Add(new SortProperty(string.Format("[{0}]", propertyName), DevExpress.Xpo.DB.SortingDirection.Ascending));

            return new XPElementList<TBase, TOut>(collection);
        }


        public TOut CreateElement()
        {
            return (TOut)Activator.CreateInstance(typeof(TBase), session);
        }

        #endregion
    }
}
