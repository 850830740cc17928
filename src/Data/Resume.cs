/*
 * A single key string, loaded by DataBuilder alone or inside Root.
 */
namespace Data
{
    public class Resume
    {
        public string key;
    }
}
