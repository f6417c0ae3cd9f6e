/*
 * Holds a score, level and name, clamping the numbers to what the fixed-width strings can show.
 */
namespace PENTOMINON
{
    public struct ScoreInfo
    {
        int score;
        public int Score
        {
            get { return score; }
            // Clamps into 0..999999999, e.g. -5 becomes 0 and 1000000000 becomes 999999999, so
            // ScoreString yields nine digits.
            set
            {
                if(value >= 999999999)
                    score = 999999999;
                else if (value < 0)
                    score = 0;
                else
                    score = value;
            }
        }

        int level;
        public int Level
        {
            get { return level; }
            // Clamps into 0..99 to fit the two-digit LevelString, e.g. 120 becomes 99.
            set 
            {
                if(value >= 99)
                    level = 99;
                else if (value < 0)
                    level = 0;
                else
                    level = value;
            }
        }

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ScoreString()
        {
            return score.ToString("000000000");
        }

        public string LevelString()
        {
            return level.ToString("00");
        }

    }
}
