/*
 * The console phone: a stand-in for the Windows Phone device. It starts the app as the phone does,
 * then reads one command a line (tap NAME, wait MS, back, show, quit) and prints the screen after
 * each.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CatchEggs;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public static class Program
    {
        private static App app;

        public static PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)app.RootFrame.Content; }
        }

        public static int Main()
        {
            try
            {
                Start();
                Console.Write(Screen() + "> ");
                string line;
                while ((line = Console.ReadLine()) != null && Run(line))
                    Console.Write(Screen() + "> ");
                return 0;
            }
            catch (Exception e)
            {
                // The stub raises Application.UnhandledException itself for an exception that
                // escapes Start or a command; on the phone the runtime raises it.
                if (Application.Current != null)
                    Application.Current.RaiseUnhandledException(e);
                Console.WriteLine("Unhandled exception: " + e);
                return 1;
            }
        }

        /// <summary>
        /// Starts the app as the phone does: App, Launching, then the first page.
        /// </summary>
        public static void Start()
        {
            app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            // The first page is fixed here, while a phone takes the start page from the app's
            // manifest.
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Runs one command; false when the app has closed.
        /// </summary>
        public static bool Run(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            string argument = words.Length > 1 ? words[1] : "";
            int milliseconds;
            if (command == "tap")
            {
                UIElement element = Page.FindName(argument) as UIElement;
                if (element != null && IsVisible(element))
                    element.Tap();
                else
                    Console.WriteLine("Nothing named {0} is shown.", argument);
            }
            else if (command == "wait" && int.TryParse(argument, out milliseconds))
            {
                // Timers move only when a wait command advances their clock by the given
                // milliseconds; on a phone a DispatcherTimer ticks with real time.
                DispatcherTimer.Advance(TimeSpan.FromMilliseconds(milliseconds));
            }
            else if (command == "back" && app.RootFrame.CanGoBack)
            {
                app.RootFrame.GoBack();
            }
            else if (command == "back" || command == "quit")
            {
                PhoneApplicationService.Current.RaiseClosing();
                return false;
            }
            else if (command != "show")
            {
                Console.WriteLine("Commands: tap NAME, wait MS, back, show, quit");
            }
            return true;
        }

        /// <summary>
        /// The page's class, each shown element that has a name or shows something, and the
        /// running timers.
        /// </summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder("== " + Page.GetType().FullName + Environment.NewLine);
            Describe((UIElement)Page.Content, screen, "  ");
            foreach (DispatcherTimer timer in DispatcherTimer.Running)
                screen.AppendLine("  timer: " + timer.Interval.TotalMilliseconds + " ms");
            return screen.ToString();
        }

        private static bool IsVisible(UIElement element)
        {
            for (FrameworkElement e = element as FrameworkElement; e != null; e = e.Parent as FrameworkElement)
            {
                if (e.Visibility != Visibility.Visible)
                    return false;
            }
            return true;
        }

        private static void Describe(UIElement element, StringBuilder screen, string indent)
        {
            FrameworkElement framework = element as FrameworkElement;
            if (framework == null || framework.Visibility != Visibility.Visible)
                return;
            string shows = Shows(framework);
            if (framework.Name != null || shows != null)
            {
                screen.AppendLine(indent + framework.GetType().Name + (framework.Name != null ? " " + framework.Name : "") + (shows != null ? ": " + shows : ""));
                indent += "  ";
            }
            if (framework is Panel)
            {
                foreach (UIElement child in ((Panel)framework).Children)
                    Describe(child, screen, indent);
            }
            else if (framework is ContentControl && ((ContentControl)framework).Content is UIElement)
            {
                Describe((UIElement)((ContentControl)framework).Content, screen, indent);
            }
        }

        private static string Shows(FrameworkElement element)
        {
            if (element is TextBlock)
                return ((TextBlock)element).Text;
            if (element is ToggleSwitch)
                return ((ToggleSwitch)element).Content + " " + (((ToggleSwitch)element).IsChecked == true ? "on" : "off");
            if (element is ContentControl && ((ContentControl)element).Content is string)
                return (string)((ContentControl)element).Content;
            if (element is ListBox)
            {
                ListBox list = (ListBox)element;
                return list.ItemsSource == null ? "[]" : "[" + string.Join(", ", list.ItemsSource.Cast<object>().Select(item =>
                    string.IsNullOrEmpty(list.DisplayMemberPath) ? item : item.GetType().GetProperty(list.DisplayMemberPath).GetValue(item))) + "]";
            }
            BitmapImage source = element is Image ? ((Image)element).Source as BitmapImage : null;
            if (source != null)
                return string.Format("{0} {1}x{2} margin {3} {4} {5}", Path.GetFileName(source.UriSource.OriginalString), element.Width, element.Height,
                    element.Margin, element.HorizontalAlignment, element.VerticalAlignment);
            return null;
        }
    }
}
