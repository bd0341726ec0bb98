/*
 * Runs the game screen: a DispatcherTimer calls GameMaster.Update on each tick, and the page
 * redraws eggs, points and lives from GameState. On arrival it starts a game or offers to restore
 * one saved in SettingsProvider, and on leaving it saves an unfinished game. When lives run out,
 * or a trial reaches level 11, the timer stops and the player may store the score, then restart or
 * go back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.Windows.Input;
using CatchEggs.Logic;
using System.Windows.Threading;
using CatchEggsClassicModel;
using CatchEggsClassicModel.Tables;

namespace CatchEggs.Views
{
    public partial class GamePage : PhoneApplicationPage
    {
        DispatcherTimer gameTimer = new DispatcherTimer();
        /// <summary>
        /// This is created on the first navigation to the page and kept on later returns, which
        /// lets OnNavigatedTo tell the two apart.
        /// </summary>
        GameMaster _gameMaster;
        SettingsProvider settingsProvider = new SettingsProvider();
        bool isTrial;

        public GamePage()
        {
            InitializeComponent();
            this.Loaded += GamePage_Loaded;
            gameTimer.Tick += gameTimer_Tick;
        }

        /// <summary>
        /// There are three cases. Returning with a game in memory only asks about a saved state if
        /// one exists. A first visit with nothing saved starts a game at once. A first visit with a
        /// saved state creates a game and asks whether to restore it.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            CatchEggs.Model.GameState gameStateSaved = settingsProvider.GameState;
            if (_gameMaster != null)
            {
                if (gameStateSaved != null)
                    ShowRestoreWindow(gameStateSaved);
            }
            else if (gameStateSaved == null)
            {
                _gameMaster = new GameMaster();
                btnResume.Visibility = System.Windows.Visibility.Collapsed;
                ButtonResume_Click(null, null);
            }
            else 
            {
                _gameMaster = new GameMaster();
                ShowRestoreWindow(gameStateSaved);
            }
            // This is read on every arrival, so a change is picked up the next time the page is
            // shown.
            isTrial = settingsProvider.IsTrial;
        }

        private void ShowRestoreWindow(CatchEggs.Model.GameState gs)
        {
            // OK replaces the state and draws it, but waits for Resume. Cancel starts the timer on
            // whatever state the current game holds.
            if (MessageBox.Show("Do you want to restore previous game?", "Game state", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                _gameMaster.GameState = gs;
                RedrawFrame();
                btnResume.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                btnResume.Visibility = System.Windows.Visibility.Collapsed;
                ButtonResume_Click(null, null);
            }
        }

        private void ButtonResume_Click(object sender, RoutedEventArgs e)
        {
            gameTimer.Interval = GameTimerIntervalProvider.GetTimespan(_gameMaster.GameState.Level);
            btnResume.Visibility = System.Windows.Visibility.Collapsed;
            // Started before the step, so a step that ends or pauses the game stops it.
            gameTimer.Start();
            // Runs the first step at once instead of after a full interval.
            gameTimer_Tick(null, null);
        }

        void gameTimer_Tick(object sender, EventArgs e)
        {
            // Update returns false once the lives are gone, which ends the game in the else
            // branch.
            if (_gameMaster.Update())
            {
                RedrawFrame();
                if (isTrial && _gameMaster.GameState.Level >= 11)
                {
                    gameTimer.Stop();
                    if (MessageBox.Show("This is trial version. Do you want to buy full version?", "Trial version", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        // The state is kept in settings so it can be offered for restore on
                        // returning.
                        settingsProvider.GameState = _gameMaster.GameState;
                        MarketPlaceProvider.ShowBuyFullVersion();
                    }
                    else
                    {
                        // Zero lives marks the game as finished, so OnNavigatedFrom clears the
                        // saved state instead of storing it.
                        _gameMaster.GameState.Lives = 0;
                        ShowSaveWindow();
                        ShowRetryWindow();
                    }
                }
            }
            else
            {
                gameTimer.Stop();
                ShowSaveWindow();
                ShowRetryWindow();
            }
        }

        private void ShowRetryWindow()
        {
            // OK starts a fresh game with the interval for its starting level, and the board is
            // redrawn on the next tick. Cancel leaves the page if there is one to go back to.
            if (MessageBox.Show("Do you want to try again?", "Game over", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                _gameMaster = new GameMaster();
                gameTimer.Interval = GameTimerIntervalProvider.GetTimespan(_gameMaster.GameState.Level);
                gameTimer.Start();
            }
            else
            {
                if (NavigationService.CanGoBack)
                    NavigationService.GoBack();
            }
        }

        private void ShowSaveWindow()
        {
            StatisticsRepository statRep = new StatisticsRepository();
            // Gets the best stored result, or 0 when the table is empty. The high-score text
            // appears only when the current points are strictly higher, so 30 against a best of 30
            // shows none.
            var best = statRep.DB.Statistics.OrderByDescending(stat => stat.Points).FirstOrDefault();
            int bestPoints = best != null ? best.Points : 0;
            string message = string.Format("{0} You have {1} points. Do you want to save this result?", bestPoints < _gameMaster.GameState.Points ? "New high score!" : "", _gameMaster.GameState.Points);
            if (MessageBox.Show(message, "Game over", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                StatisticsEntry s = new StatisticsEntry()
                {
                    Points = _gameMaster.GameState.Points,
                    StatisticsDate = DateTime.Now,
                    Level = _gameMaster.GameState.Level
                };
                statRep.DB.Statistics.InsertOnSubmit(s);
                statRep.DB.SubmitChanges();
            }
        }

        private void RedrawFrame()
        {
            eggsContainer.Children.Clear();
            for (int ind = 0; ind < _gameMaster.GameState.Eggs.Count; ind++)
            {
                CatchEggs.Model.Egg egg = _gameMaster.GameState.Eggs[ind];
                eggsContainer.Children.Add(GetImageFromEgg(egg));
            }

            // Padded to four digits: 7 shows as 0007, while 12345 stays 12345.
            tbxPoints.Text = _gameMaster.GameState.Points.ToString("0000");
            tbxLives.Text = _gameMaster.GameState.Lives.ToString();
            // Resetting the interval on every frame lets the timer follow level changes.
            gameTimer.Interval = GameTimerIntervalProvider.GetTimespan(_gameMaster.GameState.Level);
        }

        private UIElement GetImageFromEgg(CatchEggs.Model.Egg egg)
        {
            Image toReturn = new Image();
            toReturn.Source = _gameMaster.GetEggImage(egg.Type, egg.State);
            toReturn.Margin = _gameMaster.GetEggPosition(egg.Type, egg.State);
            // Eggs are 30 by 30; broken ones are 30 × 1.6 = 48 by 48.
            toReturn.Width = 30 * (egg.State == CatchEggs.Model.EggState.Broken ? 1.6 : 1);
            toReturn.Height = 30 * (egg.State == CatchEggs.Model.EggState.Broken ? 1.6 : 1);
            toReturn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Left-side egg types anchor to the left edge, and right-side ones to the right edge.
            toReturn.HorizontalAlignment = egg.Type == CatchEggs.Model.EggType.TopLeft || egg.Type == CatchEggs.Model.EggType.BottomLeft 
                        ? HorizontalAlignment.Left : System.Windows.HorizontalAlignment.Right;

            return toReturn;
        }

        private void GamePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Shows the image for the current position, which is PlayerState.NotSet for a new
            // game.
            imgPlayer.Source = _gameMaster.GetPlayerImage();
        }

        /// <summary>
        /// Setting PlayerState also catches an egg waiting at Five on that spot right away, and the
        /// image is refreshed after the move. The three handlers below follow the same pattern.
        /// </summary>
        private void imgLeftTop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _gameMaster.PlayerState = CatchEggs.Model.PlayerState.TopLeft;
            imgPlayer.Source = _gameMaster.GetPlayerImage();
        }

        private void imgLeftBottom_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _gameMaster.PlayerState = CatchEggs.Model.PlayerState.BottomLeft;
            imgPlayer.Source = _gameMaster.GetPlayerImage();
        }

        private void imgRightTop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _gameMaster.PlayerState = CatchEggs.Model.PlayerState.TopRight;
            imgPlayer.Source = _gameMaster.GetPlayerImage();
        }

        private void imgRightBottom_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _gameMaster.PlayerState = CatchEggs.Model.PlayerState.BottomRight;
            imgPlayer.Source = _gameMaster.GetPlayerImage();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Only a game with lives left is saved, so a finished one is never offered for
            // restore. The timer is stopped so no ticks run while the page is away.
            if (_gameMaster.GameState.Lives > 0)
                settingsProvider.GameState = _gameMaster.GameState;
            else
                settingsProvider.GameState = null;
            gameTimer.Stop();
            base.OnNavigatedFrom(e);
        }
    }
}
