using System.Data;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFControls.Interfaces;
using WPFControls.Models;
using WPFControls.Presenters;
using Xceed.Wpf.DataGrid;
using System.Media;
using Xceed.Wpf.DataGrid.Views;
using Xceed.Wpf.DataGrid.Converters;

namespace WPFControls
{
    public partial class DataTable : UserControl, IDDDataTable
    {
    }
}
