/*
 * Covers each obstacle and goal item of the levels with ids 10 to 29, one test or two per level,
 * through the shared game fixture. Start opens the level and checks its help overlay number and
 * that taps are accepted. Tap then presses a cell of the starting layout, or a special the test
 * has written there. Blast instead first recolours every plain cube so that only the chosen cells,
 * plus one spare pair, can match. Each assertion reads cell values, Goal readings or the game's
 * matrices after game.Settle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using Toy_Blast;
using Xunit;
using static Tests.PlayHelpers;

namespace Tests
{
    /// <summary>
    /// The obstacles and goal items, each on the level of ids 10 to 29 that brings it in: a blast
    /// next to or onto the piece does what its class says and counts toward its goal.
    /// </summary>
    [Collection("Game")]
    public class ObstacleTests
    {
        readonly GameFixture game;

        public ObstacleTests(GameFixture fixture)
        {
            game = fixture;
        }

        /// <summary>
        /// Starts the level of the id, which shows the overlay that introduces its piece.
        /// </summary>
        void Start(int id, int help)
        {
            // The level id is turned into a 1-based position in valid_levels, as StartLevel takes
            // it.
            game.StartLevel(Array.IndexOf(GamePlay.Instance.valid_levels, id) + 1);
            // The help number differs per level, and canDetectTouch must be true or the following
            // taps would not register.
            Assert.Equal(help, GamePlay.Instance.helpTextNumber);
            Assert.True(GamePlay.Instance.canDetectTouch);
        }

        void Tap((int r, int c) cell)
        {
            // No recolouring happens here, so the tapped cell must already be matchable in the
            // layout or hold a special the test has written.
            game.TapCell(cell.r, cell.c);
            game.Settle();
        }

        /// <summary>
        /// Puts cubes of the colour on the plain cells given, makes every other plain cube match
        /// nothing near them (only a spare pair of colour 6 far from them, so that no shuffle
        /// follows), then taps the first cell and lets the move settle.
        /// </summary>
        void Blast(int colour, params (int r, int c)[] cells)
        {
            // (i + 2j) % 4 + 1 changes by 2 along a row and by 1 down a column, so no two adjacent
            // cubes match. Row 0 reads 1, 3, 1, 3 and row 1 reads 2, 4, 2, 4.
            int rows = GamePlay.rows;
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < GamePlay.cols; j++)
                    if (IsCube(i, j))
                        M[i, j] = "Move_Block" + ((i + 2 * j) % 4 + 1);
            // Cells that are not cubes keep their value, so a group can include a non-cube cell
            // without changing it.
            foreach (var (r, c) in cells)
                if (IsCube(r, c))
                    M[r, c] = "Move_Block" + colour;
            // A neighbour outside the group that happens to share its colour is set to 5, so the
            // match stops at the given cells. Blast(5, …) changes nothing here, since the pattern
            // never makes 5.
            foreach (var (r, c) in cells)
                foreach (var (i, j) in new[] { (r - 1, c), (r + 1, c), (r, c - 1), (r, c + 1) })
                    if (i >= 0 && j >= 0 && i < rows && j < GamePlay.cols && !cells.Contains((i, j)) && M[i, j] == "Move_Block" + colour)
                        M[i, j] = "Move_Block5";
            // Picks the column farthest from the group whose two bottom cells are cubes.
            // OrderByDescending is stable, so ties go to the lower column: for a group in columns
            // 3 and 4 on eight columns, columns 0 and 7 both score 3 and column 0 wins. First
            // throws if no column qualifies.
            int spare = Enumerable.Range(0, GamePlay.cols).Where(j => IsCube(rows - 1, j) && IsCube(rows - 2, j))
                .OrderByDescending(j => cells.Min(c => Math.Abs(c.c - j))).First();
            // The spare colour-6 pair leaves a match on the board, so the move is not followed by
            // a shuffle.
            M[rows - 1, spare] = M[rows - 2, spare] = "Move_Block6";
            Tap(cells[0]);
        }

        [Fact]
        public void AnAcornNextToABlastIsCollected()
        {
            Start(10, 13);
            Assert.Equal("Move_Beach", M[3, 4]);
            // (4,4) is tapped as the level lays it out, beside the acorn at (3,4).
            Tap((4, 4));
            Assert.Equal(3, Goal("Move_Beach"));
        }

        [Fact]
        public void ABlastOnABubbleClearsItAndABubbleOnAnEmptyCellHoldsTheCubeThatFallsIn()
        {
            Start(11, 16);
            Assert.True(GamePlay.Instance._Bubble_matrix[2, 3]);
            Assert.Equal("Blank", M[5, 3]);
            // The tap at (2,2) reaches the bubble at (2,3). The cube that later falls into the
            // empty (5,3) keeps a bubble there.
            Tap((2, 2));
            Assert.False(GamePlay.Instance._Bubble_matrix[2, 3]);
            Assert.Equal(3, Goal("Bubble"));
            Assert.True(GamePlay.Instance._Bubble_matrix[5, 3] && IsCube(5, 3));
        }

        [Fact]
        public void BricksNextToABlastLoseALayerAndTheLastIsCollected()
        {
            Start(12, 19);
            Tap((3, 2));
            Assert.Equal(new[] { "Fixed_Brick", "Fixed_Brick_Layer_One" }, new[] { M[4, 1], M[4, 2] });
            Assert.Equal(4, Goal("Fixed_Brick"));
            // The second match is expected to leave both bricks at (6,5) and (6,6) on their third
            // layer.
            Blast(5, (5, 6), (5, 7));
            Assert.Equal(new[] { "Fixed_Brick_Layer_Three", "Fixed_Brick_Layer_Three" }, new[] { M[6, 5], M[6, 6] });
        }

        [Fact]
        public void CagesBreakOnAMatchOfTheirColourOrARocketAndFreeWhatTheyHold()
        {
            Start(13, 22);
            Tap((1, 0));
            Assert.Equal(new[] { "Move_Block4", "Move_Block4", "Fixed_Cage1_Block1" }, new[] { M[2, 0], M[1, 1], M[4, 4] });
            Assert.Equal(6, Goal("Cage"));
            // A horizontal rocket at (6,0) crosses row 6, where the cages at columns 1, 3, 5 and 7
            // should free their specials.
            M[6, 0] = "Move_Horizontal_Blast";
            Tap((6, 0));
            Assert.Equal(new[] { "Move_Horizontal_Blast", "Move_Vertical_Blast", "Move_Bomb_Blast", "Move_Color_Blast_3" }, new[] { M[6, 1], M[6, 3], M[6, 5], M[6, 7] });
            Assert.Equal(2, Goal("Cage"));
        }

        [Fact]
        public void WebNextToABlastIsClearedAndGrowsAfterAMoveThatClearsNone()
        {
            Start(14, 26);
            Blast(5, (2, 3), (2, 4));
            Assert.Equal(2, Goal("Fixed_Ice"));
            // This match at the bottom left clears no web, so the web count rises from two to
            // three.
            Blast(5, (7, 0), (7, 1));
            Assert.Equal(3, Cells("Fixed_Ice").Count);
            Assert.Equal(3, Goal("Fixed_Ice"));
        }

        [Fact]
        public void TheSpiderSpinsWebNextToItAndARocketDoesNotClearIt()
        {
            Start(15, 38);
            Blast(5, (0, 0), (0, 1));
            var (r, c) = Cells("Fixed_Ice").Single();
            // The one web cell lies at distance 1 from the spider at (7,3): the row and column
            // differences add to 1.
            Assert.Equal(1, Math.Abs(r - 7) + Math.Abs(c - 3));
            M[7, 0] = "Move_Horizontal_Blast";
            Tap((7, 0));
            // The row-7 rocket passes the spider's cell, and the spider's value must remain.
            Assert.Equal("Fixed_Igloo", M[7, 3]);
        }

        [Fact]
        public void ColouredBricksAndJarsAreCollectedByAMatchOfTheirColourOnly()
        {
            Start(16, 27);
            Blast(1, (2, 3), (3, 3));
            Assert.Equal("Fixed_Brick_Block2", M[2, 2]);
            Assert.Equal(3, Goal("Colored_Brick"));
            Assert.Equal(3, Goal("Jar"));
        }

        [Fact]
        public void ACellUnderAFixedPieceStaysEmptyAndABoardLeftWithoutAMatchIsShuffled()
        {
            Start(16, 27);
            // Recolours by hand instead of calling Blast, so no spare pair exists and the
            // (4,2)-(5,2) match is the board's only one.
            for (int i = 0; i < GamePlay.rows; i++)
                for (int j = 0; j < GamePlay.cols; j++)
                    if (IsCube(i, j))
                        M[i, j] = "Move_Block" + ((i + 2 * j) % 4 + 1);
            M[4, 2] = M[5, 2] = "Move_Block5";
            Tap((4, 2));
            Assert.Equal(new[] { "Blank", "Blank" }, new[] { M[4, 2], M[5, 2] });
            // The two cells under the fixed piece stay "Blank", yet a match is available again
            // afterwards, which the test takes as the shuffle.
            Assert.True(GamePlay.Instance.is_Match_Available());
        }

        [Fact]
        public void BombCubesCountDownEachMoveAreClearedInAMatchAndLoseTheLevelAtZero()
        {
            Start(17, 28);
            Blast(5, (0, 0), (0, 1));
            // After one move every bomb cube's counter reads 14.
            Assert.All(new[] { (1, 4), (4, 1), (4, 4), (4, 7) }, c => Assert.Equal(14, GamePlay.Instance._bombMovesMatrix[c.Item1, c.Item2]));
            Blast(1, (0, 4), (1, 4));
            Assert.DoesNotContain("Bmb", M[1, 4]);
            // A bomb cube inside a match loses its "Bmb" value and its counter becomes −1.
            Assert.Equal(-1, GamePlay.Instance._bombMovesMatrix[1, 4]);
            // With the counter forced to 1, the next move brings it to zero and the summary shows
            // a loss.
            GamePlay.Instance._bombMovesMatrix[4, 1] = 1;
            Blast(5, (0, 0), (0, 1));
            Assert.True(game.StepUntil(() => ScreenManager.updateableGameScreen == GameSummary.Instance));
            Assert.False(GameSummary.isLevelComplete);
        }

        [Fact]
        public void AMoveThatMeetsTheGoalsWinsThoughABombCubeReachesZeroWithIt()
        {
            Start(17, 28);
            foreach (Target target in GamePlay.Instance._list_of_target)
                target.Target_count = target.Level_display_count = target.Index == "Move_Block1" ? 2 : 0;
            GamePlay.moves = 1;
            // The bomb reaches zero on the same move, and the summary still reports a completed
            // level.
            GamePlay.Instance._bombMovesMatrix[4, 1] = 1;
            Blast(1, (0, 0), (0, 1));
            Assert.True(game.StepUntil(() => ScreenManager.updateableGameScreen == GameSummary.Instance));
            Assert.True(GameSummary.isLevelComplete);
        }

        [Fact]
        public void ARocketCollectsAPigBankAndOpensAThiefPigIntoOne()
        {
            Start(18, 29);
            Tap((2, 0));
            Assert.Equal(2, Goal("Move_Pig_Bank"));
            Assert.Equal("Move_Pig_Bank", M[2, 5]);
        }

        [Fact]
        public void AMagicHatOfTheMatchColourTurnsIntoASpecial()
        {
            Start(19, 31);
            // A three-cube group of colour 1 in row 2. The hat below it at (3,5) is asserted to
            // remain Move_Hat2.
            Blast(1, (2, 3), (2, 4), (2, 5));
            Assert.Contains(M[3, 3], new[] { "Move_Horizontal_Blast", "Move_Vertical_Blast", "Move_Bomb_Blast" });
            Assert.Equal("Move_Hat2", M[3, 5]);
            Assert.Equal(5, Goal("Hat"));
        }

        [Fact]
        public void CrystalCubesChangeColourAfterEachMoveAndCountForTheirColour()
        {
            Start(20, 32);
            var crystals = new[] { (3, 2), (3, 5), (5, 3), (5, 5) };
            var before = crystals.Select(c => M[c.Item1, c.Item2]).ToList();
            Blast(5, (0, 0), (0, 1));
            // Each crystal must still be a crystal but with a value other than the one it had
            // before the move.
            Assert.All(crystals.Zip(before), p => Assert.True(M[p.First.Item1, p.First.Item2].StartsWith("Move_Block_Crystal") && M[p.First.Item1, p.First.Item2] != p.Second));
            string crystal = M[3, 2];
            int goal = Goal(crystal);
            // The last character is read as the crystal's colour digit: '3' − '0' gives 3, for
            // example.
            Blast(crystal[crystal.Length - 1] - '0', (2, 2), (3, 2));
            Assert.Equal(goal - 1, Goal(crystal));
        }

        [Fact]
        public void TwoMatchesCrackAnEasterEggAndAGumAndCollectThem()
        {
            Start(21, 33);
            Blast(5, (2, 3), (3, 3));
            Assert.Equal(new[] { "Move_Chocolate_Egg", "Fixed_Gum" }, new[] { M[3, 2], M[3, 4] });
            Blast(5, (2, 3), (3, 3));
            Assert.Equal(new[] { 1, 1 }, new[] { Goal("Chicken"), Goal("Fixed_Gum") });
        }

        [Fact]
        public void TappedGlassCasesJoinIntoACrackedOneAndCrackedOnesIntoAButterfly()
        {
            Start(22, 35);
            Tap((1, 3));
            Assert.Equal("Move_Cat_Open", M[1, 3]);
            Assert.DoesNotContain("Move_Cat", M[0, 3]);
            // Tapping the glass case costs a move, as the move count shows.
            Assert.Equal(19, GamePlay.moves);
            // Writing an open case at (2,3) gives the second tap at (1,3) two open cases to join.
            M[2, 3] = "Move_Cat_Open";
            Tap((1, 3));
            Assert.Equal(1, Goal("Move_Cat"));
        }

        [Fact]
        public void AnUfoIsCollectedAfterTwoMatchesAndAPumpkinAfterThree()
        {
            Start(23, 42);
            Blast(5, (2, 3), (3, 3));
            Assert.Equal(new[] { "Move_Pumpkin_Two", "Move_Ufo_Two" }, new[] { M[3, 2], M[3, 4] });
            Blast(5, (2, 3), (3, 3));
            Assert.Equal(1, Goal("Move_Ufo_Two"));
            // The pumpkin has moved from its two state to Move_Pumpkin_Three after two matches,
            // while the UFO is already collected.
            Assert.Equal("Move_Pumpkin_Three", M[3, 2]);
            Blast(5, (2, 3), (3, 3));
            Assert.Equal(1, Goal("Pearl"));
        }

        [Fact]
        public void MetalGoesOnlyToARocketAndABlownSoapSendsFourBubbles()
        {
            Start(24, 45);
            Tap((4, 3));
            Assert.Equal(2, Goal("Fixed_Metal"));
            Blast(5, (6, 2), (5, 2));
            // The match beside the metal at (7,2) leaves it in place.
            Assert.Equal("Fixed_Metal", M[7, 2]);
            M[2, 0] = "Move_Horizontal_Blast";
            Tap((2, 0));
            // Waits until every shot item has landed before the bubbles are counted.
            Assert.True(game.StepUntil(() => GamePlay.Instance.items_to_shoot.Count == 0));
            Assert.Equal(4, GamePlay.Instance._Bubble_matrix.Cast<bool>().Count(b => b));
        }

        [Fact]
        public void ARocketCollectsACrabAndFreesACagedOneThatSwapsWithACubeAtTheEndOfTheMove()
        {
            Start(25, 49);
            Tap((3, 0));
            Assert.Equal(new[] { 1, 0 }, new[] { Goal("Move_Crab"), Goal("Cage") });
            // The freed crab ends the move at a cell other than (3,6).
            Assert.NotEqual((3, 6), Cells("Move_Crab").Single());
        }

        [Fact]
        public void FlyLocksAndShellJarsAreOpenedThenCollectedByMatchesOfTheirColour()
        {
            Start(26, 53);
            Blast(1, (2, 3), (3, 3));
            // The first colour-1 match opens the fly lock and the shell jar into their Move_
            // forms, and a second one collects them.
            Assert.Equal(new[] { "Move_Fly1", "Move_Shell1" }, new[] { M[3, 2], M[3, 4] });
            Blast(1, (2, 3), (3, 3));
            Assert.Equal(new[] { 1, 1 }, new[] { Goal("ButterFly"), Goal("Shell") });
        }

        [Fact]
        public void ToysAndGingerAreCollectedOnReachingTheGround()
        {
            Start(27, 10);
            Blast(5, (6, 1), (7, 1));
            Assert.Equal(1, Goal("Move_Toy_One"));
            Blast(5, (6, 4), (7, 4));
            Assert.Equal(0, Goal("Move_Ginger"));
            // A vertical rocket in column 6 brings the last toy to the ground.
            M[6, 6] = "Move_Vertical_Blast";
            Tap((6, 6));
            Assert.Equal(0, Goal("Move_Toy_One"));
        }

        [Fact]
        public void ATeddyThatLandsOnItsBoxIsCollected()
        {
            Start(28, 54);
            Blast(5, (3, 2), (4, 2));
            Assert.Equal(1, Goal("Box_Teddy"));
            // The teddy and its box each remain as a single cell after the match.
            Assert.Single(Cells("Move_Teddy"));
            Assert.Single(Cells("Move_Teddy_Box"));
        }

        [Fact]
        public void ADuckNextToABlastIsCollectedAndADivingOneIsNot()
        {
            Start(29, 59);
            Blast(5, (2, 3), (3, 3));
            Assert.Equal(2, Goal("Move_Duck"));
            // The diving duck at (3,4) stays on the board while the goal counts the other duck.
            Assert.Equal("Move_Duck_No", M[3, 4]);
        }
    }
}
