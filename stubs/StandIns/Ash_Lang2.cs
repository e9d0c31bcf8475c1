/*
 * Stand-in for the maker's localization library (Ash_Lang2), which no registry serves: only the
 * members the program calls. No language files ship, so every text is the caller's default text.
 */
using System.IO;
using LangID2.Interop;

namespace Ash_Lang2
{
    public static class AshLangManager
    {
        public static LanguageID CurrentLanguage { get; set; }

        // registers the language files of a module; none ship, so there is nothing to read
        public static void Add(string folder, string filePrefix, string module)
        {
        }

        // the file prefix + language + suffix + extension in the folder, in the current language,
        // else in en-US, else null
        public static Peru.Uri FindLocalizedFile(Peru.Uri folder, string prefix, string suffix, string extension)
        {
            foreach (string language in new[] { CurrentLanguage.FullID, "en-US" })
            {
                string file = Path.Combine(folder.Path, prefix + language + suffix + extension);
                if (File.Exists(file))
                {
                    return new Peru.Uri(folder.Scheme, file, null, null, null, null, null);
                }
            }
            return null;
        }
    }
}

namespace Ash_Lang2.Interop
{
    public static class Lang
    {
        // the text of key in the current language: no language files ship, so the default text
        public static string _(string key, string defaultText)
        {
            return defaultText;
        }
    }
}
