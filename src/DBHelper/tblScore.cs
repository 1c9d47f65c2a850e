/*
 * Maps one tblScore row: an auto-numbered Id plus seven text columns, so levels, counts and coins
 * are all stored as strings.
 */
using SQLite;

namespace DBHelper
{
    public class tblScore
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Level { get; set; }
        public string Sound { get; set; }
        public string Music { get; set; }
        public string Launch { get; set; }
        public string Review { get; set; }
        public string Language { get; set; }
        public string TotalCoin { get; set; }

        public tblScore()
        {

        }

        /// <summary>
        /// Seeds a row at the given level with every other column set to "0".
        /// </summary>
        public tblScore(string _level)
        {
            Level = _level;
            Launch = "0";
            Music = "0";
            Sound = "0";
            Review = "0";
            Language = "0";
            TotalCoin = "0";
        }
    }
}
