/*
 * Checks each special and power by its effect on level 2's two goals. A test places a special on a
 * board where no neighbours match and counts the goal cubes in the cells the special should reach.
 * It then fires the special and expects each goal to fall by that count, stopping at 0. Powers are
 * stocked through _power_count and chosen by taps on the bar at y 705, whose buttons lie 77 pixels
 * apart from x 88.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using Toy_Blast;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Specials, their combinations and the powers, on level 2 (goals: 15 cubes of colour 3 and
    /// 15 of colour 4) with a board where nothing matches.
    /// </summary>
    [Collection("Game")]
    public class SpecialsTests
    {
        readonly GameFixture game;

        public SpecialsTests(GameFixture fixture)
        {
            game = fixture;
            game.StartLevel(2);
            // The colour at (i, j) is (i + 2j) % 4 + 1, which changes by 1 down a column and by 2
            // along a row, so no two neighbours share a colour.
            PlayHelpers.NoMatchBoard();
        }

        static int Goal(int colour) => GamePlay.Instance._list_of_target.First(t => t.Index == "Move_Block" + colour).Level_display_count;

        static int CountIn(IEnumerable<(int, int)> cells, int colour) => cells.Count(c => GamePlay._matrix[c.Item1, c.Item2] == "Move_Block" + colour);

        /// <summary>
        /// Fires the special placed on (row, col) and checks that exactly the goal cubes of the
        /// cells it should reach were collected.
        /// </summary>
        void FireAndCheck(int row, int col, IEnumerable<(int, int)> reached)
        {
            var cells = reached.ToList();
            // The counts are taken before the tap, since firing changes the cells, and Math.Max
            // lets a goal stop at 0: a goal of 15 with 4 reached cubes of colour 3 expects 11.
            int three = CountIn(cells, 3), four = CountIn(cells, 4);
            int goal_three = Goal(3), goal_four = Goal(4);
            game.TapCell(row, col);
            game.Settle();
            Assert.Equal(Math.Max(0, goal_three - three), Goal(3));
            Assert.Equal(Math.Max(0, goal_four - four), Goal(4));
        }

        static IEnumerable<(int, int)> Row(int row) => Enumerable.Range(0, GamePlay.cols).Select(j => (row, j));

        static IEnumerable<(int, int)> Column(int col) => Enumerable.Range(0, GamePlay.rows).Select(i => (i, col));

        [Fact]
        public void RocketsClearTheirRowOrColumn()
        {
            GamePlay._matrix[4, 3] = "Move_Horizontal_Blast";
            FireAndCheck(4, 3, Row(4));
            // Firing a rocket costs one of the 25 moves.
            Assert.Equal(24, GamePlay.moves);

            PlayHelpers.NoMatchBoard();
            GamePlay._matrix[2, 3] = "Move_Vertical_Blast";
            FireAndCheck(2, 3, Column(3));
        }

        [Fact]
        public void ABombClearsTheCellsAroundIt()
        {
            GamePlay._matrix[4, 4] = "Move_Bomb_Blast";
            // The bomb reaches the 5×5 square of rows and columns 2 to 6 around (4, 4).
            FireAndCheck(4, 4, from i in Enumerable.Range(2, 5) from j in Enumerable.Range(2, 5) select (i, j));
        }

        [Fact]
        public void ADiscoBallClearsEveryCubeOfItsColour()
        {
            GamePlay._matrix[0, 0] = "Move_Color_Blast_4";
            // Every colour-4 cube on the board is counted, since the colour-4 disco ball should
            // reach them all.
            int fours = GamePlay._matrix.Cast<string>().Count(v => v == "Move_Block4");
            int goal = Goal(4);
            game.TapCell(0, 0);
            game.Settle();
            Assert.Equal(Math.Max(0, goal - fours), Goal(4));
        }

        [Fact]
        public void TwoTouchingRocketsMakeACross()
        {
            GamePlay._matrix[4, 3] = "Move_Horizontal_Blast";
            GamePlay._matrix[4, 4] = "Move_Vertical_Blast";
            // The cross runs through the tapped cell (4, 3), covering its row and column, and (4,
            // 4) is left out because it holds the other rocket, not a cube.
            FireAndCheck(4, 3, Row(4).Union(Column(3)).Where(c => c != (4, 4)));
        }

        [Fact]
        public void TheHammerRemovesOneCubeAndSpendsOneHammer()
        {
            // The hammer count is _power_count[0], and the check on the Language column of row id
            // 2 shows the spent count was saved; the hammer uses no move, so 25 remain.
            MainPage._power_count[0] = 1;
            game.Tap(88, 705);
            FireAndCheck(4, 3, new[] { (4, 3) });
            Assert.Equal(0, MainPage._power_count[0]);
            Assert.Equal("0", new DBHelper.DatabaseHelperClass().ReadModeInformation()[1].Language);
            Assert.Equal(25, GamePlay.moves);

            PlayHelpers.NoMatchBoard();
            // With no hammer left, choosing it and tapping must leave the board as it was.
            string[] before = GamePlay._matrix.Cast<string>().ToArray();
            game.Tap(88, 705);
            game.TapCell(0, 0);
            game.Step(60);
            Assert.Equal(before, GamePlay._matrix.Cast<string>());
        }
    
        [Fact]
        public void TheCleanersTheCrystalAndTheChangerWorkOnTheTappedCell()
        {
            for (int i = 1; i < 5; i++)
                MainPage._power_count[i] = 1;
            // The powers at x 165, 242 and 319 clear the tapped cell's row, its column and every
            // cube of its colour; (4, 3) is colour 3 on this board, since (4 + 6) % 4 + 1 = 3.
            game.Tap(88 + 77, 705);
            FireAndCheck(4, 3, Row(4));
            PlayHelpers.NoMatchBoard();
            game.Tap(88 + 2 * 77, 705);
            FireAndCheck(4, 3, Column(3));
            PlayHelpers.NoMatchBoard();
            game.Tap(88 + 3 * 77, 705);
            FireAndCheck(4, 3, from i in Enumerable.Range(0, 8) from j in Enumerable.Range(0, 8) where GamePlay._matrix[i, j] == "Move_Block3" select (i, j));

            PlayHelpers.NoMatchBoard();
            game.Tap(88 + 4 * 77, 705);
            game.TapCell(4, 3);
            // The changer shows one button per entry in block_indexes, each 61 wide and 67 apart,
            // centred on 480 pixels. For 4 buttons the last centre is (480 - 262) / 2 + 3·67 + 30
            // = 340.
            int count = GamePlay.Instance.block_indexes.Count;
            int last = GamePlay.Instance.block_indexes[count - 1];
            game.Tap((480 - (count * 67 - 6)) / 2 + (count - 1) * 67 + 30, 705);
            Assert.Equal("Move_Block" + last, GamePlay._matrix[4, 3]);
            Assert.All(MainPage._power_count, n => Assert.Equal(0, n));
            // None of the powers cost a move, so 25 remain.
            Assert.Equal(25, GamePlay.moves);
        }
    }
}
