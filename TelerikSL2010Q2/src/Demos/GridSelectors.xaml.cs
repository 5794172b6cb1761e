/*
 * Demo page that builds 500 BigClass rows once it has loaded and binds that one collection to
 * three grids, named for no selectors, row selectors and cell selectors. BigClass is a plain
 * property bag whose values feed those grids and the converter that the selectors use.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace TelerikSL2010Q2.Demos
{
    public partial class GridSelectors : UserControl
    {
        public ObservableCollection<BigClass> myCollection;

        public GridSelectors()
        {
            InitializeComponent();
            this.Loaded += GridSelectors_Loaded;
        }

        private void GridSelectors_Loaded(object sender, RoutedEventArgs e)
        {
            myCollection = new ObservableCollection<BigClass>();
            for (int i = 0; i < 500; i++)
            {
                // The adate value counts forward i days from today. For bigint, multiples of 3
                // give i*12 and other rows give i-40 (i=3 gives 36, i=4 gives -36). Only multiples
                // of 3 from 42 up exceed 500 (42 gives 504, 39 gives 468), because the largest
                // value from other rows is 499-40=459.
                myCollection.Add(
                    new BigClass
                    {
                        id = i,
                        name = "Person " + i,
                        adate = DateTime.Today.AddDays(i),
                        bigint = (i%3==0) ? (i*12) : (i-40),
                        isforreal = i % 5 == 0
                    });
            }

            // All three grids share the same collection instance, so any later change to it shows
            // in every grid.
            xRadGridNoSelectors.ItemsSource = myCollection;
            xRadGridRowSelectors.ItemsSource = myCollection;
            xRadGridCellSelectors.ItemsSource = myCollection;
        }
    }

    public class BigClass
    {
        private int _id;
        private string _name;
        private DateTime _adate;
        private bool _isforreal;
        private int _bigint;

        public int id { get { return _id; } set { _id = value; } }
        public string name { get { return _name; } set { _name = value; } }
        public DateTime adate { get { return _adate; } set { _adate = value; } }
        public bool isforreal { get { return _isforreal; } set { _isforreal = value; } }
        public int bigint { get { return _bigint; } set { _bigint = value; } }
    }
}
