// Stand-in for Silverlight's XAML reader behind Application.LoadComponent: builds the object tree
// of an embedded .xaml onto its component. Attributes and elements that name no member of the
// stand-ins (layout and look: Margin, Grid.Row, RowDefinitions, ...) are passed over.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    internal class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly Dictionary<string, string[]> ClrNamespaces = new Dictionary<string, string[]>
        {
            ["http://schemas.microsoft.com/winfx/2006/xaml/presentation"] = new[] { "System.Windows", "System.Windows.Controls" },
            ["http://schemas.telerik.com/2008/xaml/presentation"] = new[] { "Telerik.Windows.Controls", "Telerik.Windows.Controls.GridView" },
        };

        private readonly object root;
        private readonly Dictionary<string, object> names = new Dictionary<string, object>();
        private readonly List<object> building = new List<object>();

        private XamlLoader(object root)
        {
            this.root = root;
        }

        public static void Load(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString.Split(";component/")[1];
            using var stream = component.GetType().Assembly.GetManifestResourceStream(path);
            var loader = new XamlLoader(component);
            loader.Fill(component, XElement.Load(stream));
            if (component is FrameworkElement element)
            {
                element.NameScope = loader.names;
            }
        }

        private Type TypeOf(XName name)
        {
            string ns = name.NamespaceName;
            if (ns.StartsWith("clr-namespace:"))
            {
                string[] parts = ns.Substring(14).Split(";assembly=");
                string typeName = parts[0] + "." + name.LocalName;
                return parts.Length > 1 ? Type.GetType(typeName + ", " + parts[1]) : root.GetType().Assembly.GetType(typeName);
            }
            return ClrNamespaces[ns].Select(n => typeof(XamlLoader).Assembly.GetType(n + "." + name.LocalName)).First(t => t != null);
        }

        private object Create(XElement element)
        {
            Type type = TypeOf(element.Name);
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
            }
            object created = Activator.CreateInstance(type);
            Fill(created, element);
            return created;
        }

        private void Fill(object target, XElement element)
        {
            building.Add(target);
            Type type = target.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                if (name == "Name" && (attribute.Name.Namespace == X || attribute.Name.Namespace == XNamespace.None))
                {
                    names[attribute.Value] = target;
                }
                else if (attribute.Name.Namespace != XNamespace.None)
                {
                    continue;
                }
                EventInfo handled = type.GetEvent(name);
                PropertyInfo property = type.GetProperty(name);
                if (handled != null)
                {
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, root, attribute.Value));
                }
                else if (property != null)
                {
                    property.SetValue(target, Value(attribute.Value, property.PropertyType, element));
                }
            }
            foreach (var child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    Put(target, type.GetProperty(name.Substring(name.IndexOf('.') + 1)), child.Elements());
                }
                else
                {
                    Put(target, type.GetProperty(type.GetCustomAttribute<ContentPropertyAttribute>().Name), new[] { child });
                }
            }
            building.Remove(target);
        }

        /// <summary>Adds the elements to a collection or dictionary property, else sets the property to the one element.</summary>
        private void Put(object target, PropertyInfo property, IEnumerable<XElement> elements)
        {
            object current = property?.GetValue(target);
            foreach (var element in elements)
            {
                if (current is IDictionary dictionary)
                {
                    dictionary.Add((string)element.Attribute(X + "Key"), Create(element));
                }
                else if (current is IList list)
                {
                    list.Add(Create(element));
                }
                else if (property != null)
                {
                    property.SetValue(target, Create(element));
                }
            }
        }

        private object Value(string text, Type type, XElement element)
        {
            if (text.StartsWith("{Binding "))
            {
                // Only the form {Binding name} is read: the text between "{Binding " and the
                // closing brace becomes the path. So {Binding Path=Name} gives the path
                // "Path=Name", which Silverlight would read as Name.
                return new Binding(text.Substring(9, text.Length - 10));
            }
            if (text.StartsWith("{StaticResource "))
            {
                string key = text.Substring(16, text.Length - 17);
                // Looks only in the Resources of elements still being filled, innermost first, and
                // throws when none has the key. Silverlight also searches Application.Resources.
                return building.OfType<FrameworkElement>().Reverse().Select(e => e.Resources.GetValueOrDefault(key)).First(r => r != null);
            }
            if (type == typeof(Type))
            {
                string[] parts = text.Split(':');
                return TypeOf(element.GetNamespaceOfPrefix(parts[0]) + parts[1]);
            }
            // Text for an enum property throws here, because ChangeType has no conversion from
            // string to an enum, whereas Silverlight's parser takes the member's name.
            return type == typeof(object) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
