/*
 * Holds fixed text labels that pair a unit model with a firmware version, as compile-time string
 * constants in one internal struct.
 */
namespace RalleLor.GuardTracker.Import.v3
{
    /// <summary>
    /// The struct has no instance fields, so it only groups the constants under one name.
    /// </summary>
    internal struct UnitFirmware
    {
        public const string CCU6225_G_0205      = "CCU6225-G v.G.02.05";
        /// <summary>
        /// This one label names two versions separated by a slash.
        /// </summary>
        public const string CCU6225_G_0206      = "CCU6225-G v.G.02.06/v.G.04.06";
        public const string CCU6225_G_0408      = "CCU6225-G v.G.04.08";
        public const string CCU6225_G_0612      = "CCU6225-G v.G.06.12";
        public const string CCU6225_S_0103      = "CCU6225-S v.S.01.03/v.S.03.03";
        public const string CCU6225_S_0505      = "CCU6225-S v.S.05.05";
        public const string CCU6225_H_0506      = "CCU6225-H v.H.05.06";
        public const string CCU6225_LT_0502     = "CCU6225-LT v.LT.05.02";
        public const string CCU6225_MZ_0506     = "CCU6225-MZ v.MZ.05.06";
        public const string CCU825_S_0100       = "CCU825-S v.S.01.00";
        public const string CCU825_B_0100       = "CCU825-B v.B.01.00";
        public const string CCU825_SZ_0100      = "CCU825-SZ v.SZ.01.00";
        /// <summary>
        /// The model part carries a +E011 suffix, while the version part matches the plain CCU825-S
        /// label.
        /// </summary>
        public const string CCU825_S_E011_0100  = "CCU825-S+E011 v.S.01.00";
        public const string CCU825_SZ_E011_0100 = "CCU825-SZ+E011 v.SZ.01.00";
    }
}
