/*
 * Enum converter that shows localized captions instead of member names. LocalizedEnumNamesCache
 * holds parallel name and caption arrays for one enum type. The captions come from keys built as
 * "GTStringId.Caption_" + enum type name + "_" + member name, taken from the resource source named
 * by ResourceFinderAttribute, or from DummyResFinder with "LocalizationRes" when the attribute is
 * absent. LocalizedEnumTypeConverter keeps one cache per enum type in a static dictionary, filled
 * on first use. It maps names to captions in ConvertTo and captions back to names in ConvertFrom,
 * treating [Flags] values as comma-separated lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.DataEditor.TypeConverters
{
	internal class LocalizedEnumNamesCache
	{
		/// <summary>
		/// These arrays are parallel: index i in each refers to the same enum member, and both
		/// lookup methods rely on that.
		/// </summary>
		private readonly string[] names;
		private readonly string[] displayNames;

		public LocalizedEnumNamesCache(Type enumType, Type resourceFinder, string resourceFileName)
		{
			// Enum.GetNames and Enum.GetValues list members in the same ascending value order, so
			// values.GetValue(i) matches names[i].
			names = Enum.GetNames(enumType);
			Array values = Enum.GetValues(enumType);

			displayNames = new string[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				// For example, member Red of an enum named Color uses the key
				// "GTStringId.Caption_Color_Red". Captions are trimmed so that trimmed display
				// names match them.
				string resourceName = GetResourceName(values.GetValue(i), names[i]);
				displayNames[i] = LocalizationHelper.GetResourceString (resourceFinder, resourceFileName, resourceName).Trim();
			}
		}

		public string NameToDisplayName(string name)
		{
			Debug.Assert(name != null);

			// An unknown name yields an empty string instead of throwing.
			int i = Array.IndexOf<string>(names, name);
			return i >= 0 ? displayNames[i] : string.Empty;
		}

		public string DisplayNameToName(string displayName)
		{
			
			Debug.Assert(displayName != null);

			// The input is trimmed to match the trimmed captions. If two members share a caption,
			// the first in value order wins.
			int i = Array.IndexOf<string>(displayNames, displayName.Trim());
			return i >= 0 ? names[i] : string.Empty;
		}

		private static string GetResourceName(object enumValue, string enumName)
		{
			return string.Concat (new[]{ "GTStringId.Caption_", enumValue.GetType().Name, "_", enumName});
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public class ResourceFinderAttribute : Attribute
	{
		private readonly Type resourceFinder;

		public Type ResourceFinder
		{
			get { return resourceFinder; }
		}

		private readonly string resourceFileName;

		public string ResourceFileName
		{
			get { return resourceFileName; }
		}

		public ResourceFinderAttribute(Type resourceFinder, string resourceFileName)
		{
			this.resourceFinder = resourceFinder;
			this.resourceFileName = resourceFileName;
		}
	}

	public sealed class LocalizedEnumTypeConverter : EnumConverter
	{
		/// <summary>
		/// Shared by every converter instance and never cleared, so each type's captions stay as
		/// resolved on first use.
		/// </summary>
		private static readonly Dictionary<Type, LocalizedEnumNamesCache> enumNamesCacheDict = 
			new Dictionary<Type, LocalizedEnumNamesCache>();

		public LocalizedEnumTypeConverter(Type type) : base(type)
		{
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
			object value, Type destinationType)
		{
			// Localization applies only when a context is supplied. Without one, the base
			// converter returns plain member names, and a value that is already a string is passed
			// back unchanged.
			if (context != null && destinationType == typeof(string))
			{
				if (value is string)
					return value;

				// The base converter yields the member name, or for a Flags value a list such as
				// "A, B". That list becomes "CapA,CapB" after the per-part lookup and join.
				string name = (string) base.ConvertTo(context, culture, value, destinationType);
				if (string.IsNullOrEmpty(name))
					return name;
                string res = NameToDisplayName(EnumType, name);
                return res;;
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Captions are mapped back to member names before the base parse. If the lookup returns
		/// empty, the original string goes to the base instead, so raw member names still parse.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				string displayName = (string) value;
				if (!string.IsNullOrEmpty(displayName))
				{
					string name = DisplayNameToName(EnumType, displayName);
					if (!string.IsNullOrEmpty(name))
						value = name;
				}
			}

			return base.ConvertFrom(context, culture, value);
		}

		private string NameToDisplayName(Type enumType, string name)
		{
			Initialize(enumType);

			// For Flags enums, each comma-separated part is translated on its own. A part with no
			// match becomes an empty string in the joined result.
			if (IsFlagsDefined(enumType))
			{
				string[] displayNames = GetDisplayNames(enumType, name.Split(new[]{ ',' }));
				return string.Join(",", displayNames);
			}

			return GetDisplayName(enumType, name);
		}

		private string DisplayNameToName(Type enumType, string displayName)
		{
			Initialize(enumType);

			if (IsFlagsDefined(enumType))
			{
				// The parts are not trimmed here, but the cache's DisplayNameToName trims them, so
				// "CapA, CapB" also maps back.
				string[] names = GetNames(enumType, displayName.Split(new[]{ ',' }));
				return string.Join(",", names);
			}

			return GetName(enumType, displayName);
		}

		/// <summary>
		/// Builds the cache for a type only on the first call; later calls reuse the stored entry.
		/// Both conversion paths call this before any lookup.
		/// </summary>
		private static void Initialize(Type enumType)
		{
			if (!enumNamesCacheDict.ContainsKey(enumType))
			{
				Type resourceFinder;
				string resourceFileName;
				GetResourceInfo (enumType, out resourceFinder, out resourceFileName);

				enumNamesCacheDict.Add(enumType, new LocalizedEnumNamesCache(enumType,
					resourceFinder, resourceFileName ));
			}
		}

		/// <summary>
		/// если на перечислении прописан атрибут <see cref="ResourceFinderAttribute"/> - то берм информацию
		/// оттуда, если нет атрибута - берм по умолчанию
		/// </summary>
		private static void GetResourceInfo (Type enumType, out Type resourceFinder, out string resourceFileName)
		{
			// если тип имешвет атрибут ResourceFinder - берм информацию от туда
			ResourceFinderAttribute rfAttr = (ResourceFinderAttribute) 
				TypeDescriptor.GetAttributes(enumType)[typeof(ResourceFinderAttribute)];

			// шоб не получать предупреждение - записываем так вместо   if (rfAttr != null)
			if (rfAttr is ResourceFinderAttribute) 
			{
				resourceFinder = rfAttr.ResourceFinder;
				resourceFileName = rfAttr.ResourceFileName;
			}
			else
			{
				// Default resource source, used when the enum carries no ResourceFinderAttribute.
				resourceFinder = typeof(DummyResFinder);
				resourceFileName = "LocalizationRes";
			}

		}

		/// <summary>
		/// Only a FlagsAttribute declared directly on the type counts, because inherit is false.
		/// </summary>
		private bool IsFlagsDefined(Type type)
		{
			return type.IsDefined(typeof(FlagsAttribute), false);
		}

		private static string[] GetDisplayNames(Type enumType, string[] names)
		{
			List<string> displayNames = new List<string>();

			foreach (string name in names)
			{
				string displayName = GetDisplayName(enumType, name.Trim());
				displayNames.Add(displayName);
			}

			return displayNames.ToArray();
		}

		private static string GetDisplayName(Type enumType, string name)
		{
			Debug.Assert(name != null);
			LocalizedEnumNamesCache enumConverter;
			// Returns an empty string when no cache exists for the type, which cannot happen after
			// Initialize has run.
			return enumNamesCacheDict.TryGetValue(enumType, out enumConverter) ?
				enumConverter.NameToDisplayName(name) : string.Empty;
		}

		private static string[] GetNames(Type enumType, string[] displayNames)
		{
			List<string> names = new List<string>();
			foreach (string displayName in displayNames)
			{
				string name = GetName(enumType, displayName);
				names.Add(name);
			}

			return names.ToArray();
		}

		private static string GetName(Type enumType, string displayName)
		{
			Debug.Assert(displayName != null);
			LocalizedEnumNamesCache enumConverter;
			return enumNamesCacheDict.TryGetValue(enumType, out enumConverter) ?
				enumConverter.DisplayNameToName(displayName) : string.Empty;
		}
	}

}
