/*
 * Stand-in for the maker's product registration and analytics library (Ash_Inet), which no
 * registry serves: only the members the program calls. It sends nothing anywhere. The
 * registration check stays in force: StartAllChecks always refuses.
 */
using System;

namespace Ash_Inet
{
    public static class Ash_Inet2
    {
        // the registry hives, as Windows numbers them
        public const uint HKEY_CURRENT_USER = 0x80000001;
        public const uint HKEY_LOCAL_MACHINE = 0x80000002;
    }

    public static class AshInetManager
    {
        public static void Init() { }
        public static void SetBaseFolder(string folder) { }
        public static void SetProductID(string id) { }
        public static void SetProductVersion(string version) { }
        public static void SetProductName(string name) { }
        public static void SetProductLang(string language) { }
        public static void SetRegistryKey(uint hive, string key) { }
        public static void SetUserRegistryKey(uint hive, string key) { }
        public static void SetRegisterRegistryKey(uint hive, string key) { }
        public static void SetSystemRegistryKey(uint hive, string key) { }
        public static void InitRegistrationManager(string secret, string keyVersion, string keyID, string val1, string val2, string val3) { }
        public static void InitAnalyticsManager() { }
        public static void AnalyticsManagerStartFeature(string feature) { }

        // the registration check: this stand-in has no registration server, so it always refuses
        public static bool StartAllChecks(IntPtr window)
        {
            return false;
        }
    }
}
