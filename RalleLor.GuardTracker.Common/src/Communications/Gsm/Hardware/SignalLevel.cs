/*
 * Wraps a raw signal byte with value equality. The value 99 is the NotDetectable sentinel, which
 * MeaningfulValue reports as 0 while every other value passes through unchanged. Explicit casts
 * convert to and from byte without validation.
 */
using System;

namespace RalleLor.GuardTracker.Common.Communications.Gsm.Hardware
{
	[Serializable]
	public struct SignalLevel
	{
		private const byte NotDetectableValue = 99;

		public static readonly SignalLevel NotDetectable = new SignalLevel(NotDetectableValue);

		private readonly byte _value;


		// Constructor

		public SignalLevel(byte value)
		{
			_value = value;
		}


		// Properties

		public byte MeaningfulValue => this == NotDetectable ? (byte)0 : _value;


		// Operators

		public static bool operator ==(SignalLevel level1, SignalLevel level2)
		{
			// Equality compares only the raw byte, so any SignalLevel built from 99 equals
			// NotDetectable.
			return level1._value == level2._value;
		}

		public static bool operator !=(SignalLevel level1, SignalLevel level2)
		{
			return !(level1._value == level2._value);
		}

		public static explicit operator byte(SignalLevel level)
		{
			return level._value;
		}

		public static explicit operator SignalLevel(byte value)
		{
			return new SignalLevel(value);
		}


		// Methods

		public override bool Equals(object obj)
		{
			// Boxed comparison matches the == operator, keeping Equals, GetHashCode and the
			// operators consistent.
			return obj is SignalLevel && _value == ((SignalLevel)obj)._value;
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return _value.ToString();
		}
	}
}
