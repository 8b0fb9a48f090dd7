using System;

namespace RalleLor.GuardTracker.Common.DataEditor.Attributes
{
    /// <summary>
    /// Предназначен для явного указание порядка сортировок свойств объекта
    /// При сортировке свойств сначала выполняется сортировка, прописанная в Rank
    /// потом, при равенстве Rank сравнение производится по названию свойства
    /// бэз него все свойства имеют Rank = 0, и сравнение производится так как прописано выше
    /// </summary>
    public class SortOrderAttribute : Attribute
    {
        readonly int rank;

        public SortOrderAttribute(int rank)
        {
            this.rank = rank;
        }

        public int Rank
        {
            get { return rank; }
        }
    }
}
