/*
 * Sets cultures for the current thread or as process defaults, and looks up resource strings.
 * InitializeCurrentThreadCulture sets the calling thread's culture and UI culture and returns the
 * previous pair, so passing that result back to it restores the thread. SetDefaultCulture writes
 * the runtime's private default-culture fields by reflection, or the public defaults when those
 * fields are not found. GetResourceString keeps one ResourceManager per resource base name in a
 * concurrent dictionary shared by all threads.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Threading;
using RalleLor.GuardTracker.Common.Utils;
using System.Collections.Concurrent;
using System.Resources;

namespace RalleLor.GuardTracker.Common.Localization
{
    /// <summary>
    /// Immutable pair of a formatting culture and a UI culture; CreateThreadCultureInfo puts the
    /// same culture in both.
    /// </summary>
    public class ThreadCultureInfo
    {
        private readonly CultureInfo currentCulture;
        private readonly CultureInfo currentUICulture;

        public ThreadCultureInfo(CultureInfo currentCulture, CultureInfo currentUICulture)
        {
            this.currentCulture = currentCulture;
            this.currentUICulture = currentUICulture;
        }

        public CultureInfo CurrentCulture => currentCulture;

        public CultureInfo CurrentUICulture => currentUICulture;
    }

    public static class LocalizationHelper
    {
        public const string LocalizationFileName = "LocalizationRes";
        public const string PropertyNamesFileName = "PropertyNamesRes";

        /// <summary>
        /// Keyed by the full resource base name; each manager is created once with IgnoreCase set
        /// and then reused for later lookups.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ResourceManager> resourceManagerDict = new ConcurrentDictionary<string, ResourceManager>();

        public static string GetResourceString(Type resourceFinder, string resourceFileName, string resourceName)
        {
            // For example, a finder in this namespace with "LocalizationRes" gives
            // "RalleLor.GuardTracker.Common.Localization.LocalizationRes".
            var fullName = $"{resourceFinder.Namespace}.{resourceFileName}";
            // Only the first finder's assembly is used for a given base name, so a later finder
            // type with the same namespace gets the cached manager.
            var resourceManager = resourceManagerDict.GetOrAdd(fullName, key => new ResourceManager(key, resourceFinder.Assembly) { IgnoreCase = true });
            // GetString reads the current thread's UI culture and returns null when no resource
            // has that name.
            var result = resourceManager.GetString(resourceName);
            return result;
        }

        public static ThreadCultureInfo InitializeCurrentThreadCulture(string languageId)
        {
            var cultureInfo = CreateThreadCultureInfo(languageId);
            return InitializeCurrentThreadCulture(cultureInfo);
        }

        public static ThreadCultureInfo InitializeCurrentThreadCulture(ThreadCultureInfo threadCultureInfo)
        {
            // The old pair is captured before either setter runs; otherwise the caller could not
            // restore the thread afterwards.
            var tmp = new ThreadCultureInfo(Thread.CurrentThread.CurrentCulture, Thread.CurrentThread.CurrentUICulture);
            Thread.CurrentThread.CurrentCulture = threadCultureInfo.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = threadCultureInfo.CurrentUICulture;
            return tmp;
        }

        public static string GetEnumLocalizedName(Type type, object value)
        {
            // The converter registered for the type does the conversion, with
            // DummyTypeDescriptorContext.Instance passed as the context.
            return TypeDescriptor.GetConverter(type).ConvertToString(DummyTypeDescriptorContext.Instance, value);
        }

        public static void SetDefaultCulture(string languageId)
        {
            var cultureInfo = CreateThreadCultureInfo(languageId);
            SetDefaultCulture(cultureInfo);
        }

        private static void SetDefaultCulture(ThreadCultureInfo cultureInfo)
        {
            var cultureInfoType = typeof(CultureInfo);

            // The field name differs between runtime builds, so the "s_" name is tried first and
            // then the "m_" name; where neither exists (Mono), the public defaults are set instead.
            FieldInfo fieldInfo = GetFieldInfo("s_userDefaultCulture", cultureInfoType) ?? GetFieldInfo("m_userDefaultCulture", cultureInfoType);
            if (fieldInfo == null)
                CultureInfo.DefaultThreadCurrentCulture = cultureInfo.CurrentCulture;
            else
                fieldInfo.SetValue(cultureInfo.CurrentCulture, cultureInfo.CurrentCulture);

            fieldInfo = GetFieldInfo("s_userDefaultUICulture", cultureInfoType) ?? GetFieldInfo("m_userDefaultUICulture", cultureInfoType);
            if (fieldInfo == null)
                CultureInfo.DefaultThreadCurrentUICulture = cultureInfo.CurrentUICulture;
            else
                fieldInfo.SetValue(cultureInfo.CurrentUICulture, cultureInfo.CurrentUICulture);
        }

        private static FieldInfo GetFieldInfo(string name, Type type)
        {
            // Returns null when the runtime has no static non-public field with this name, which
            // triggers the fallback in SetDefaultCulture.
            return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.SetField);
        }

        private static ThreadCultureInfo CreateThreadCultureInfo(string languageId)
        {
            // A neutral name becomes a specific culture, for example "en" gives "en-US"; an
            // unknown name throws CultureNotFoundException.
            var cultureInfo = CultureInfo.CreateSpecificCulture(languageId);
            return new ThreadCultureInfo(cultureInfo, cultureInfo);
        }
    }
}
