/*
 * Settings screen that starts the sound toggle from the stored flag, shows the buy button only
 * under a trial license, and lets the player wipe all saved statistics after confirming.
 */
using System.Linq;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows;
using CatchEggsClassicModel;
using CatchEggs.Logic;

namespace CatchEggs.Views
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        SettingsProvider settingsProvider = new SettingsProvider();

        public SettingsPage()
        {
            InitializeComponent();

            tgsSoundEnabled.IsChecked = settingsProvider.SoundEnabled;
            if (settingsProvider.IsTrial)
            {
                button1.Visibility = Visibility.Visible;
            }
            else {
                button1.Visibility = Visibility.Collapsed;
            }

        }

        private void btnClearStats_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Do you really want to remove all stats?", "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                var repo = new StatisticsRepository();

                // Rows are only marked for deletion here; nothing leaves the database until
                // SubmitChanges, and choosing Cancel skips both steps.
                repo.DB.Statistics.DeleteAllOnSubmit(repo.DB.Statistics.Select(stat => stat));

                repo.DB.SubmitChanges();
            }
        }

        private void tgsSoundEnabled_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so this relies on the toggle never reporting the
            // indeterminate null state.
            settingsProvider.SoundEnabled = tgsSoundEnabled.IsChecked.Value;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            MarketPlaceProvider.ShowBuyFullVersion();
        }
    }
}
