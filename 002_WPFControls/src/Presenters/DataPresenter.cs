using System.Collections.ObjectModel;
using WPFControls.Models;
using Xceed.Wpf.DataGrid;

namespace WPFControls.Presenters
{
    /// <summary>
    /// The table's rows and the grid's view over them. The view makes no item properties of its
    /// own: SetColCount adds one for each column.
    /// </summary>
    public class DataPresenter
    {
        public DataPresenter(DataTable table, DataRepository repository)
        {
            Apt_Info_View = new ObservableCollection<Apt_info>();
            // Neither item properties nor detail relations are made from Apt_info: its list
            // Cells would become a detail of every row.
            dataGridCollectionView = new DataGridCollectionView(Apt_Info_View, typeof(Apt_info), false, false);
        }

        public ObservableCollection<Apt_info> Apt_Info_View { get; }

        public DataGridCollectionView dataGridCollectionView { get; }
    }
}
