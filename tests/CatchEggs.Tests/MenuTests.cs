/*
 * Tests of the main menu, each run on an app the PhoneTest base has just started on the console
 * phone: the buttons shown at launch, moving to the game, stats and options pages and back, what
 * Share and Rate write to the captured console, and navigating to a page that does not exist.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using CatchEggs.Logic;
using CatchEggs.Views;
using Microsoft.Phone.Controls;
using PhoneHost;
using Xunit;

namespace CatchEggs.Tests
{
    public class MenuTests : PhoneTest
    {
        [Fact]
        public void LaunchShowsTheMainMenu()
        {
            Assert.IsType<MainPage>(Program.Page);
            string screen = Program.Screen();
            // Screen prints a button whose content is a string as its type, its name, a colon and
            // the content, so each entry checks both the name and the caption.
            foreach (string button in new[] { "btnStart: Start", "btnStats: Stats", "btnOptions: Options", "btnShare: Share", "btnRate: Rate" })
                Assert.Contains("Button " + button, screen);
        }

        [Fact]
        public void MenuOpensGameStatsAndOptionsAndBackReturns()
        {
            PhoneApplicationPage menu = Program.Page;
            Run("tap btnStart");
            Assert.IsType<GamePage>(Program.Page);
            Run("back", "tap btnStats");
            Assert.IsType<StatsPage>(Program.Page);
            Run("back", "tap btnOptions");
            Assert.IsType<SettingsPage>(Program.Page);
            Run("back");
            Assert.Same(menu, Program.Page);
            // With no page behind the menu, back closes the app, and Run reports this with false.
            Assert.False(Program.Run("back"));
        }

        [Fact]
        public void ShareSharesTheStoreLinkOfTheApplicationId()
        {
            Run("tap btnShare");

            Assert.Contains("http://www.windowsphone.com/s?appid=" + new SettingsProvider().ApplicationId, Output.ToString());
        }

        [Fact]
        public void RateOpensTheStorePage()
        {
            Run("tap btnRate");

            Assert.Contains("Store: details page of this app", Output.ToString());
        }

        [Fact]
        public void NavigatingToAPageWithNoXamlRaisesNavigationFailed()
        {
            PhoneApplicationFrame frame = ((App)Application.Current).RootFrame;
            NavigationFailedEventArgs failed = null;
            frame.NavigationFailed += (sender, e) => failed = e;

            // Navigate gives false, and the handler has already recorded the failed URI when it
            // returns; the menu stays the current page.
            Assert.False(Program.Page.NavigationService.Navigate(new Uri("/Views/Missing.xaml", UriKind.Relative)));

            Assert.Equal("/Views/Missing.xaml", failed.Uri.OriginalString);
            Assert.IsType<MainPage>(Program.Page);
        }
    }
}
