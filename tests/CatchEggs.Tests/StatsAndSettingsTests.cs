/*
 * UI tests of the stats and options pages: stored results listed highest first, sharing the best
 * score, the sound switch kept in settings and followed by the next game, the trial Buy button,
 * and clearing results behind a confirmation.
 */
using System.Linq;
using CatchEggs.Logic;
using CatchEggsClassicModel;
using Microsoft.Phone.Controls;
using PhoneHost;
using Xunit;

namespace CatchEggs.Tests
{
    public class StatsAndSettingsTests : PhoneTest
    {
        [Fact]
        public void StatsListsTheStoredResultsHighestFirst()
        {
            StoreResults(5, 12, 3);

            Run("tap btnStats");

            // Screen prints a ListBox as its items in brackets, in the order the page binds them.
            Assert.Contains("ListBox lbxLocalStats: [12, 5, 3]", Program.Screen());
        }

        [Fact]
        public void ShareBestScoreSharesTheBestResultOrNothing()
        {
            Run("tap btnStats", "tap btnShareBestScore");
            // With no results stored, the button writes nothing that mentions sharing.
            Assert.DoesNotContain("Share", Output.ToString());

            StoreResults(5, 12);
            Run("back", "tap btnStats", "tap btnShareBestScore");
            Assert.Contains("My best score in Catch Eggs is 12 points", Output.ToString());
        }

        [Fact]
        public void SoundSwitchIsStoredAndTheNextGameFollowsIt()
        {
            Run("tap btnOptions");
            Assert.False(Find<ToggleSwitch>("tgsSoundEnabled").IsChecked);
            Run("tap tgsSoundEnabled", "back", "tap btnOptions");
            Assert.True(Find<ToggleSwitch>("tgsSoundEnabled").IsChecked);
            Assert.True(new SettingsProvider().SoundEnabled);

            int sounds = PlayingSounds();
            Run("back", "tap btnStart");
            // Starting a game with sound on plays one sound. The count never drops, so the same
            // total later means no new sound.
            Assert.Equal(sounds + 1, PlayingSounds());

            Run("back", "tap btnOptions", "tap tgsSoundEnabled", "back");
            // Leaving the game with back saved it, so starting again asks whether to continue;
            // cancel starts a new game.
            Answer("cancel");
            Run("tap btnStart");
            Assert.Equal(sounds + 1, PlayingSounds());
        }

        [Fact]
        public void BuyButtonIsShownInTrialAndOpensTheStore()
        {
            Run("tap btnOptions");
            Assert.Contains("Button button1: Buy full version", Program.Screen());

            Run("tap button1");

            Assert.Contains("Store: details page of this app", Output.ToString());
        }

        [Fact]
        public void ClearStatsDeletesEveryResultOnlyAfterOk()
        {
            StoreResults(5, 12);
            Run("tap btnOptions");

            Answer("cancel");
            Run("tap btnClearStats");
            Assert.Equal(2, new StatisticsRepository().DB.Statistics.Count());

            Answer("ok");
            Run("tap btnClearStats");
            Assert.Empty(new StatisticsRepository().DB.Statistics);
        }
    }
}
