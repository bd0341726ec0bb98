/*
 * Shows the local high scores and shares the best one. On every page load the statistics table is
 * read, ordered from highest points down, and bound to the list. The share button repeats that
 * ordering, takes the top row, and hands a message with its points to a phone share task.
 */
using System;
using System.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using CatchEggs.Logic;
using CatchEggsClassicModel;

namespace CatchEggs.Views
{
    public partial class StatsPage : PhoneApplicationPage
    {
        StatisticsRepository repo = new StatisticsRepository();

        public StatsPage()
        {
            InitializeComponent();
            this.Loaded += new System.Windows.RoutedEventHandler(StatsPage_Loaded);
        }

        void StatsPage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // ToList runs the query once, so the list binds to a fixed snapshot rather than a live
            // query.
            lbxLocalStats.ItemsSource = repo.DB.Statistics.OrderByDescending(stat => stat.Points).ToList();
        }

        private void btnShareBestScore_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var stat = repo.DB.Statistics
                .OrderByDescending(s => s.Points)
                .FirstOrDefault();

            // An empty table gives null, and the button then does nothing.
            if (stat != null)
            {
                var settingsProvider = new SettingsProvider();

                // A non-empty application id chooses a link share whose address is built from that
                // id; otherwise only a status text is shared.
                if (!string.IsNullOrEmpty(settingsProvider.ApplicationId)) {
                    var shareLinkTask = new ShareLinkTask();
                    shareLinkTask.Title = "Catch Eggs Clasic";
                    shareLinkTask.Message = string.Format("My best score in Catch Eggs is {0} points. Try it yourself!", stat.Points);
                    shareLinkTask.LinkUri = new Uri(string.Format("http://www.windowsphone.com/s?appid={0}",settingsProvider.ApplicationId), UriKind.Absolute);
                    shareLinkTask.Show();
                }else {
                    var shareStatusTask = new ShareStatusTask();
                    shareStatusTask.Status = string.Format("My best score in Catch Eggs is {0} points. Try it yourself!", stat.Points);
                    shareStatusTask.Show();
                }

            }
        }
    }
}
