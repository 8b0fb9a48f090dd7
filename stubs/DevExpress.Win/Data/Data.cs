// Stand-in for DevExpress.Data: master-detail list interfaces, summary kinds and the data controller through
// which a grid view reads the bound list's property descriptors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public interface IRelationList
    {
        int RelationCount { get; }
        IList GetDetailList(int index, int relationIndex);
        string GetRelationName(int index, int relationIndex);
        bool IsMasterRowEmpty(int index, int relationIndex);
    }

    public interface IRelationListEx : IRelationList
    {
        int GetRelationCount(int index);
        string GetRelationDisplayName(int index, int relationIndex);
    }

    public class DataColumnInfo
    {
        internal DataColumnInfo(PropertyDescriptor descriptor) { PropertyDescriptor = descriptor; }

        public PropertyDescriptor PropertyDescriptor { get; }
        internal string Name => PropertyDescriptor?.Name;
    }

    // The bound list's properties, by field name or position.
    public class DataColumnInfoCollection
    {
        readonly List<DataColumnInfo> list = new List<DataColumnInfo>();

        internal void Reset(PropertyDescriptorCollection properties)
        {
            list.Clear();
            if (properties == null)
                return;
            foreach (PropertyDescriptor p in properties)
                list.Add(new DataColumnInfo(p));
        }

        public DataColumnInfo this[int index] => list[index];

        public DataColumnInfo this[string name]
        {
            get {
                foreach (var c in list)
                    if (string.Equals(c.Name, name, StringComparison.Ordinal))
                        return c;
                return new DataColumnInfo(null);
            }
        }
    }

    public class BaseListSourceDataController
    {
        public DataColumnInfoCollection Columns { get; } = new DataColumnInfoCollection();
    }
}
