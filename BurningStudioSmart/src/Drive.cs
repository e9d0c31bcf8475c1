/*
 * Holds one drive's name, URI and path; ToString renders the name followed by the path in
 * parentheses.
 */
namespace BurningStudioSmart
{
    public class Drive
    {
        public string Name { get; set; }
        public string URI { get; set; }
        public string Path { get; set; }

        public override string ToString()
        {
            return this.Name + " (" + this.Path + ")";
        }
    }
}
