/*
 * Lists the demo titles once the page has loaded. When the choose button is clicked, it shows the
 * matching demo control inside the demo border.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TelerikSL2010Q2
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            this.Loaded += MainPage_Loaded;
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            var DemoList = new List<string>()
            {
                "RadGridView - Working with Selectors",            
            };

            xDemoSelector.ItemsSource = DemoList;
        }

        private void xChooseButton_Click(object sender, RoutedEventArgs e)
        {
            // Clicking with nothing selected changes nothing.
            if (xDemoSelector.SelectedItem == null)
            {
                return;
            }

            string DemoChoice = xDemoSelector.SelectedItem.ToString();

            switch (DemoChoice)
            {
                // This text must match the list entry exactly, or no case runs and the current
                // demo stays.
                case "RadGridView - Working with Selectors":
                    {
                        // Each click creates a fresh demo, replacing the previous one.
                        xDemoBorder.Child = new Demos.GridSelectors();
                        break;
                    }
            }
        }
    }
}
