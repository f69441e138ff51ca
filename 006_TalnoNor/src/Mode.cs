namespace TalnoNor
{
    /// <summary>
    /// Waiting is set during device, resolution and frame-rate changes, so a click on btnStart in
    /// that window matches neither branch and does nothing.
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// várás üzenet fájlcsere miatt...
        /// </summary>
        Waiting = -1,
        /// <summary>
        /// Indítás
        /// </summary>
        Start = 0,
        /// <summary>
        /// fotó
        /// </summary>
        Snap = 1
    }
}
