/*
 * Checks the game rules without the phone: catching and breaking eggs with GameMaster, the
 * generator's egg cap per level, the tick interval per level, and the statistics database as
 * created, written and read back through StatisticsRepository. The assembly attribute turns off
 * parallel test runs. The phone tests need this, because they share the console, the timers, the
 * settings and one database file.
 */
using System;
using System.IO;
using System.Linq;
using CatchEggs.Logic;
using CatchEggs.Model;
using CatchEggsClassicModel;
using CatchEggsClassicModel.Tables;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CatchEggs.Tests
{
    public class RulesTests
    {
        [Fact]
        public void ChoosingTheChuteOfAnEggAtItsLastStageCatchesItAndSetsTheLevel()
        {
            GameMaster game = new GameMaster();
            game.GameState.Points = 49;
            game.GameState.Eggs.Add(new Egg { Type = EggType.TopRight, State = EggState.Five });
            game.GameState.Eggs.Add(new Egg { Type = EggType.TopLeft, State = EggState.Five });

            // Choosing a position settles the eggs at their last stage. The top-right egg is
            // caught, 49 becomes 50 and the level becomes 50 / 25 + 1 = 3, while the top-left egg
            // stays.
            game.PlayerState = PlayerState.TopRight;

            Assert.Equal(50, game.GameState.Points);
            Assert.Equal(EggType.TopLeft, game.GameState.Eggs.Single().Type);
            Assert.Equal(3, game.GameState.Level);
        }

        [Fact]
        public void LevelFollowsThePointsOnlyOnceAPositionIsChosen()
        {
            GameMaster game = new GameMaster();
            game.GameState.Points = 50;

            // With no position chosen, the update leaves the level at 0, even at 50 points.
            game.Update();

            Assert.Equal(0, game.GameState.Level);
        }

        [Fact]
        public void AnUncaughtEggBreaksAndALifeGoesOneTickLaterUntilNoneIsLeft()
        {
            GameMaster game = new GameMaster();
            game.GameState.Lives = 2;
            Egg egg = new Egg { Type = EggType.BottomLeft, State = EggState.Five };
            game.GameState.Eggs.Add(egg);
            game.PlayerState = PlayerState.BottomRight;

            // The first update breaks the egg the player is not under but keeps the lives; the
            // second takes one life and removes the broken egg.
            Assert.True(game.Update());
            Assert.Equal(EggState.Broken, egg.State);
            Assert.Equal(2, game.GameState.Lives);

            Assert.True(game.Update());
            Assert.Equal(1, game.GameState.Lives);
            Assert.DoesNotContain(egg, game.GameState.Eggs);

            game.GameState.Eggs.Add(new Egg { Type = EggType.TopLeft, State = EggState.Broken });
            // With one life left, a broken egg takes the last one, and Update gives false to end
            // the game.
            Assert.False(game.Update());
        }

        [Fact]
        public void EggsGeneratorAddsOneEggAtATimeUpToTheLevelsCap()
        {
            EggsGenerator generator = new EggsGenerator();
            int[,] capByLevel = { { 3, 1 }, { 4, 2 }, { 8, 2 }, { 9, 3 }, { 15, 4 }, { 20, 5 } };
            for (int i = 0; i < capByLevel.GetLength(0); i++)
            {
                int level = capByLevel[i, 0], cap = capByLevel[i, 1];
                // At the cap nothing is added. One below it the generator may add an egg, so 64
                // draws are taken, and at least one of them must add exactly one.
                Assert.Empty(generator.Generate(cap, level));
                Assert.Contains(Enumerable.Range(0, 64).Select(n => generator.Generate(cap - 1, level).Count), count => count == 1);
            }
            // With no eggs, at level 0, the new egg starts at its first stage.
            Assert.Equal(EggState.One, generator.Generate(0, 0).Single().State);
        }

        [Fact]
        public void TimerIntervalShortensWithTheLevelDownToItsFloor()
        {
            // The interval falls 20 ms a level, 500 ms at level 1 and 300 ms at level 11, and
            // stays at 100 ms from level 21 on.
            Assert.Equal(TimeSpan.FromMilliseconds(500), GameTimerIntervalProvider.GetTimespan(1));
            Assert.Equal(TimeSpan.FromMilliseconds(300), GameTimerIntervalProvider.GetTimespan(11));
            Assert.Equal(TimeSpan.FromMilliseconds(100), GameTimerIntervalProvider.GetTimespan(21));
            Assert.Equal(TimeSpan.FromMilliseconds(100), GameTimerIntervalProvider.GetTimespan(40));
        }

        [Fact]
        public void RepositoryCreatesTheDatabaseOnceThenStoresOrdersAndDeletesResults()
        {
            string database = Path.Combine(AppContext.BaseDirectory, "IsolatedStore", "SampleDB.sdf");
            // Removing the file makes the repository build the database anew, so its single seed
            // row, with id 1 and 0 points, can be checked.
            if (File.Exists(database))
                File.Delete(database);

            StatisticsRepository repo = new StatisticsRepository();
            FakeEntry seed = repo.DB.Fakes.Single();
            Assert.Equal(1, seed.StatisticsEntryId);
            Assert.Equal(0, seed.Points);

            DateTime played = new DateTime(2026, 12, 18, 10, 30, 0);
            StatisticsEntry low = new StatisticsEntry { Points = 5, Level = 1, StatisticsDate = played };
            repo.DB.Statistics.InsertOnSubmit(low);
            repo.DB.Statistics.InsertOnSubmit(new StatisticsEntry { Points = 12, Level = 1, StatisticsDate = played });
            repo.DB.SubmitChanges();
            // Submitting the insert gives the entry its id.
            Assert.NotEqual(0, low.StatisticsEntryId);

            StatisticsRepository reopened = new StatisticsRepository();
            // Opening the existing file again adds no second seed row.
            Assert.Single(reopened.DB.Fakes);
            StatisticsEntry[] stored = reopened.DB.Statistics.OrderByDescending(stat => stat.Points).ToArray();
            Assert.Equal(new[] { 12, 5 }, stored.Select(stat => stat.Points));
            Assert.Equal(played, stored[1].StatisticsDate);

            reopened.DB.Statistics.DeleteAllOnSubmit(reopened.DB.Statistics.Where(stat => stat.Points == 5));
            reopened.DB.SubmitChanges();
            // The delete made through the second repository shows in the first, since both read
            // the same file.
            Assert.Equal(12, repo.DB.Statistics.Single().Points);
        }
    }
}
