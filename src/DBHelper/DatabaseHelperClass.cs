/*
 * Keeps the game's save data in a SQLite file. tblScore holds a few fixed rows addressed by Id,
 * and tblStar holds one star-and-score row per level. CreateDatabase must run first: it builds
 * both tables and seeds four tblScore rows only when the file is missing. Every other method opens
 * its own short-lived connection to the same path, reads a row, changes fields in memory and
 * writes the whole row back inside a transaction. By the writes shown, row 1 carries the main
 * level and settings, row 2 the main-page powers and coins, and row 3 the level-page powers.
 */
using SQLite;
using Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace DBHelper
{
    public class DatabaseHelperClass
    {
        private SQLiteConnection dbConn;

        static string database_name = "toon_blast.sqlite";
        /// <summary>
        /// Resolved per instance to the app's Personal folder. Every method opens a new connection
        /// on this path, so all instances share one file.
        /// </summary>
        string DB_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), database_name);

        public DatabaseHelperClass()
        {
        }

        public void CreateDatabase()
        {
            // The file's existence is the only first-run check, so if the file exists but a table
            // is missing, nothing is created or seeded.
            if (!File.Exists(DB_PATH))
            {
                using (var dbConn = new SQLiteConnection(DB_PATH))
                {
                    dbConn.CreateTable<tblStar>();
                    dbConn.CreateTable<tblScore>();
                    // The seed rows go through Insert, which opens its own connection to the same
                    // file. On a fresh table AutoIncrement gives them Ids 1 to 4, and the fixed-Id
                    // queries below depend on that.
                    var addData = new DatabaseHelperClass();
                    // Each seed row starts at Level "1" with every other column "0", as set by the
                    // tblScore constructor.
                    addData.Insert(new tblScore("1"));
                    addData.Insert(new tblScore("1"));
                    addData.Insert(new tblScore("1"));
                    addData.Insert(new tblScore("1"));
                }
            }
        }

        #region Read
        /// <summary>
        /// Returns the tblStar row for the level, or null when none has been inserted yet. If
        /// several rows share a level, FirstOrDefault takes the first one returned.
        /// </summary>
        public tblStar ReadLevelInfo(int levelNumber)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingLevelInfo = dbConn.Query<tblStar>("select * from tblStar where Level =" + levelNumber).FirstOrDefault();

                return existingLevelInfo; 
            }
        }

        public tblScore ReadLevelAndCoins()
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                // SQLite column names ignore case, so ID matches the Id column. The result is null
                // if the table was never seeded.
                var _lastLevelandCoins = dbConn.Query<tblScore>("select * from tblScore where ID =" + 1).FirstOrDefault();

                return _lastLevelandCoins;
            }
        }

        public ObservableCollection<tblScore> ReadModeInformation()
        {
            
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                // ToList runs the query before the using block closes the connection, so the
                // returned collection is a detached snapshot and changing it writes nothing back.
                return new ObservableCollection<tblScore>(dbConn.Table<tblScore>().ToList());
            }
        }

        /// <summary>
        /// Overwrites only Level on the row with this id and does nothing when no such row exists.
        /// The string is stored as given, with no check that it is higher than the current level.
        /// </summary>
        public void UpdateMainLevel(string levelNumber, int id)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + id).FirstOrDefault();
                if (existingRow != null)
                {
                    existingRow.Level = levelNumber;
                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Same as the two-argument overload, but also replaces TotalCoin in the same Update.
        /// </summary>
        public void UpdateMainLevel(string levelNumber, int id, string totalCoins)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + id).FirstOrDefault();
                if (existingRow != null)
                {
                    existingRow.Level = levelNumber;
                    existingRow.TotalCoin = totalCoins;
                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Copies the in-memory power counts into storage: five MainPage counts plus the coin total
        /// go into row 2, then three LevelPage counts go into row 3. Each row is written on its own
        /// connection and transaction, so a failure in the second write leaves the first already
        /// saved.
        /// </summary>
        public void UpdateAllPower()
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + 2).FirstOrDefault();
                if (existingRow != null)
                {
                    // Index order fixes the column mapping: count 0 goes to Language, 1 to Launch,
                    // 2 to Music, 3 to Review and 4 to Sound. UpdatePowerInfo uses the same
                    // mapping.
                    existingRow.Language = MainPage._power_count[0].ToString();
                    existingRow.Launch = MainPage._power_count[1].ToString();
                    existingRow.Music = MainPage._power_count[2].ToString();
                    existingRow.Review = MainPage._power_count[3].ToString();
                    existingRow.Sound = MainPage._power_count[4].ToString();
                    existingRow.TotalCoin = MainPage.TotalCoins.ToString();
                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }

            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + 3).FirstOrDefault();
                if (existingRow != null)
                {
                    // Only three counts are written to row 3, so its Review, Sound and TotalCoin
                    // keep their stored values.
                    existingRow.Language = LevelPage.Instance._power_count[0].ToString();
                    existingRow.Launch = LevelPage.Instance._power_count[1].ToString();
                    existingRow.Music = LevelPage.Instance._power_count[2].ToString();
                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Sets one column on the row chosen by id. power_number 0 to 4 follow the same column
        /// order as UpdateAllPower, and only row 2 also takes _totalCoins; 5 sets TotalCoin from
        /// updatedValue. Example: (3, 2, "4", "120") gives Review "4" and TotalCoin "120", while
        /// (3, 3, "4", "120") changes Review only. Any other power_number still writes the row back
        /// unchanged.
        /// </summary>
        public void UpdatePowerInfo(int power_number, int id, string updatedValue, string _totalCoins)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + id).FirstOrDefault();
                if (existingRow != null)
                {
                    switch (power_number)
                    {
                        case 0:
                            existingRow.Language = updatedValue;
                            if(id == 2)
                            {
                                existingRow.TotalCoin = _totalCoins;
                            }
                            break;
                        case 1:
                            existingRow.Launch = updatedValue;
                            if (id == 2)
                            {
                                existingRow.TotalCoin = _totalCoins;
                            }
                            break;
                        case 2:
                            existingRow.Music = updatedValue;
                            if (id == 2)
                            {
                                existingRow.TotalCoin = _totalCoins;
                            }
                            break;
                        case 3:
                            existingRow.Review = updatedValue;
                            if (id == 2)
                            {
                                existingRow.TotalCoin = _totalCoins;
                            }
                            break;
                        case 4:
                            existingRow.Sound = updatedValue;
                            if (id == 2)
                            {
                                existingRow.TotalCoin = _totalCoins;
                            }
                            break;
                        case 5:
                            existingRow.TotalCoin = updatedValue;
                            break;
                        default:
                            break;
                    }

                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Sets every column of row 3 to "1", TotalCoin included, and leaves Level as stored.
        /// </summary>
        public void EnableLevelPagePowers()
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + 3).FirstOrDefault();
                if (existingRow != null)
                {
                    existingRow.Language = "1";
                    existingRow.Launch = "1";
                    existingRow.Music = "1";
                    existingRow.Review = "1";
                    existingRow.Sound = "1";
                    existingRow.TotalCoin = "1";

                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Changes one setting on row 1: 0 is Sound, 1 Music, 3 Review and 4 Launch. Code 2 and any
        /// other value match no case, so the row is rewritten unchanged.
        /// </summary>
        public void UpdateInfo(int infoToUpdate, string updatedValue)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + 1).FirstOrDefault();
                if (existingRow != null)
                {
                    switch (infoToUpdate)
                    {
                        case 0:
                            existingRow.Sound = updatedValue;
                            break;
                        case 1:
                            existingRow.Music = updatedValue;
                            break;
                        case 3:
                            existingRow.Review = updatedValue;
                            break;
                        case 4:
                            existingRow.Launch = updatedValue;
                            break;
                        default:
                            break;
                    }

                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        /// <summary>
        /// Replaces all five power columns and TotalCoin on the row with this id, in the same
        /// Language-to-Sound order, overwriting whatever was stored.
        /// </summary>
        public void UpdatePowerInfoFromServer(int id, string GamePower1, string GamePower2, string GamePower3, string GamePower4, string GamePower5, string TotalCoins)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + id).FirstOrDefault();
                if (existingRow != null)
                {
                    existingRow.Language = GamePower1;
                    existingRow.Launch = GamePower2;
                    existingRow.Music = GamePower3;
                    existingRow.Review = GamePower4;
                    existingRow.Sound = GamePower5;
                    existingRow.TotalCoin = TotalCoins;
                }
                dbConn.RunInTransaction(() => {
                    dbConn.Update(existingRow);
                });
            }
        }

        /// <summary>
        /// Replaces Level, Sound, Music and Review on row 1 in one write. Launch and TotalCoin keep
        /// their stored values.
        /// </summary>
        public void UpdateInfoFromServer(string MaxMainLevel, string SoundValue, string MusicValue, string ReviewStatus)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblScore>("select * from tblScore where ID =" + 1).FirstOrDefault();
                if(existingRow != null)
                {
                    existingRow.Level = MaxMainLevel;
                    existingRow.Sound = SoundValue;
                    existingRow.Music = MusicValue;
                    existingRow.Review = ReviewStatus;

                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        public ObservableCollection<tblStar> ReadLevelInformation()
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                // Same snapshot behaviour as ReadModeInformation, here over every level row.
                return new ObservableCollection<tblStar>(dbConn.Table<tblStar>().ToList());
            }
        }

        /// <summary>
        /// Keeps a best-of record per level: Star and Score are each replaced only when the new
        /// number is larger. Example: with "2"/"1500" stored, a call with "3"/"1200" stores
        /// "3"/"1500". Both sides go through Convert.ToInt32, so a null stored value counts as 0
        /// and a non-numeric string throws. Nothing is written when the level has no row; rows must
        /// first be added through Insert or InsertMultipleRows.
        /// </summary>
        public void UpdateLevelInfo(string levelNumber, string Star, string Score)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                // Level is matched as a bound string parameter, so "5" and "05" are different
                // levels.
                var existingRow = dbConn.Query<tblStar>("select * from tblStar where Level = ?", levelNumber).FirstOrDefault();
                if(existingRow != null)
                {
                    existingRow.Level = levelNumber;
                    if(Convert.ToInt32(existingRow.Star) < Convert.ToInt32(Star))
                    {
                        existingRow.Star = Star;
                    }
                    if (Convert.ToInt32(existingRow.Score) < Convert.ToInt32(Score))
                    {
                        existingRow.Score = Score;
                    }
                    dbConn.RunInTransaction(() => {
                        dbConn.Update(existingRow);
                    });
                }
            }
        }

        #endregion

        #region Insert
        /// <summary>
        /// Adds one level row with its Id taken from AutoIncrement, so inserting the same level
        /// twice gives two rows.
        /// </summary>
        public void Insert(tblStar levelRow)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                dbConn.RunInTransaction(() => {
                    dbConn.Insert(levelRow);
                });
            }
        }

        public void InsertMultipleRows(List<tblStar> levelRows)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                // One transaction covers the whole list, so if any insert throws, RunInTransaction
                // rolls back the rows already added.
                dbConn.RunInTransaction(() => {
                    dbConn.InsertAll(levelRows);
                });
            }
        }

        /// <summary>
        /// CreateDatabase uses this for the seed rows; later inserts take Ids after the seeded
        /// ones.
        /// </summary>
        public void Insert(tblScore lastLevelCoins)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                dbConn.RunInTransaction(() => {
                    dbConn.Insert(lastLevelCoins);
                });
            }
        }
        #endregion

        /// <summary>
        /// Removes a tblStar row by its Id, not by level number. An unknown Id does nothing.
        /// </summary>
        public void DeleteLevelInfo(int Id)
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                var existingRow = dbConn.Query<tblStar>("select * from tblStar where Id =" + Id).FirstOrDefault();
                if (existingRow != null)
                {
                    dbConn.RunInTransaction(() => {
                        dbConn.Delete(existingRow);
                    });
                }

            }
        }

        /// <summary>
        /// Empties tblStar by dropping and recreating it, which erases every level's stars and
        /// scores. tblScore rows are untouched.
        /// </summary>
        public void DeleteAllLevelInfo()
        {
            using (var dbConn = new SQLiteConnection(DB_PATH))
            {
                dbConn.DropTable<tblStar>();
                dbConn.CreateTable<tblStar>();
                dbConn.Dispose();
                dbConn.Close();
            }
        }
    }
}
