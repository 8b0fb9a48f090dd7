// Replacement of XPO's metadata (DevExpress.Xpo.Metadata: XPDictionary, ReflectionDictionary,
// XPClassInfo, XPMemberInfo, ValueConverter; DevExpress.Xpo.Metadata.Helpers), written for this
// tree. The mapping is read from reflection: a persistent class is a non-[NonPersistent] class
// derived from XPBaseObject; its table is named after the class and holds an OID key and one
// column per public read-write property of a storable type (a reference is stored as the
// referenced OID). A persistent subclass keeps its own columns in its own table under the same OID.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.Metadata.Helpers;

namespace DevExpress.Xpo.Metadata
{
    /// <summary>Converts a property value to the value stored in its column and back.</summary>
    public abstract class ValueConverter
    {
        public abstract Type StorageType { get; }

        public abstract object ConvertToStorageType(object value);

        public abstract object ConvertFromStorageType(object value);
    }

    /// <summary>
    /// Entry to the class metadata. The metadata comes from reflection alone, so every dictionary
    /// serves the same class infos.
    /// </summary>
    public abstract class XPDictionary
    {
        public XPClassInfo[] CollectClassInfos(bool addNonPersistent, params Assembly[] assemblies)
        {
            return assemblies
                .SelectMany(XPClassInfo.GetLoadableTypes)
                .Where(t => XPClassInfo.IsObjectClass(t))
                .Select(XPClassInfo.Get)
                .Where(ci => addNonPersistent || ci.IsPersistent)
                .ToArray();
        }

        /// <summary>Reads the persistent classes of the assemblies (and checks their mapping).</summary>
        public XPClassInfo[] GetDataStoreSchema(params Assembly[] assemblies)
        {
            XPClassInfo[] classes = CollectClassInfos(false, assemblies);
            foreach (XPClassInfo ci in classes)
                foreach (XPMemberInfo m in ci.Members.Concat(ci.Collections))
                    if (m.IsAssociation)
                        m.GetPartner();
            return classes;
        }
    }

    public class ReflectionDictionary : XPDictionary
    {
    }

    public sealed class XPClassInfo
    {
        private static readonly Dictionary<Type, XPClassInfo> cache = new Dictionary<Type, XPClassInfo>();

        private volatile List<XPClassInfo> descendants;
        private readonly Dictionary<string, XPMemberInfo> membersByName = new Dictionary<string, XPMemberInfo>();

        private XPClassInfo(Type type)
        {
            ClassType = type;
        }

        public Type ClassType { get; }

        public string TableName
        {
            get { return ClassType.Name; }
        }

        public bool IsPersistent { get; private set; }

        internal XPClassInfo PersistentBase { get; private set; }

        internal XPClassInfo Root { get; private set; }

        /// <summary>Persistent classes from the root down to this one: the tables a row spans.</summary>
        internal List<XPClassInfo> Chain { get; private set; }

        /// <summary>Value and reference members whose column is in this class's own table.</summary>
        internal List<XPMemberInfo> OwnMembers { get; private set; }

        /// <summary>Value and reference members of the whole chain, root first.</summary>
        internal List<XPMemberInfo> Members { get; private set; }

        /// <summary>Association collections (XPCollection getters), inherited ones included.</summary>
        internal List<XPMemberInfo> Collections { get; private set; }

        internal XPMemberInfo KeyMember { get; private set; }

        /// <summary>The root table carries OptimisticLockField unless [OptimisticLocking(false)].</summary>
        internal bool OptimisticLocking { get; private set; }

        /// <summary>A root with persistent subclasses stores a type mark (ObjectType) per row.</summary>
        internal bool HasObjectType
        {
            get { return Root.Descendants.Count > 0; }
        }

        /// <summary>Persistent subclasses at any depth, shallowest first.</summary>
        internal List<XPClassInfo> Descendants
        {
            get
            {
                if (descendants != null)
                    return descendants;
                lock (this)
                {
                    if (descendants != null)
                        return descendants;
                    descendants = GetLoadableTypes(ClassType.Assembly)
                        .Where(t => t.IsSubclassOf(ClassType) && IsObjectClass(t))
                        .Select(Get)
                        .Where(ci => ci.IsPersistent)
                        .OrderBy(ci => ci.Chain.Count)
                        .ToList();
                    return descendants;
                }
            }
        }

        public override string ToString()
        {
            return ClassType.FullName;
        }

        internal XPMemberInfo FindMember(string name)
        {
            membersByName.TryGetValue(name, out XPMemberInfo member);
            return member;
        }

