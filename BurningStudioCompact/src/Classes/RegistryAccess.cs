/*
 * Holds the values that MainWindow passes to InitRegistrationManager, together with a mutex name,
 * a process name and the base name that the help lookup uses for its localized .chm file.
 */
namespace BurningStudioCompact.Classes
{
    public static class RegistryAccess
    {
        public static string Secret = "REGISTRATION_SECRET";
        public static string KeyVersion = "A";
        public static string KeyID = "BS14";
        public static string Val1 = "REGISTRATION_VALUE_1";
        public static string Val2 = "REGISTRATION_VALUE_2";
        public static string Val3 = "REGISTRATION_VALUE_3";

        public static string MutexName = "{E1F4699F-12D3-4024-A236-C5759AD5AEE6}";
        public static string ProcessName = "BurningStudioCompact";
        public static string HelpFileName = "BurningStudio";
    }
}
