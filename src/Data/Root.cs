/*
 * Top of the saved tree, holding options, resume and every packageset.
 */
namespace Data
{
    public class Root
    {
        public Options options;
        public Resume resume;
        public Packageset[] packagesets;
    }
}
