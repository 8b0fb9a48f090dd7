/*
 * Two enum converters for property editors that swap raw DeviceModification and ExtBoard member
 * names for display labels when converting to string. Only the to-string direction is overridden;
 * other destination types, other value types and conversions from string go to EnumConverter. Any
 * enum value without a case in a switch throws InternalException instead of getting a label, so
 * new enum members need a case here.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.TypeConverters
{
	/// <summary>
	/// конвертер который показывает в выпадающем спике 
	/// DevModificationName а не значение enum как таковое
	/// </summary>
	internal class DeviceModificationTypeConverter : EnumConverter
	{
		public DeviceModificationTypeConverter (Type type) : base(type)
		{
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is DeviceModification)
			{
				DeviceModification devModif = (DeviceModification)value;

				// Labels replace the underscore with "+", so S_E011 becomes "S+E011" and S_232
				// becomes "S+232". S_PLUS is shown as "S+".
				switch (devModif)
				{
					case DeviceModification.S: 
						return "S";
					case DeviceModification.S_E011: 
						return "S+E011";
					case DeviceModification.SZ: 
						return "SZ";
					case DeviceModification.SZ_E011:
						return "SZ+E011";
					case DeviceModification.H: 
						return "H";
					case DeviceModification.G:
						return "G";
					case DeviceModification.LT: 
						return "LT";
					case DeviceModification.MZ:
						return "MZ";
					case DeviceModification.B:
						return "B";
					case DeviceModification.S_232:
						return "S+232";
					case DeviceModification.S_485:
						return "S+485";
					case DeviceModification.SM:
						return "SM";
					case DeviceModification.S_PLUS:
						return "S+";
					default: throw new InternalException();
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	/// <summary>
	/// конвертер который показывает в выпадающем спике 
	/// ExtBoardName а не значение enum как таковое
	/// </summary>
	internal class ExtBoardTypeConverter : EnumConverter
	{
		public ExtBoardTypeConverter (Type type) : base(type)
		{
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is ExtBoard)
			{
				ExtBoard extBoardType = (ExtBoard)value;

				// NotSet is the only label that is localized, through GTLocalizer. Board codes get
				// a dot inserted, so E011 becomes "E01.1".
				switch (extBoardType)
				{
					case ExtBoard.NotSet: 
						return GTLocalizer.GetString (GTStringId.Caption_NotSet);
					case ExtBoard.E011: 
						return "E01.1";
					case ExtBoard.E012: 
						return "E01.2";
					case ExtBoard.E031:
						return "E03.1";
					default: throw new InternalException();
				}
			}


			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
}
