/*
 * Stand-in for the Windows Phone SDK's controls, media, input and timer types: they hold state and
 * raise events, nothing is drawn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Parent is set here and never cleared when an item is removed, and an element that
        /// already has a parent is accepted, whereas Silverlight throws for such an element.
        /// </summary>
        protected override void InsertItem(int index, UIElement item)
        {
            if (item is FrameworkElement)
                ((FrameworkElement)item).Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class ContentControl : FrameworkElement
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value is FrameworkElement)
                    ((FrameworkElement)value).Parent = this;
            }
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        public override void Tap()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;

        public override void Tap()
        {
            if (MouseLeftButtonDown != null)
                MouseLeftButtonDown(this, new MouseButtonEventArgs());
        }
    }

    /// <summary>
    /// Holds ItemsSource and DisplayMemberPath only; no items are built from them and there is no
    /// selection.
    /// </summary>
    public class ListBox : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }
        public string DisplayMemberPath { get; set; }
    }
}

namespace System.Windows.Media
{
    public abstract class ImageSource : DependencyObject
    {
    }

    public static class VisualTreeHelper
    {
        /// <summary>
        /// Gives the logical parent that Children or Content recorded; on the phone the visual
        /// parent of a control's content is an element of the control's template, not the control
        /// itself.
        /// </summary>
        public static DependencyObject GetParent(DependencyObject reference)
        {
            FrameworkElement element = reference as FrameworkElement;
            return element != null ? element.Parent : null;
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        private static readonly List<DispatcherTimer> running = new List<DispatcherTimer>();
        private TimeSpan interval;
        private TimeSpan elapsed;

        /// <summary>
        /// A new interval counts from now, so it takes effect from the next tick.
        /// </summary>
        public TimeSpan Interval
        {
            get { return interval; }
            set
            {
                interval = value;
                elapsed = TimeSpan.Zero;
            }
        }

        public event EventHandler Tick;

        public void Start()
        {
            if (!running.Contains(this))
                running.Add(this);
        }

        public void Stop()
        {
            running.Remove(this);
            elapsed = TimeSpan.Zero;
        }

        /// <summary>
        /// The phone's part: the timers that run now.
        /// </summary>
        public static IList<DispatcherTimer> Running
        {
            get { return running.AsReadOnly(); }
        }

        /// <summary>
        /// The phone's part: lets time pass; each running timer ticks once per whole interval, in
        /// the order the ticks fall.
        /// </summary>
        public static void Advance(TimeSpan time)
        {
            while (running.Count > 0)
            {
                DispatcherTimer next = running[0];
                foreach (DispatcherTimer timer in running)
                {
                    if (timer.interval - timer.elapsed < next.interval - next.elapsed)
                        next = timer;
                }
                TimeSpan step = next.interval - next.elapsed;
                if (step > time)
                    break;
                time -= step;
                foreach (DispatcherTimer timer in running)
                    timer.elapsed += step;
                next.elapsed = TimeSpan.Zero;
                if (next.Tick != null)
                    next.Tick(next, EventArgs.Empty);
            }
            foreach (DispatcherTimer timer in running)
                timer.elapsed += time;
        }
    }
}