        internal static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        internal static bool IsObjectClass(Type type)
        {
            return type.IsClass && !type.ContainsGenericParameters && typeof(XPBaseObject).IsAssignableFrom(type)
                && type != typeof(XPBaseObject) && type != typeof(XPObject);
        }

        internal static XPClassInfo Get(Type type)
        {
            lock (cache)
            {
                if (cache.TryGetValue(type, out XPClassInfo info))
                    return info;
                if (!IsObjectClass(type))
                    throw new ArgumentException("Not a persistent class: " + type.FullName);
                info = new XPClassInfo(type);
                info.Initialize();
                cache.Add(type, info);
                return info;
            }
        }

        private void Initialize()
        {
            IsPersistent = !ClassType.IsDefined(typeof(NonPersistentAttribute), false);

            // The nearest persistent ancestor; the non-persistent classes in between give their
            // properties to this class's table.
            var ownSources = new List<Type> { ClassType };
            Type baseType = ClassType.BaseType;
            while (IsObjectClass(baseType) && !Get(baseType).IsPersistent)
            {
                ownSources.Add(baseType);
                baseType = baseType.BaseType;
            }
            PersistentBase = IsObjectClass(baseType) ? Get(baseType) : null;
            Root = PersistentBase == null ? this : PersistentBase.Root;
            Chain = PersistentBase == null ? new List<XPClassInfo>() : new List<XPClassInfo>(PersistentBase.Chain);
            Chain.Add(this);

            KeyMember = new XPMemberInfo(this, typeof(XPObject).GetProperty("Oid"), "OID");
            membersByName.Add("Oid", KeyMember);

            Members = PersistentBase == null ? new List<XPMemberInfo>() : new List<XPMemberInfo>(PersistentBase.Members);
            Collections = PersistentBase == null ? new List<XPMemberInfo>() : new List<XPMemberInfo>(PersistentBase.Collections);
            foreach (XPMemberInfo m in Members.Concat(Collections))
                membersByName[m.Name] = m;

            OwnMembers = new List<XPMemberInfo>();
            ownSources.Reverse();
            foreach (Type source in ownSources)
            {
                foreach (PropertyInfo p in source.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (membersByName.ContainsKey(p.Name) || p.GetIndexParameters().Length != 0
                        || p.IsDefined(typeof(NonPersistentAttribute), true))
                        continue;
                    XPMemberInfo member = null;
                    if (p.GetSetMethod() != null && p.GetGetMethod() != null && XPMemberInfo.IsStorable(p))
                    {
                        member = new XPMemberInfo(this, p, p.Name);
                        OwnMembers.Add(member);
                        Members.Add(member);
                    }
                    else if (p.GetGetMethod() != null && p.IsDefined(typeof(AssociationAttribute), true)
                        && p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(XPCollection<>))
                    {
                        member = new XPMemberInfo(this, p, null);
                        Collections.Add(member);
                    }
                    if (member != null)
                        membersByName[p.Name] = member;
                }
            }

            var locking = (OptimisticLockingAttribute)Attribute.GetCustomAttribute(Root.ClassType, typeof(OptimisticLockingAttribute), true);
            OptimisticLocking = locking == null || locking.Enabled;
        }
    }

    public sealed class XPMemberInfo
    {
        private XPMemberInfo partner;
        private volatile bool partnerResolved;
        private LinkTableInfo link;

        internal XPMemberInfo(XPClassInfo owner, PropertyInfo property, string mappingField)
        {
            Owner = owner;
            Property = property;
            Name = property.Name;
            MappingField = mappingField;
            MemberType = property.PropertyType;
            IsKey = mappingField == "OID";
            IsAssociation = property.IsDefined(typeof(AssociationAttribute), true);
            IsAggregated = property.IsDefined(typeof(AggregatedAttribute), true);
            IsDelayed = property.IsDefined(typeof(DelayedAttribute), true);
            IsIndexed = property.IsDefined(typeof(IndexedAttribute), true);
            var size = (SizeAttribute)Attribute.GetCustomAttribute(property, typeof(SizeAttribute), true);
            Size = size == null ? 100 : size.Size;
            var converter = (ValueConverterAttribute)Attribute.GetCustomAttribute(property, typeof(ValueConverterAttribute), true);
            if (converter != null)
                Converter = (ValueConverter)Activator.CreateInstance(converter.ConverterType);
            if (mappingField == null)
            {
                IsCollection = true;
                ReferenceType = MemberType.GetGenericArguments()[0];
            }
            else if (!IsKey && converter == null && XPClassInfo.IsObjectClass(MemberType))
            {
                IsReference = true;
                ReferenceType = MemberType;
            }
        }

