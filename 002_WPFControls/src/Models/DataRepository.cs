namespace WPFControls.Models
{
    /// <summary>
    /// The source the presenter is given; the table's rows come from its host, through InsertRow
    /// and the other row calls.
    /// </summary>
    public class DataRepository
    {
    }
}
