/*
 * Orders objects by a list of property paths, tried in turn, where the first path giving a
 * non-zero result decides. Each path is dot-separated and read by reflection, one property per
 * segment. Only string and int values can be compared; other value types throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    /// <summary>
    /// Компаратор объектов приложения, заданный свойством объекта.
    /// </summary>
    internal class ElementComparer : IComparer<object>
    {
          /// <summary>
          /// Order gives priority: later paths break ties left by earlier ones.
          /// </summary>
          private readonly string[] propNames;

        public ElementComparer(string[] propNames)
        {
            this.propNames = propNames;
        }

		/// <summary>
		/// For "Building.Name" it reads Building from obj, then Name from that result. A missing
		/// property or a null intermediate value ends in a NullReferenceException.
		/// </summary>
		private static object GetPathValue(object obj, string path)
        {
            var props = path.Split(new[] { '.' });
            foreach(string prop in props)
				obj = obj.GetType().GetProperty(prop).GetValue(obj);
            return obj;
        }

        /// <summary>
        /// The type of x decides the comparison and y is cast to match, so mismatched types throw
        /// InvalidCastException. A null x matches neither test and throws NotSupportedException.
        /// Example: ints 3 and 7 give a negative result.
        /// </summary>
        private static int CompareValues(object x, object y)
        {
	        if (x is string)
		        return ((string) x).CompareTo((string) y);

			if (x is int)
				return ((int)x).CompareTo((int)y);
			
			throw new NotSupportedException();
		}

		#region Implementation of IComparer<object>

		/// <summary>
		/// With paths {"Name", "Number"}, two elements named "A" are ordered by Number; if both are
		/// equal too, 0 is returned.
		/// </summary>
		int IComparer<object>.Compare(object x, object y)
        {
	        foreach (string propName in propNames)
	        {
		        var xv = GetPathValue(x, propName);
		        var yv = GetPathValue(y, propName);
		        var result = CompareValues(xv, yv);
		        if (result != 0)
			        return result;
	        }
			return 0;
        }
        #endregion
    }
}
