// Stand-in for Xceed's WPF DataGrid and Toolkit (outside code that no registry serves), with only
// the types and members 002_WPFControls uses. It keeps the grid's model: the columns made from
// the collection view's item properties, their widths and visibility, the current column and item.
// Rows are the ItemsControl's own containers; the cells of a row are not drawn one by one (a grid
// renderer is not rebuilt). The child window is a content control shown and hidden in place at
// Left, Top. WPF does not run on this machine, so this is compiled only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid.Views")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.DataGrid
{
    /// <summary>
    /// A column width; a double converts to it.
    /// </summary>
    public struct ColumnWidth
    {
        public ColumnWidth(double value)
        {
            Value = value;
        }

        public double Value { get; }

        public static implicit operator ColumnWidth(double value)
        {
            return new ColumnWidth(value);
        }
    }

    public class ColumnBase : DependencyObject
    {
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(
            "Width", typeof(ColumnWidth), typeof(ColumnBase), new PropertyMetadata(new ColumnWidth(125)));

        public ColumnWidth Width
        {
            get { return (ColumnWidth)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        public double MinWidth { get; set; }
        public double MaxWidth { get; set; } = double.PositiveInfinity;

        /// <summary>
        /// The width kept within MinWidth and MaxWidth.
        /// </summary>
        public double ActualWidth
        {
            get { return Math.Min(Math.Max(Width.Value, MinWidth), MaxWidth); }
        }

        public bool Visible { get; set; } = true;
        public TextTrimming TextTrimming { get; set; }
        public object Title { get; set; }
        public string FieldName { get; set; }

        /// <summary>
        /// The column's place in its grid's Columns.
        /// </summary>
        public int Index { get; internal set; } = -1;
    }

    public class Column : ColumnBase
    {
    }

    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            for (int i = 0; i < Count; i++)
                this[i].Index = i;
            base.OnCollectionChanged(e);
        }
    }

    /// <summary>
    /// A field of the rows: its name, the path of its value in an item, and the value's type.
    /// </summary>
    public class DataGridItemProperty
    {
        public DataGridItemProperty(string name, string valuePath, Type dataType)
        {
            Name = name;
            ValuePath = valuePath;
            DataType = dataType;
        }

        public string Name { get; }
        public string ValuePath { get; }
        public Type DataType { get; }
    }

    /// <summary>
    /// A view over a list of items with the item properties that make the grid's columns: one for
    /// each public property of the item type when asked to make them. Detail relations (lists
    /// shown under a row) are not kept here.
    /// </summary>
    public class DataGridCollectionView : ListCollectionView
    {
        public DataGridCollectionView(IEnumerable collection, Type itemType, bool autoCreateItemProperties, bool autoCreateDetailDescriptions)
            : base((IList)collection)
        {
            if (autoCreateItemProperties)
                foreach (var property in itemType.GetProperties())
                    ItemProperties.Add(new DataGridItemProperty(property.Name, property.Name, property.PropertyType));
        }

        public ObservableCollection<DataGridItemProperty> ItemProperties { get; } = new ObservableCollection<DataGridItemProperty>();
    }

    public class DataGridControl : ItemsControl
    {
        public bool ReadOnly { get; set; }
        public ColumnCollection Columns { get; } = new ColumnCollection();
        public Views.TableView View { get; set; } = new Views.TableView();
        public ColumnBase CurrentColumn { get; set; }
        public object CurrentItem { get; set; }

        public DependencyObject GetContainerFromIndex(int index)
        {
            return ItemContainerGenerator.ContainerFromIndex(index);
        }

        /// <summary>
        /// Each item property added to the view becomes a column of the same name.
        /// </summary>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            DataGridCollectionView view = newValue as DataGridCollectionView;
            if (view == null)
                return;
            foreach (DataGridItemProperty property in view.ItemProperties)
                Columns.Add(new Column { FieldName = property.Name, Title = property.Name });
            view.ItemProperties.CollectionChanged += (sender, e) =>
            {
                if (e.NewItems != null)
                    foreach (DataGridItemProperty property in e.NewItems)
                        Columns.Add(new Column { FieldName = property.Name, Title = property.Name });
            };
        }
    }

    public class Cell : ContentControl
    {
        public ColumnBase ParentColumn { get; set; }
    }

    public class DataCell : Cell
    {
    }

    public class ColumnManagerCell : Cell
    {
    }

    public class DataRow : Control
    {
        public List<Cell> Cells { get; } = new List<Cell>();
    }
}

namespace Xceed.Wpf.DataGrid.Views
{
    /// <summary>
    /// The grid's table layout; the first FixedColumnCount visible columns do not scroll. The
    /// lines between cells are drawn with the two grid-line brushes.
    /// </summary>
    public class TableView
    {
        public int FixedColumnCount { get; set; }
        public Brush HorizontalGridLineBrush { get; set; }
        public Brush VerticalGridLineBrush { get; set; }
    }
}

namespace Xceed.Wpf.DataGrid.Converters
{
    /// <summary>
    /// The namespace the control imports; none of its converters is used.
    /// </summary>
    internal static class Namespace
    {
    }
}

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A window drawn inside its parent at Left, Top: hidden until Show, hidden again by Close.
    /// </summary>
    public class ChildWindow : ContentControl
    {
        public ChildWindow()
        {
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
            Visibility = Visibility.Collapsed;
        }

        public Visibility CloseButtonVisibility { get; set; }
        public Brush WindowBorderBrush { get; set; }
        public Brush WindowBackground { get; set; }
        public Thickness WindowBorderThickness { get; set; }
        public Thickness WindowThickness { get; set; }
        public WindowStyle WindowStyle { get; set; }

        public double Left
        {
            get { return Margin.Left; }
            set { Margin = new Thickness(value, Margin.Top, 0, 0); }
        }

        public double Top
        {
            get { return Margin.Top; }
            set { Margin = new Thickness(Margin.Left, value, 0, 0); }
        }

        public void Show()
        {
            Visibility = Visibility.Visible;
        }

        public void Close()
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
