using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WPFControls.Models
{
    /// <summary>
    /// One row of the table: a cell for each column, bound to the grid as Cells[i], and the row's
    /// height (NaN: as its cells need), bound to its row.
    /// </summary>
    public class Apt_info : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public IList<DTCell> Cells { get; set; } = new List<DTCell>();

        private Double height = Double.NaN;

        public Double Height
        {
            get { return height; }
            set
            {
                height = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Height"));
            }
        }
    }
}
