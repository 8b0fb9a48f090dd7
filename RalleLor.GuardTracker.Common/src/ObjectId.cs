using System;
using System.Runtime.InteropServices;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common
{
	/// <summary>
	/// Wszystkie rzeczy w bazie mają swój unikalny identyfikator,
	/// przy czym nie jest to int i stąd potrzebny jest ten typ do jego przechowywania.
	/// Jest to struktura celowo (ze względu na problemy z obiektami przekazywanymi z/do bazy,
	/// jak i ze względu na pamięć przez nie zajmowaną).
	/// Ma oczywiście zdefiniowane część operatorów i metod, by umożliwić przyzwoitą pracę z nimi,
	/// w tym m.in. rzutowanie do int i odwrotnie.
	/// Typ jest oczywiście hopelessly naiwny i nie dba o podawane wartości.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public struct ObjectId :
		IConvertToInt<ObjectId>, IComparable<ObjectId>
	{
		/// <summary>
		/// Wartość oznaczająca "nie przejmuj się".
		/// Występuje w polach wyszukiwawczych ale może oznaczać w niektórych polach
		/// również "brak wartości" albo "nieokreślony".
		/// </summary>
		public static readonly ObjectId DontCare = new ObjectId(int.MinValue);

		/// <summary>
		/// Operator porównania równości wpisów.
		/// </summary>
		/// <param name="id1"></param>
		/// <param name="id2"></param>
		/// <returns></returns>
		public static bool operator ==(ObjectId id1, ObjectId id2)
		{
			return id1.value == id2.value;
		}

		/// <summary>
		/// Operator porównania nierówności wpisów 
		/// </summary>
		/// <param name="id1"></param>
		/// <param name="id2"></param>
		/// <returns></returns>
		public static bool operator !=(ObjectId id1, ObjectId id2)
		{
			return id1.value != id2.value;
		}

		/// <summary>
		/// Operator zamieniający na int: służy do operowania na obiektach typu ObjectId jakby były już intami.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static explicit operator int(ObjectId id)
		{
			// Goes through the interface so the int conversion has a single source.
			return ((IConvertToInt<ObjectId>)id).ToInt();
		}

		/// <summary>
		/// Operator zamieniający int na wpis.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static explicit operator ObjectId(int value)
		{
			return new ObjectId(value);
		}

		/// <summary>
		/// Operator zamieniający long na ObjectId
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static explicit operator ObjectId(long value)
		{
			// Keeps only the low 32 bits, so out-of-range longs wrap silently: 4294967297L becomes
			// 1, and 2147483648L becomes int.MinValue, which equals DontCare.
			return new ObjectId((int)value); // pilnujemy by wartość brutalnie rzutowana była do 4 bajtów
		}

		/// <summary>
		/// Plain int; the default struct value is 0, not DontCare.
		/// </summary>
		int value;

		/// <summary>
		/// Zwykły konstruktor, inicjujący wartość pola value.
		/// </summary>
		/// <param name="value"></param>
		public ObjectId(int value)
		{
			this.value = value;
		}

		/// <summary>
		/// Standardowa metoda Equals z object-a: pozwala porównać z "dowolnie" wrzuconym innym obiektem 
		/// (który nie musi być typu ObjectId, i prawie na pewno taki nie będzie).
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// A boxed ObjectId holding the same value compares equal; a boxed int with that value
			// does not.
			return obj is ObjectId && this.value == ((ObjectId)obj).value;
		}

		/// <summary>
		/// Standardowe nadpisanie metody z object-a: zwraca hash code.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Matches Equals, so equal ids share a hash and work as dictionary keys.
			return value.GetHashCode();
		}

		/// <summary>
		/// Standardowe nadpisanie metody z object-a: zwraca wartość w postaci napisu.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return value.ToString();
		}

		int IConvertToInt<ObjectId>.ToInt()
		{
			return value;
		}

		ObjectId IConvertToInt<ObjectId>.FromInt(int value)
		{
			return new ObjectId(value);
		}

		/// <summary>
		/// Explicit interface implementation, so CompareTo is only reachable through
		/// IComparable&lt;ObjectId&gt;, as in generic sorting.
		/// </summary>
		int IComparable<ObjectId>.CompareTo(ObjectId other)
		{
			// Orders by the raw int, so DontCare (int.MinValue) always sorts before every other
			// id.
			int thisInt = (int)this;
			int otherInt = (int)other;
			return thisInt.CompareTo(otherInt);
		}
	}

}
