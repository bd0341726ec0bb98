/*
 * Handles the main menu. Three buttons navigate to the game, statistics and settings pages, one
 * opens the store details page for rating, and a share button posts either a store link or a plain
 * status text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using CatchEggs.Logic;
using Microsoft.Phone.Tasks;

namespace CatchEggs
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Views/GamePage.xaml", UriKind.Relative));
        }

        private void btnStats_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Views/StatsPage.xaml", UriKind.Relative));
        }

        private void btnShare_Click(object sender, RoutedEventArgs e)
        {
            // A new SettingsProvider is created on each click, so the id is read fresh every time.
            SettingsProvider settingsProvider = new SettingsProvider();
            string appId = settingsProvider.ApplicationId;
            // With an application id configured, a link built from it is shared through
            // ShareLinkTask. Without one, only the text is shared as a status update.
            if (!string.IsNullOrEmpty(appId))
            {
                ShareLinkTask shareLinkTask = new ShareLinkTask();
                shareLinkTask.Title = "I play Catch Eggs game on my Windows Phone!";
                shareLinkTask.Message = "";
                shareLinkTask.LinkUri = new Uri(string.Format("http://www.windowsphone.com/s?appid={0}", appId), UriKind.Absolute);
                shareLinkTask.Show();
            }
            else
            {
                Microsoft.Phone.Tasks.ShareStatusTask task
                    = new Microsoft.Phone.Tasks.ShareStatusTask();
                task.Status = "I play Catch Eggs game on my Windows Phone!";
                task.Show();                
            }
        }

        private void btnOptions_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Views/SettingsPage.xaml", UriKind.Relative));
        }

        private void btnRate_Click(object sender, RoutedEventArgs e)
        {
            // No content identifier is set, so the task shows the details of the running
            // application.
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;
            marketplaceDetailTask.Show();
        }
    }
}
