/*
 * Compile-time constants for product and assembly metadata. Version and FileVersion hold the same
 * string. VersionCode and DatabaseVersion are separate integers, not computed from that string, so
 * each one changes only when it is edited directly.
 */
namespace RalleLor.GuardTracker
{
    public static class ProductInfo
    {
        public const string Version = "4.1.46.0";
        public const int VersionCode = 1048;
        public const string CompanyName = "Northwind Devices";
        public const string SupportEmail = "support@vendor.example";
        public const string CopyrightYears = "2008-2026";

        public const string AssemblyConfiguration = "";
        public const string AssemblyCopyright = "(c) 2008-2026 Northwind Devices";
        public const string AssemblyCompany = "Northwind Devices";
        public const string AssemblyProduct = "GuardTracker";

        public const string FileVersion = "4.1.46.0";
        public const int DatabaseVersion = 2;
    }
}
