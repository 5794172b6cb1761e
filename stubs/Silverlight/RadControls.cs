// Stand-in for RadControls for Silverlight: the controls and selectors that the project's C# and
// XAML use. RadGridView does the grid's real work: a row per item, a cell per column, and the
// styles that its selectors pick.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadComboBox : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }
        public object SelectedItem { get; set; }

        internal override string Shows => "[" + string.Join(", ", ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>()) + "]"
            + (SelectedItem == null ? "" : " selected: " + SelectedItem);
    }

    public class RadButton : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
        internal override string Shows => Content?.ToString();
    }

    public class RadGridView : FrameworkElement
    {
        private IEnumerable itemsSource;
        private List<GridViewRow> rows = new List<GridViewRow>();

        public List<GridViewDataColumn> Columns { get; } = new List<GridViewDataColumn>();
        public StyleSelector RowStyleSelector { get; set; }
        public StyleSelector CellStyleSelector { get; set; }

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                // Rows are built once, when ItemsSource is set, and setting null throws here. The
                // real grid accepts null and follows later changes to a collection that reports
                // them.
                rows = value.Cast<object>().Select(item => new GridViewRow(this, item)).ToList();
            }
        }

        internal override IEnumerable<FrameworkElement> VisualChildren => rows;
        internal override string Shows => string.Join(" | ", Columns.Select(c => c.Header));
    }

    public class GridViewDataColumn
    {
        public Binding DataMemberBinding { get; set; }
        public object Header { get; set; }
    }

    public class StyleSelector
    {
        public virtual Style SelectStyle(object item, DependencyObject container) => null;
    }

    public class DataTemplateSelector
    {
        public virtual DataTemplate SelectTemplate(object item, DependencyObject container) => null;
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : FrameworkElement
    {
        internal GridViewRow(RadGridView grid, object item)
        {
            Item = item;
            Style = grid.RowStyleSelector?.SelectStyle(item, this);
            Cells = grid.Columns.Select(column => new GridViewCell(grid, column, item)).ToList();
        }

        public object Item { get; }
        public Style Style { get; }
        public List<GridViewCell> Cells { get; }

        internal override string Shows => (Style == null ? "" : "{" + Style + "} ") + string.Join(" | ", Cells);
    }

    public class GridViewCell : DependencyObject
    {
        internal GridViewCell(RadGridView grid, GridViewDataColumn column, object item)
        {
            Column = column;
            string path = column.DataMemberBinding?.Path;
            // A binding path that names no property throws here, while in Silverlight a failing
            // binding leaves the cell empty without throwing.
            Value = path == null ? null : item.GetType().GetProperty(path).GetValue(item);
            Style = grid.CellStyleSelector?.SelectStyle(item, this);
        }

        public GridViewDataColumn Column { get; }
        public object Value { get; }
        public Style Style { get; }

        public override string ToString() => Value + (Style == null ? "" : " {" + Style + "}");
    }
}
