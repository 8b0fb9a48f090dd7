/*
 * Display-name attribute that resolves its text once, at construction, from the "PropertyNamesRes"
 * resources located through DummyResFinder. Dotted resource keys are first shortened to their last
 * two segments.
 */
using System;
using System.ComponentModel;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;

namespace RalleLor.GuardTracker.Common.DataEditor.Attributes
{
	public sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
	{
		private readonly string displayName;

		public LocalizedDisplayNameAttribute(string resourceName) : 
			this(typeof(DummyResFinder), "PropertyNamesRes", resourceName)
		{
		}

		private LocalizedDisplayNameAttribute(Type resourceFinder, string resourceFileName, string resourceName) 
			: base()
		{
			resourceName = NormalizeResourceName(resourceName);
			displayName = LocalizationHelper.GetResourceString(resourceFinder, resourceFileName, resourceName);
		}

		/// <summary>
		/// Keeps only the last two dot-separated parts when there are three or more. For example,
		/// "A.B.C.D" becomes "C.D", while "X.Y" and "Z" pass through unchanged. A null name throws
		/// on Split.
		/// </summary>
		private static string NormalizeResourceName(string resourceName)	
		{
			var splittedResName = resourceName.Split(new[]{ '.' });

			if (splittedResName.Length < 3)
				return resourceName;

			return splittedResName[splittedResName.Length - 2] + "." + splittedResName[splittedResName.Length - 1];
		}

		public override string DisplayName
		{
			get { return this.displayName; }
		}
	}
}
