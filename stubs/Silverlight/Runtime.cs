// Stand-in for the Silverlight runtime: the members of System.Windows and its namespaces that the
// project's C# and XAML use, and no more.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public FrameworkElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void OnStartup() => Startup?.Invoke(this, new StartupEventArgs());
        internal void OnExit() => Exit?.Invoke(this, EventArgs.Empty);
        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) => UnhandledException?.Invoke(this, e);
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class DependencyObject
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class FrameworkElement : DependencyObject
    {
        internal Dictionary<string, object> NameScope;
        internal bool IsLive;

        public string Name { get; set; }
        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Only an element given a name scope by XamlLoader.Load finds names here, and any other
        /// element returns null. Silverlight searches the namescope that the element belongs to.
        /// </summary>
        public object FindName(string name) => NameScope != null && NameScope.TryGetValue(name, out var element) ? element : null;

        /// <summary>The elements inside this one in the tree, and the text that this one shows.</summary>
        internal virtual IEnumerable<FrameworkElement> VisualChildren => Enumerable.Empty<FrameworkElement>();
        internal virtual string Shows => null;

        /// <summary>Entering the live tree raises Loaded on this element, then on each element inside it.</summary>
        internal void Load()
        {
            IsLive = true;
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (var child in VisualChildren.ToList())
            {
                child.Load();
            }
        }
    }

    [ContentProperty("Setters")]
    public class Style
    {
        public Type TargetType { get; set; }
        public List<Setter> Setters { get; } = new List<Setter>();

        /// <summary>
        /// Lists the setters, where Silverlight's Style keeps object's ToString and gives the type
        /// name.
        /// </summary>
        public override string ToString() => string.Join(" ", Setters.Select(s => s.Property + "=" + s.Value));
    }

    public class Setter
    {
        public string Property { get; set; }
        public object Value { get; set; }
    }

    public class DataTemplate
    {
    }
}

namespace System.Windows.Controls
{
    [ContentProperty("Content")]
    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }
        internal override IEnumerable<FrameworkElement> VisualChildren => new[] { Content }.OfType<FrameworkElement>();
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
        internal override IEnumerable<FrameworkElement> VisualChildren => Children;
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        private FrameworkElement child;

        public FrameworkElement Child
        {
            get { return child; }
            set
            {
                child = value;
                if (IsLive && value != null)
                {
                    value.Load();
                }
            }
        }

        internal override IEnumerable<FrameworkElement> VisualChildren => new[] { Child }.OfType<FrameworkElement>();
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        internal override string Shows => Text;
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class Binding
    {
        public Binding(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}

namespace System.Windows.Markup
{
    /// <summary>Names the property that an element's XAML content goes into.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();

        /// <summary>
        /// Returns nothing and runs the action only when Plugin drains the queue, where Silverlight
        /// returns a DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action action) => Queue.Enqueue(action);
    }
}

namespace System.Windows.Browser
{
    /// <summary>The page's script engine is not rebuilt: Eval writes the script to standard error.</summary>
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            // Always null, where Silverlight returns the script's result.
            return null;
        }
    }
}
