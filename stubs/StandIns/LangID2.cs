/*
 * Stand-in for the maker's language id library (LangID2), which no registry serves: only the
 * members the program calls. An id is a culture name such as "de-DE".
 */
using System.Globalization;

namespace LangID2.Interop
{
    public class LanguageID
    {
        public LanguageID(string id)
        {
            FullID = id;
        }

        // the language of the user interface this process runs with
        public static LanguageID SystemLanguageID
        {
            get { return new LanguageID(CultureInfo.CurrentUICulture.Name); }
        }

        public string FullID { get; private set; }
    }
}
