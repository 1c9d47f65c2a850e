/*
 * Drives the fixed machines and multi-state pieces of the levels with ids 30 to 41 through the
 * shared game fixture. Each test starts its level by id. Pair then recolours the plain cubes so
 * that one chosen adjacent pair is the only match. Blast taps that pair and Settle steps frames
 * until the move and what it set off have run. The test then checks cell values, Goal readings and
 * the game's lists of pieces. PairNextTo and Around choose a pair beside a piece that the move
 * itself placed, since its position is not fixed in advance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Toy_Blast;
using Xunit;
using static Tests.PlayHelpers;

namespace Tests
{
    /// <summary>
    /// The fixed items and multi-state pieces on the levels that bring them in (ids 30 to 41):
    /// blasts next to them or onto them, and what they add to their goals.
    /// </summary>
    [Collection("Game")]
    public class FixedItemTests
    {
        /// <summary>
        /// Every class in the "Game" collection gets this same fixture, so the game state left by
        /// one test is still there for the next until Start loads a level again.
        /// </summary>
        readonly GameFixture game;

        public FixedItemTests(GameFixture fixture)
        {
            game = fixture;
        }

        /// <summary>
        /// IndexOf gives the id's 0-based place in valid_levels, and StartLevel takes it 1-based.
        /// For example, an id at index 0 starts level 1.
        /// </summary>
        void Start(int id) => game.StartLevel(Array.IndexOf(GamePlay.Instance.valid_levels, id) + 1);

        /// <summary>
        /// Every plain cube takes colour 5 or 6 in a checkerboard, so that only the two cells
        /// given here, which take the colour, match.
        /// </summary>
        static void Pair(int colour, (int, int) a, (int, int) b)
        {
            // (i + j) % 2 alternates along rows and columns, so cube neighbours always differ:
            // (7,2) gets 5 + 1 = 6 and (6,2) gets 5 + 0 = 5. The colours 1 to 4 used by the
            // callers never meet 5 or 6, so the pair joins none of its neighbours.
            for (int i = 0; i < GamePlay.rows; i++)
                for (int j = 0; j < GamePlay.cols; j++)
                    if (IsCube(i, j))
                        M[i, j] = "Move_Block" + (5 + (i + j) % 2);
            // Each call in this file passes two orthogonally adjacent cells, so they form the one
            // group of that colour. Neither cell is checked with IsCube.
            M[a.Item1, a.Item2] = M[b.Item1, b.Item2] = "Move_Block" + colour;
        }

        /// <summary>
        /// Taps such a pair.
        /// </summary>
        void Blast(int colour, (int, int) a, (int, int) b)
        {
            Pair(colour, a, b);
            // Tapping a cell of the pair, not a neighbour, is what makes the pair blast.
            game.TapCell(a.Item1, a.Item2);
            Settle();
        }

        /// <summary>
        /// Until the blast, what it set off and the items flying to the goals are over.
        /// </summary>
        void Settle()
        {
            game.Settle();
            // Forty frames of 1/30 s each give about 1.3 s of game time between the two settles.
            game.Step(40);
            game.Settle();
        }

        /// <summary>
        /// Only in-board neighbours survive the filter: a corner cell yields two, an edge cell
        /// three and any other cell four.
        /// </summary>
        static IEnumerable<(int, int)> Around((int, int) c) =>
            new[] { (c.Item1 + 1, c.Item2), (c.Item1 - 1, c.Item2), (c.Item1, c.Item2 + 1), (c.Item1, c.Item2 - 1) }
                .Where(p => p.Item1 >= 0 && p.Item1 < GamePlay.rows && p.Item2 >= 0 && p.Item2 < GamePlay.cols);

        /// <summary>
        /// A cube next to a piece of the value and a cube next to that one: a pair that touches
        /// that piece and no other piece like it.
        /// </summary>
        static ((int, int), (int, int)) PairNextTo(string value)
        {
            // For each cell holding the value, this looks for a cube a beside it and a cube b
            // beside a. It accepts the pair only if no neighbour of a or b other than that cell
            // holds the value, so the blast touches exactly one such piece.
            foreach (var cell in Cells(value))
                foreach (var a in Around(cell).Where(p => IsCube(p.Item1, p.Item2)))
                    foreach (var b in Around(a).Where(p => IsCube(p.Item1, p.Item2)))
                        if (Around(a).Concat(Around(b)).All(p => p == cell || M[p.Item1, p.Item2] != value))
                            return (a, b);
            // Reached when every candidate touches a second piece of the value or no two cubes lie
            // beside one.
            throw new InvalidOperationException("no pair next to a single " + value);
        }

        [Fact]
        public void ARotorFillsALeafPerColourAndSpinsAwayWhenFull()
        {
            Start(30);
            Assert.Equal("Four_Colored_Rotor", GamePlay.Instance._list_of_target[0].Index);
            // Colour 1 comes twice, so only three different colours have been fed before the
            // fourth blast. The rotor still stands and the goal stays at 1 after each of them.
            foreach (int colour in new[] { 1, 2, 1, 3 })
            {
                Blast(colour, (7, 2), (6, 2));
                Assert.Equal("Fixed_Rotor", M[7, 3]);
                Assert.Equal(1, Goal("Four_Colored_Rotor"));
            }
            // A fourth colour is expected to finish the rotor: its list empties, the goal reads 0
            // and a movable piece takes its cell at (7,3).
            Blast(4, (7, 2), (6, 2));
            Assert.Empty(GamePlay.Instance._listOfRotor);
            Assert.Equal(0, Goal("Four_Colored_Rotor"));
            Assert.StartsWith("Move_", M[7, 3]);
        }

        [Fact]
        public void AStackerGivesItsTopRingToAMatchOfItsColourOncePerMove()
        {
            Start(31);
            // After this opening colour-2 blast the goal reads 3. The loop then expects 3 −
            // colour, that is 2, 1 and 0 for colours 1, 2 and 3.
            Blast(2, (7, 2), (6, 2));
            Assert.Equal(3, Goal("Tube"));
            for (int colour = 1; colour <= 3; colour++)
            {
                Blast(colour, (7, 2), (6, 2));
                Assert.Equal(3 - colour, Goal("Tube"));
            }
            Assert.Empty(GamePlay.Instance._listOfStack);
            Assert.DoesNotContain("Fixed_Stack", M.Cast<string>());
        }

        [Fact]
        public void AStatueBreaksOnTheThirdRocketAndGivesItsRing()
        {
            Start(32);
            Blast(1, (5, 3), (4, 3));
            for (int shot = 1; shot <= 3; shot++)
            {
                Assert.Equal(4, Cells("Fixed_Ring").Count());
                Assert.Equal(1, Goal("Ring"));
                // The vertical rocket sits in the statue's column 3 and is tapped itself, once for
                // each of the three shots.
                M[0, 3] = "Move_Vertical_Blast";
                game.TapCell(0, 3);
                Settle();
            }
            Assert.Equal(0, Goal("Ring"));
            Assert.Empty(Cells("Fixed_Ring"));
        }

        [Fact]
        public void APlateLosesALayerToEachMatchNextToIt()
        {
            Start(33);
            Blast(1, (5, 3), (4, 3));
            Assert.Equal(7, Goal("Bowling_Pin"));
            // A second match at another place takes the goal from 7 to 6 while four plate cells
            // are left.
            Blast(2, (6, 5), (6, 6));
            Assert.Equal(6, Goal("Bowling_Pin"));
            Assert.Equal(4, Cells("Fixed_Bowling").Count());
        }

        [Fact]
        public void PinsFallOnlyToAMatchOfTheirColour()
        {
            Start(34);
            Blast(2, (5, 3), (4, 3));
            Assert.Equal(10, Goal("Colored_Bowling_Pin"));
            Assert.Empty(GamePlay.Instance.listOfProjectileStone);
            Pair(1, (5, 4), (4, 4));
            // Settle is not called yet, so the projectile can be counted in flight, two frames
            // after the tap.
            game.TapCell(5, 4);
            Assert.Single(GamePlay.Instance.listOfProjectileStone);
            Settle();
            Assert.Equal(9, Goal("Colored_Bowling_Pin"));
        }

        [Fact]
        public void CookieJarsGiveACookieToEachMatchOfTheirColour()
        {
            Start(35);
            Blast(1, (7, 2), (6, 2));
            Blast(2, (7, 4), (6, 4));
            Assert.Equal(4, Goal("Toast"));
            Assert.Equal("Fixed_Toaster", M[7, 3]);

            // The second half loads another level inside the same test. Its two colour-1 blasts at
            // different places each move the goal, and the colour-2 blast between them is not
            // expected to.
            Start(36);
            Blast(1, (7, 6), (6, 6));
            Assert.Equal(6, Goal("Toast"));
            Blast(2, (7, 6), (6, 6));
            Blast(1, (7, 1), (6, 1));
            Assert.Equal(4, Goal("Toast"));
        }

        [Fact]
        public void TheAcornMachineMakesAcornsOnTheThirdMatch()
        {
            Start(37);
            int acorns = Cells("Move_Beach").Count();
            Blast(1, (7, 2), (6, 2));
            Blast(2, (7, 2), (6, 2));
            Assert.Equal(acorns, Cells("Move_Beach").Count());
            Blast(3, (7, 2), (6, 2));
            // The third match may add one to three acorns, so only a range is checked.
            Assert.InRange(Cells("Move_Beach").Count(), acorns + 1, acorns + 3);
            var pair = PairNextTo("Move_Beach");
            Blast(4, pair.Item1, pair.Item2);
            Assert.Equal(3, Goal("Move_Beach"));
        }

        [Fact]
        public void TheWasherShootsBubblesOnTheThirdMatch()
        {
            Start(38);
            Blast(1, (7, 2), (6, 2));
            Blast(2, (7, 2), (6, 2));
            Assert.DoesNotContain(true, GamePlay.Instance._Bubble_matrix.Cast<bool>());
            Blast(3, (7, 2), (6, 2));
            var bubbles = (from i in Enumerable.Range(0, GamePlay.rows) from j in Enumerable.Range(0, GamePlay.cols)
                           where GamePlay.Instance._Bubble_matrix[i, j] && IsCube(i, j) select (i, j)).ToList();
            Assert.InRange(bubbles.Count, 1, 3);
            // The pair's partner is a cube beside the first bubble that has no bubble itself, so
            // exactly one bubbled cube is in the pair. First throws if no such neighbour exists.
            Blast(4, bubbles[0], Around(bubbles[0]).First(p => IsCube(p.Item1, p.Item2) && !bubbles.Contains(p)));
            Assert.Equal(2, Goal("Bubble"));
        }

        [Fact]
        public void TheEggMakerMakesEggsOnTheThirdMatch()
        {
            Start(39);
            int eggs = Cells("Move_Easter_Egg").Count();
            for (int colour = 1; colour <= 3; colour++)
                Blast(colour, (7, 2), (6, 2));
            Assert.InRange(Cells("Move_Easter_Egg").Count(), eggs + 1, eggs + 3);
            var pair = PairNextTo("Move_Easter_Egg");
            Blast(4, pair.Item1, pair.Item2);
            // The second pair is sought beside a Move_Chocolate_Egg, the state that the previous
            // blast is expected to leave the egg in.
            pair = PairNextTo("Move_Chocolate_Egg");
            Blast(4, pair.Item1, pair.Item2);
            Assert.Equal(3, Goal("Chicken"));
        }

        [Fact]
        public void TheLaunchPadLaunchesARocketToyThatIsCollectedOnTheGround()
        {
            Start(40);
            for (int colour = 1; colour <= 3; colour++)
                Blast(colour, (7, 2), (6, 2));
            var toy = Cells("Move_Toy_Five").Single();
            Assert.NotEqual(3, toy.Item2);
            // The lowest toy falls a row a move; pairs beside the pad may launch a second toy.
            for (int move = 0; move < 8 && Goal("Move_Toy_Five") == 2; move++)
            {
                // Max compares Item1 first, so this picks the toy with the greatest row index, and
                // on a tie the greater column.
                int col = Cells("Move_Toy_Five").Max().Item2;
                // Partner column: col 0 has no left neighbour and col 4 would pair with column 3,
                // so both use col + 1. Otherwise col − 1 is used, e.g. col 5 pairs (7,5) with
                // (7,4). move % 4 + 1 cycles the colours 1 to 4.
                Blast(move % 4 + 1, (7, col), (7, col == 0 || col == 4 ? col + 1 : col - 1));
            }
            Assert.InRange(Goal("Move_Toy_Five"), 0, 1);
        }

        [Fact]
        public void AMachineWithTooFewCellsToAimAtShootsWhatFitsAndHandsTheBoardBack()
        {
            // The washer's entry uses "", so its count checks nothing made and the test relies on
            // the bubble checks instead.
            foreach (var (id, made) in new[] { (37, "Move_Beach"), (38, ""), (39, "Move_Easter_Egg"), (40, "Move_Toy_Five") })
            {
                Start(id);
                Blast(1, (7, 2), (6, 2));
                Blast(2, (7, 2), (6, 2));
                int before = Cells(made).Count();
                Pair(3, (7, 2), (6, 2));
                game.TapCell(7, 2);
                // Stepping stops as soon as touch is shut off, so the bubbles below are laid while
                // the machine's move is under way.
                game.StepUntil(() => !GamePlay.Instance.canDetectTouch);
                // A bubble on every cube and empty cell leaves no plain cube; the washer keeps two cells.
                var free = Cells("Move_Block5").Take(id == 38 ? 2 : 0).ToList();
                for (int i = 0; i < GamePlay.rows; i++)
                    for (int j = 0; j < GamePlay.cols; j++)
                        GamePlay.Instance._Bubble_matrix[i, j] = (M[i, j][0] == 'M' || M[i, j] == "Blank") && !free.Contains((i, j));
                Settle();
                // With no cell left to aim at, the machine adds nothing. The emptied update list
                // and restored touch show that the move ended.
                Assert.Equal(before, Cells(made).Count());
                Assert.All(free, c => Assert.True(GamePlay.Instance._Bubble_matrix[c.Item1, c.Item2]));
                Assert.Empty(GamePlay.Instance._listOfMatrixUpdation);
                Assert.True(GamePlay.Instance.canDetectTouch);
            }
        }

        [Fact]
        public void ACoinIsFreedOnTheFourthMatch()
        {
            Start(41);
            string[] states = { "Two", "Three", "Four" };
            for (int colour = 1; colour <= 3; colour++)
            {
                Blast(colour, (7, 1), (6, 1));
                // Single throws unless exactly one fixed item is in column 2, the coin beside
                // (7,1).
                Assert.Equal("Fixed_Coin_" + states[colour - 1], GamePlay.Instance._list_of_fixed_items.Single(f => f.Col == 2).Matrix_value);
                Assert.Equal(2, Goal("Fixed_Coin_Four"));
            }
            Blast(4, (7, 1), (6, 1));
            Assert.Equal(1, Goal("Fixed_Coin_Four"));
            Assert.StartsWith("Move_", M[7, 2]);
            // After the fourth match the coin's cell holds a movable piece and one Fixed_Coin_One
            // cell remains on the board.
            Assert.Single(Cells("Fixed_Coin_One"));
        }
    }
}
