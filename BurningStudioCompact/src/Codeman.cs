/*
 * Holds the program's identity as public static fields: version text, stability stage, registry
 * paths, names and a feature key. Any caller can reassign them after the class initializes.
 */
namespace BurningStudioCompact
{
    public static class Codeman
    {
        public enum VersionStates
        {
            Unstable, Alpha, Beta, RC1, RC2, RC3, Stable
        }

        /// <summary>
        /// Starts at the first enum member. The version strings carry their own stage text and are
        /// not derived from this value.
        /// </summary>
        public static VersionStates VersionState = VersionStates.Unstable;

        public static string ProductNumber = "3210";

        public static string ObjectName = "BurningStudioCompact";
        public static string ModuleName = "BurningStudioCompact";

        public static string VersionShort = "1.0.0(unstable)";
        public static string VersionLong = "1.0.0.8 unstable (3210)";

        /// <summary>
        /// Initializers run in textual order, so this copies VersionShort's value once at type
        /// initialization. Reassigning VersionShort later leaves this and the display fields
        /// unchanged.
        /// </summary>
        public static string UpdateVersionShort = Codeman.VersionShort;

        public static string DisplayVersionShort = Codeman.VersionShort;
        public static string DisplayVersionLong = Codeman.VersionLong;

        public static string WindowsRegistryKey = @"Software\Pelmerel\Pelmerel BurningStudio Compact";
        /// <summary>
        /// Equals WindowsRegistryKey minus its leading Software segment. The two are written out
        /// separately, so changing one does not change the other.
        /// </summary>
        public static string WindowsRegistryKeyNoSoftware = @"Pelmerel\Pelmerel BurningStudio Compact";

        public static string ApplicationName = "Pelmerel BurningStudio Compact";
        public static string ApplicationNameNoSpace = "PelmerelBurningStudioCompact";
        public static string ApplicationCompany = "Pelmerel";
        public static string ApplicationCopyright = "Copyright (C) 2008-2011 pelmerel Technology GmbH Co. KG";

        public static class Features
        {
            public static string BS_COMPACT_DATA = "bs.compact.data";
        }
    }
}
