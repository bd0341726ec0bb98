/*
 * Stand-in for the Windows Phone frame, pages and navigation: synchronous, with a back stack of page
 * instances, in the phone's order of OnNavigatedFrom, Navigated, OnNavigatedTo and Loaded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri, object content)
        {
            Uri = uri;
            Content = content;
        }

        public Uri Uri { get; private set; }
        public object Content { get; private set; }
    }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; private set; }
        public Exception Exception { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public sealed class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool CanGoBack
        {
            get { return frame.CanGoBack; }
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        internal Uri Source;

        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public event NavigatedEventHandler Navigated;
        public event NavigationFailedEventHandler NavigationFailed;

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        /// <summary>
        /// Creates the x:Class of the app's XAML at that path; the page left goes on the back stack.
        /// </summary>
        public bool Navigate(Uri source)
        {
            Assembly app = Application.Current.GetType().Assembly;
            // The whole original string, query included, is taken as the resource name, so a URI
            // with a query string finds no XAML here, whereas the phone looks the page up by its
            // path and passes the query to the page.
            XElement xaml = XamlLoader.Read(app, source.OriginalString.TrimStart('/'));
            if (xaml == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs(source, new InvalidOperationException("No XAML at " + source)));
                return false;
            }
            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType(xaml.Attribute(XamlLoader.X + "Class").Value));
            page.Source = source;
            // OnNavigatingFrom is not raised before this, so a page cannot cancel leaving as it
            // can on the phone.
            PhoneApplicationPage current = Content as PhoneApplicationPage;
            if (current != null)
            {
                current.OnNavigatedFrom(new NavigationEventArgs(source, page));
                backStack.Push(current);
            }
            Show(page);
            return true;
        }

        /// <summary>
        /// The previous page instance comes back; the current one is dropped.
        /// </summary>
        public void GoBack()
        {
            PhoneApplicationPage previous = backStack.Pop();
            ((PhoneApplicationPage)Content).OnNavigatedFrom(new NavigationEventArgs(previous.Source, previous));
            Show(previous);
        }

        private void Show(PhoneApplicationPage page)
        {
            page.NavigationService = new NavigationService(this);
            Content = page;
            NavigationEventArgs e = new NavigationEventArgs(page.Source, page);
            if (Navigated != null)
                Navigated(this, e);
            page.OnNavigatedTo(e);
            page.RaiseLoaded();
        }
    }
}
