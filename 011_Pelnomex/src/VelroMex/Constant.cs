namespace VelroMex
{
    /// <summary>
    /// Declared in namespace VelroMex, so refer to it there rather than under ShellLib.
    /// </summary>
    public delegate void GroupColumnChangedEventHandler(MyListViewEventArgs e);

}