        public string Name { get; }

        /// <summary>The class whose table holds the column (or that declares the collection).</summary>
        internal XPClassInfo Owner { get; }

        internal PropertyInfo Property { get; }

        /// <summary>Column name; null for a collection.</summary>
        internal string MappingField { get; }

        internal Type MemberType { get; }

        internal bool IsKey { get; }

        internal bool IsReference { get; }

        internal bool IsCollection { get; }

        internal bool IsAssociation { get; }

        internal bool IsAggregated { get; }

        internal bool IsDelayed { get; }

        internal bool IsIndexed { get; }

        internal int Size { get; }

        internal ValueConverter Converter { get; }

        /// <summary>Referenced class (reference) or item class (collection).</summary>
        internal Type ReferenceType { get; }

        internal XPClassInfo ReferenceClass
        {
            get { return XPClassInfo.Get(ReferenceType); }
        }

        /// <summary>Type of the column value: the converter's storage type, a key for a reference.</summary>
        internal Type StorageType
        {
            get
            {
                if (Converter != null)
                    return Converter.StorageType;
                if (IsReference || IsKey)
                    return typeof(int);
                return MemberType;
            }
        }

        internal bool IsManyToMany
        {
            get { return IsCollection && GetPartner() != null && GetPartner().IsCollection; }
        }

        internal LinkTableInfo Link
        {
            get
            {
                if (link == null && IsManyToMany)
                {
                    // One link table object for both ends: pending links are keyed by it.
                    lock (typeof(LinkTableInfo))
                    {
                        XPMemberInfo other = GetPartner();
                        if (other.link == null)
                            other.link = new LinkTableInfo(this, other);
                        link = other.link;
                    }
                }
                return link;
            }
        }

        /// <summary>
        /// The other end of an unnamed association: the only associated member of the other class
        /// whose type relates to this member's class.
        /// </summary>
        internal XPMemberInfo GetPartner()
        {
            if (partnerResolved)
                return partner;
            lock (this)
            {
                if (partnerResolved)
                    return partner;
                if (IsAssociation)
                {
                    Type own = Owner.ClassType;
                    partner = ReferenceClass.Members.Concat(ReferenceClass.Collections)
                        .Where(m => m != this && m.IsAssociation && (m.IsReference || m.IsCollection))
                        .FirstOrDefault(m => m.ReferenceType.IsAssignableFrom(own) || own.IsAssignableFrom(m.ReferenceType));
                    if (partner == null)
                        throw new InvalidOperationException(string.Format("No other end of the association {0}.{1}", Owner.ClassType.Name, Name));
                }
                partnerResolved = true;
            }
            return partner;
        }

        internal static bool IsStorable(PropertyInfo property)
        {
            if (property.IsDefined(typeof(ValueConverterAttribute), true))
                return true;
            Type type = property.PropertyType;
            if (type == typeof(string) || type == typeof(byte[]) || XPClassInfo.IsObjectClass(type))
                return true;
            Type u = Nullable.GetUnderlyingType(type) ?? type;
            return u.IsEnum || u == typeof(bool) || u == typeof(byte) || u == typeof(short) || u == typeof(int)
                || u == typeof(long) || u == typeof(double) || u == typeof(DateTime);
        }

        public override string ToString()
        {
            return Owner.ClassType.Name + "." + Name;
        }
    }
}

namespace DevExpress.Xpo.Metadata.Helpers
{
    /// <summary>
    /// The link table of a many-to-many association: named after both ends, one row per link.
    /// The column named after a collection holds the keys of that collection's items.
    /// </summary>
    internal sealed class LinkTableInfo
    {
        internal LinkTableInfo(XPMemberInfo a, XPMemberInfo b)
        {
            if (string.CompareOrdinal(a.ToString(), b.ToString()) > 0)
            {
                XPMemberInfo t = a;
                a = b;
                b = t;
            }
            First = a;
            Second = b;
            TableName = a.Owner.TableName + a.Name + "_" + b.Owner.TableName + b.Name;
        }

        internal XPMemberInfo First { get; }

        internal XPMemberInfo Second { get; }

        internal string TableName { get; }

        /// <summary>Column holding the keys of the owners of <paramref name="member"/>.</summary>
        internal string OwnerColumn(XPMemberInfo member)
        {
            return member == First ? Second.Name : First.Name;
        }

        /// <summary>Column holding the keys of the items of <paramref name="member"/>.</summary>
        internal string ItemColumn(XPMemberInfo member)
        {
            return member.Name;
        }
    }
}
