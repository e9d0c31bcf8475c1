/*
 * Holds the product's identity values as static fields. MainWindow reads ApplicationName for the
 * window title. When the window is first activated, it passes ProductNumber, VersionShort and
 * ApplicationName to the AshInetManager. Most fields are plain public statics rather than
 * constants, so any code can reassign them at runtime.
 */
namespace BurningStudioCompact14
{
    public static class Codeman
    {
        /// <summary>
        /// Release stages ordered from least to most mature; VersionState picks one of them for
        /// this build.
        /// </summary>
        public enum VersionStates { Unstable, Alpha, Beta, RC1, RC2, RC3, Stable };

        public static VersionStates VersionState = VersionStates.Alpha;

        public static string ProductNumber = "4010";
        public static string ObjectName = "BurningStudioCompact";
        public static string ModuleName = "BurningStudioCompact14";

        /// <summary>
        /// The short forms drop the build number that the long forms carry; VersionShort is the one
        /// sent to AshInetManager as the product version.
        /// </summary>
        public static string VersionShort = "14.0.9a";
        public static string VersionLong = "14.0.9.6 alpha (4010)";

        public static string UpdateVersionShort = "14.0.9a";

        public static string DisplayVersionShort = "14.0.9a";
        public static string DisplayVersionLong = "14.0.9.6 alpha (4010)";

        public static string WindowsRegistryKey = "Software\\Pelmerel\\Pelmerel BurningStudio Compact";
        public static string WindowsRegistryKeyNoSoftware = "Pelmerel\\Pelmerel BurningStudio Compact";

        public static string ApplicationName = "Pelmerel BurningStudio Compact";
        public static string ApplicationNameNoSpace = "PelmerelBurningStudioCompact";
        public static string ApplicationCompany = "Pelmerel";
        public static string ApplicationCopyright = "Copyright (C) 2008-2014 Pelmerel Technology GmbH Co. KG";

        public static class Features
        {
            public static string BS_COMPACT_DATA = "bs.compact.data";
        }
    }
}
