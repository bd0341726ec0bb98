/*
 * Stand-in for the Silverlight XAML parser behind Application.LoadComponent: builds a view's element
 * tree on its component from the XAML embedded in the component's assembly.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string ClrNamespace = "clr-namespace:";

        /// <summary>
        /// Reads the XAML embedded in the assembly under that path, or null when there is none.
        /// </summary>
        internal static XElement Read(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                return stream == null ? null : XDocument.Load(stream).Root;
            }
        }

        internal static void Load(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            XElement root = Read(Assembly.Load(parts[0]), parts[1]);
            if (root == null)
                throw new IOException("No XAML resource " + resourceLocator);
            Fill(component, root, component);
        }

        private static void Fill(object target, XElement element, object component)
        {
            // Attribute values are taken as literal text: markup extensions such as {Binding} or
            // {StaticResource} are not evaluated, unlike in Silverlight.
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    ((FrameworkElement)component).Names[attribute.Value] = target;
                }
                else if (attribute.Name.Namespace == XNamespace.None)
                {
                    Set(target, attribute.Name.LocalName, attribute.Value, component);
                }
            }

            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    object item = Create(child, component);
                    if (target is Panel)
                        ((Panel)target).Children.Add((UIElement)item);
                    else
                        ((ContentControl)target).Content = item;
                    continue;
                }

                // A property element: its children fill that collection, or the one child is its value.
                PropertyInfo property = target.GetType().GetProperty(child.Name.LocalName.Substring(dot + 1));
                IList list = property.GetValue(target) as IList;
                foreach (XElement value in child.Elements())
                {
                    if (list != null)
                        list.Add(Create(value, component));
                    else
                        property.SetValue(target, Create(value, component));
                }
            }
        }

        private static object Create(XElement element, object component)
        {
            object created = Activator.CreateInstance(FindType(element.Name));
            Fill(created, element, component);
            return created;
        }

        private static Type FindType(XName name)
        {
            // Any assembly= part of a clr-namespace is ignored and every loaded assembly is
            // searched, the first match winning; the default namespace maps only to these two CLR
            // namespaces.
            string[] namespaces = name.NamespaceName.StartsWith(ClrNamespace)
                ? new[] { name.NamespaceName.Substring(ClrNamespace.Length).Split(';')[0] }
                : new[] { "System.Windows.Controls", "System.Windows" };
            foreach (string ns in namespaces)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType(ns + "." + name.LocalName);
                    if (type != null)
                        return type;
                }
            }
            // Parse errors come out as this and other plain reflection exceptions, not as
            // Silverlight's XamlParseException.
            throw new TypeLoadException("Unknown XAML element " + name);
        }

        /// <summary>
        /// An attribute hooks an event to the component's method of that name, or sets a property.
        /// </summary>
        private static void Set(object target, string name, string value, object component)
        {
            EventInfo e = target.GetType().GetEvent(name);
            if (e != null)
            {
                MethodInfo handler = component.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, handler));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
                throw new MissingMemberException(target.GetType().Name, name);
            property.SetValue(target, Convert(value, property.PropertyType));
        }

        private static object Convert(string value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(Thickness))
            {
                // Exactly four comma-separated numbers are needed; Silverlight also accepts one or
                // two values, which here fail with an IndexOutOfRangeException.
                double[] v = value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Thickness(v[0], v[1], v[2], v[3]);
            }
            if (type == typeof(ImageSource))
                return new BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
            if (type == typeof(Uri))
                return new Uri(value, UriKind.RelativeOrAbsolute);
            if (type == typeof(object))
                return value;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
