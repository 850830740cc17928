/*
 * A set of packages with a whole-number interval and a float timeLimit, stored in Root's array.
 */
namespace Data
{
    public class Packageset
    {
        public int num;
        public string name;
        public string display;
        public int interval;
        public float timeLimit;
        public Package[] packages;
        public string key;
    }
}
