using System.ComponentModel;

namespace RalleLor.GuardTracker.Common.DataEditor.TypeConverters
{
	/// <summary>
	/// конвертер, который запрещает расширяение элементов в 
	/// гриде
	/// </summary>
	public class NonExpandableTypeConverter : TypeConverter
	{
		/// <summary>
		/// Uses the base TypeConverter, which reports no properties, so the grid never expands the
		/// item.
		/// </summary>
		public NonExpandableTypeConverter() : base()
		{
		}
	}
}
