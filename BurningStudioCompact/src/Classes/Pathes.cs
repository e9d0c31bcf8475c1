/*
 * Builds the program's folders from the executable's directory; the lang and help folders sit
 * directly beneath it.
 */
using System.IO;

namespace BurningStudioCompact.Classes
{
    public static class Pathes
    {
        public static string ApplicationPath
        {
            get
            {
                // Each property is computed on every read from Windows Forms' ExecutablePath, so
                // no value is cached.
                return Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            }
        }

        public static string LangPath
        {
            get
            {
                return Path.Combine(ApplicationPath, "lang");
            }
        }

        public static string HelpPath
        {
            get
            {
                return Path.Combine(ApplicationPath, "help");
            }
        }
    }
}
