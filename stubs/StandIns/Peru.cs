/*
 * Stand-in for the maker's help viewer library (Peru), which no registry serves: only the members
 * the program calls. It does not render help: it opens the found help file with the system's
 * viewer, and does nothing when no file was found.
 */
using System.Diagnostics;

namespace Peru
{
    public class Uri
    {
        // the caller leaves the five further parts null
        public Uri(string scheme, string path, string user, string password, string host, string query, string fragment)
        {
            Scheme = scheme;
            Path = path;
        }

        public string Scheme { get; private set; }
        public string Path { get; private set; }
    }

    public static class HelpManager
    {
        public static Help CreateHelp(Uri file)
        {
            return new Help(file);
        }
    }

    public class Help
    {
        protected Uri file;

        public Help(Uri file)
        {
            this.file = file;
        }

        public void ShowTopic(string topic)
        {
            if (file != null)
            {
                Process.Start(file.Path);
            }
        }
    }
}
