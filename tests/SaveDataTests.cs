/*
 * Checks the save database as the game code uses it, with HOME pointed at a new temporary
 * directory so the file lands in its own Documents folder. The constructor sets HOME and seeds the
 * database, and Dispose puts the old HOME back. xUnit builds a new instance for every test, and
 * each instance makes its own directory, so each test starts from a freshly seeded file.
 */
using System;
using System.IO;
using System.Linq;
using DBHelper;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The save file, through DatabaseHelperClass as the game calls it, in a fresh HOME.
    /// </summary>
    [Collection("Game")]
    public class SaveDataTests : IDisposable
    {
        readonly string home = Directory.CreateTempSubdirectory("save").FullName;
        readonly string old_home = Environment.GetEnvironmentVariable("HOME");
        readonly DatabaseHelperClass db;

        public SaveDataTests()
        {
            // HOME is set before the helper is built and CreateDatabase runs, so both use the
            // temporary directory.
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            db = new DatabaseHelperClass();
            db.CreateDatabase();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", old_home);
        }

        [Fact]
        public void NewSaveFileIsSeededWithFourRowsAtLevelOne()
        {
            Assert.True(File.Exists(Path.Combine(home, "Documents", "toon_blast.sqlite")));
            var rows = db.ReadModeInformation();
            Assert.Equal(new[] { 1, 2, 3, 4 }, rows.Select(r => r.Id));
            Assert.All(rows, r => Assert.Equal("1", r.Level));
            Assert.All(rows, r => Assert.Equal("0", r.TotalCoin));
            Assert.Empty(db.ReadLevelInformation());
            // A second CreateDatabase on the existing file still leaves four rows, so seeding does
            // not repeat.
            db.CreateDatabase();
            Assert.Equal(4, db.ReadModeInformation().Count);
        }

        [Fact]
        public void LevelStarsAndScoreAreStoredAndKeptAtTheirBest()
        {
            Assert.Null(db.ReadLevelInfo(3));
            db.Insert(new tblStar("3", "2", "1500"));
            Assert.Equal("2", db.ReadLevelInfo(3).Star);
            // Star and score are kept at their best separately: 3 stars with 1200 raises only the
            // star, then 1 star with 2500 raises only the score.
            db.UpdateLevelInfo("3", "3", "1200");
            tblStar row = db.ReadLevelInfo(3);
            Assert.Equal("3", row.Star);
            Assert.Equal("1500", row.Score);
            db.UpdateLevelInfo("3", "1", "2500");
            Assert.Equal("3", db.ReadLevelInfo(3).Star);
            Assert.Equal("2500", db.ReadLevelInfo(3).Score);
            Assert.Single(db.ReadLevelInformation());
        }

        [Fact]
        public void MainLevelCoinsSettingsAndPowersAreUpdated()
        {
            db.UpdateMainLevel("7", 1);
            db.UpdateMainLevel("7", 2, "350");
            // The first argument picks the setting: 0 writes Sound and 1 writes Music, both in the
            // row with id 1.
            db.UpdateInfo(0, "1");
            db.UpdateInfo(1, "1");
            db.UpdatePowerInfo(3, 2, "4", "120");
            db.UpdatePowerInfo(1, 3, "2", "999");
            // rows is indexed from 0 while the ids run from 1 to 4, so rows[1] is id 2 and rows[2]
            // is id 3.
            var rows = db.ReadModeInformation();
            Assert.Equal("7", db.ReadLevelAndCoins().Level);
            Assert.Equal("1", rows[0].Sound);
            Assert.Equal("1", rows[0].Music);
            Assert.Equal("4", rows[1].Review);
            Assert.Equal("120", rows[1].TotalCoin);
            Assert.Equal("2", rows[2].Launch);
            Assert.Equal("0", rows[2].TotalCoin);
        }
    }
}
