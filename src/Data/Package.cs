/*
 * A package's names, key and levels; loading into an existing one appends levels.
 */
namespace Data
{
    public class Package
    {
        public int num;
        public string name;
        public string display;
        public Level[] levels;
        public string key;
    }
}
