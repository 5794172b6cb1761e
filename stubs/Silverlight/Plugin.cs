// Stand-in for the Silverlight plug-in that hosts an app: it creates the app's Application class,
// raises Startup, puts RootVisual into the live tree and prints the tree, one line an element.
// Each input line ("select <name> <index>" or "click <name>") raises the matching event, runs the
// queued Dispatcher work and prints the tree again; at the end of input it raises Exit.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Telerik.Windows.Controls;

namespace Silverlight
{
    public class Plugin
    {
        private readonly TextWriter output;

        public Plugin(Assembly xap, TextWriter output)
        {
            this.output = output;
            App = (Application)Activator.CreateInstance(xap.GetTypes().Single(t => t.IsSubclassOf(typeof(Application))));
            Raise(() =>
            {
                App.OnStartup();
                App.RootVisual.Load();
            });
        }

        public Application App { get; }

        public static void Main(string[] args)
        {
            var plugin = new Plugin(Assembly.LoadFrom(args[0]), Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                plugin.Type(line);
            }
            plugin.App.OnExit();
        }

        public void Type(string line)
        {
            string[] words = line.Split(' ');
            object element = App.RootVisual.FindName(words[1]);
            Raise(() =>
            {
                if (words[0] == "select")
                {
                    var comboBox = (RadComboBox)element;
                    comboBox.SelectedItem = comboBox.ItemsSource.Cast<object>().ElementAt(int.Parse(words[2]));
                }
                else if (words[0] == "click")
                {
                    ((RadButton)element).OnClick();
                }
            });
        }

        /// <summary>Runs an event, then the queued Dispatcher work, each handing an escaping exception to the app; then prints the tree.</summary>
        private void Raise(Action raise)
        {
            var queue = Deployment.Current.Dispatcher.Queue;
            Guard(raise);
            while (queue.Count > 0)
            {
                Guard(queue.Dequeue());
            }
            Print(App.RootVisual, "");
        }

        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var e = new ApplicationUnhandledExceptionEventArgs(exception);
                App.OnUnhandledException(e);
                if (!e.Handled)
                {
                    throw;
                }
            }
        }

        private void Print(FrameworkElement element, string indent)
        {
            output.WriteLine(indent + element.GetType().Name + (element.Name == null ? "" : " " + element.Name) + (element.Shows == null ? "" : ": " + element.Shows));
            foreach (var child in element.VisualChildren)
            {
                Print(child, indent + "  ");
            }
        }
    }
}
