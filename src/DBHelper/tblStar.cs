/*
 * Maps one tblStar row: an auto-numbered Id plus the level, star count and best score, all stored
 * as text.
 */
using SQLite;

namespace DBHelper
{
    public class tblStar
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Level { get; set; }
        public string Star { get; set; }
        public string Score { get; set; }

        public tblStar()
        {

        }

        public tblStar(string _level, string _star, string _score)
        {
            Level = _level;
            Star = _star;
            Score = _score;
        }
    }
}
