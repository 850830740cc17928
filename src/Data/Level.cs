/*
 * Plain public fields for one level, saved and loaded by DataBuilder; tests read num as field 1,
 * blockType as field 7.
 */
namespace Data
{
    public class Level
    {
        public int num;
        public byte[][] level;
        public int blockcount;
        public int movecount;
        public byte[][] solution;
        public int isHard;
        public int[] blockType;
        public int goalCol;
        public int isReverse;
        public string key;
    }
}
