using System.Collections.Generic;

namespace WPFControls.Models
{
    /// <summary>
    /// One row of the table: a cell for each column, bound to the grid as Cells[i].
    /// </summary>
    public class Apt_info
    {
        public IList<DTCell> Cells { get; set; } = new List<DTCell>();
    }
}
