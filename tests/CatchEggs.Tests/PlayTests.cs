/*
 * Plays saved games on the console phone: each test stores a game with SaveGame, gives the answers
 * to the coming message boxes with Answer, taps through the menu and advances the timer with wait.
 * It then checks the screen, the captured console, the running timers, the stored results and the
 * saved state. The levels and intervals below follow from the points, as traced in each test.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CatchEggs.Logic;
using CatchEggs.Model;
using CatchEggs.Views;
using CatchEggsClassicModel;
using PhoneHost;
using Xunit;

namespace CatchEggs.Tests
{
    public class PlayTests : PhoneTest
    {
        [Fact]
        public void EggsRollAreCaughtOrBreakAndTheLevelShortensTheTick()
        {
            new SettingsProvider().SoundEnabled = true;
            // 24 points gives level 1 (24 / 25 + 1), so the timer runs at 500 ms; both eggs are
            // one stage before the end of their chute.
            SaveGame(24, 3, PlayerState.NotSet, new Egg { Type = EggType.TopLeft, State = EggState.Four }, new Egg { Type = EggType.BottomRight, State = EggState.Four });
            Answer("ok");
            int sounds = PlayingSounds();

            // Resume ticks at once: both eggs reach their chute's end.
            Run("tap btnStart", "tap btnResume");
            Assert.Contains("egg5.png 30x30 margin 145,180,0,0 Left Top", Program.Screen());
            Run("tap imgLeftTop");
            Assert.Contains("imgPlayer: topLeft.png", Program.Screen());

            // This tick catches the top-left egg, since the player now stands there: 25 points and
            // level 2, hence 480 ms. The bottom-right egg breaks, but its life goes only on the
            // next tick.
            Run("wait 500");
            string screen = Program.Screen();
            Assert.Contains("tbxPoints: 0025", screen);
            Assert.Contains("eggBroken.png 48x48 margin 0,380,140,0 Right Top", screen);
            Assert.Contains("tbxLives: 3", screen);
            Assert.Contains("timer: 480 ms", screen);

            // The second tick takes the life for the broken egg, and a new egg appears at its
            // first stage.
            Run("wait 480");
            screen = Program.Screen();
            Assert.Contains("tbxLives: 2", screen);
            Assert.Contains("egg1.png 30x30", screen);
            Assert.Equal(sounds + 3, PlayingSounds());
        }

        [Fact]
        public void GameOverOffersToSaveThenToTryAgainOrGoBack()
        {
            StoreResults(5);
            // 30 points is level 2, the level stored with the result; the broken egg takes the
            // last life at the first tick, so Resume ends the game at once.
            SaveGame(30, 1, PlayerState.NotSet, new Egg { Type = EggType.TopLeft, State = EggState.Broken });
            // The answers continue the saved game, save the result and try again.
            Answer("ok", "ok", "ok");

            Run("tap btnStart", "tap btnResume");

            Assert.Contains("New high score! You have 30 points.", Output.ToString());
            Assert.Equal(new[] { 30, 5 }, new StatisticsRepository().DB.Statistics.Select(stat => stat.Points).OrderByDescending(p => p));
            Assert.Equal(2, new StatisticsRepository().DB.Statistics.First(stat => stat.Points == 30).Level);
            Assert.IsType<GamePage>(Program.Page);
            // The new game has level 0, as no position is chosen yet, hence 520 ms.
            Assert.Equal(TimeSpan.FromMilliseconds(520), DispatcherTimer.Running.Single().Interval);

            Run("back");
            SaveGame(7, 1, PlayerState.NotSet, new Egg { Type = EggType.TopLeft, State = EggState.Broken });
            Output.GetStringBuilder().Clear();
            Answer("ok", "cancel", "cancel");

            Run("tap btnStart", "tap btnResume");

            Assert.Contains(" You have 7 points.", Output.ToString());
            // 7 is below the stored 30, so there is no high-score line, and with saving refused
            // the count stays at 2.
            Assert.DoesNotContain("New high score!", Output.ToString());
            Assert.Equal(2, new StatisticsRepository().DB.Statistics.Count());
            Assert.IsType<MainPage>(Program.Page);
            Assert.Null(new SettingsProvider().GameState);
        }

        [Fact]
        public void LeftGameIsKeptAndRestoredWithResumeAtItsSpeedOrReplaced()
        {
            Run("tap btnStart", "back");
            Assert.Equal(3, new SettingsProvider().GameState.Lives);

            // 100 points is level 5. The restored game waits, paused, with Resume shown and no
            // timer running until Resume is tapped; level 5 then runs at 420 ms.
            SaveGame(100, 2, PlayerState.TopLeft);
            Answer("ok");
            Run("tap btnStart");
            string screen = Program.Screen();
            Assert.Contains("tbxPoints: 0100", screen);
            Assert.Contains("imgPlayer: topLeft.png", screen);
            Assert.Contains("btnResume: Resume", screen);
            Assert.Empty(DispatcherTimer.Running);

            Run("tap btnResume");
            Assert.Equal(Visibility.Collapsed, Find<Button>("btnResume").Visibility);
            Assert.Equal(TimeSpan.FromMilliseconds(420), DispatcherTimer.Running.Single().Interval);

            Run("back");
            // Cancel refuses the saved game, so a new one starts at 0 points and level 0.
            Answer("cancel");
            Run("tap btnStart");
            Assert.Equal("0000", Find<TextBlock>("tbxPoints").Text);
            Assert.Equal(TimeSpan.FromMilliseconds(520), DispatcherTimer.Running.Single().Interval);
        }

        [Fact]
        public void TrialStopsAtLevelElevenAndOffersTheStore()
        {
            // 249 points is level 10. The Resume tick catches the egg, since the player already
            // stands top-left, and the 250 points reach level 11.
            SaveGame(249, 3, PlayerState.TopLeft, new Egg { Type = EggType.TopLeft, State = EggState.Four });
            Answer("ok", "ok");
            Run("tap btnStart", "tap btnResume");
            Assert.Contains("tbxPoints: 0250", Program.Screen());
            Assert.DoesNotContain("[Trial version]", Output.ToString());

            // The next tick comes within 320 ms and stops the trial game: the message shows, the
            // store opens and the timer stops, while the game stays saved at 250 points.
            Run("wait 320");
            Assert.Contains("[Trial version]", Output.ToString());
            Assert.Contains("Store: details page of this app", Output.ToString());
            Assert.Empty(DispatcherTimer.Running);
            Assert.Equal(250, new SettingsProvider().GameState.Points);
            Assert.IsType<GamePage>(Program.Page);

            Run("back");
            Answer("ok", "cancel", "cancel", "cancel");
            Run("tap btnStart", "tap btnResume");
            Assert.Contains("You have 250 points", Output.ToString());
            Assert.IsType<MainPage>(Program.Page);
            Assert.Empty(DispatcherTimer.Running);
            Assert.Null(new SettingsProvider().GameState);
        }
    }
}
