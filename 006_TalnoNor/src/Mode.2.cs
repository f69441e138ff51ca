namespace TalnoNor
{
    /// <summary>
    /// Capture modes; Snap is the zero value, so default(Mode) is Snap.
    /// </summary>
    public enum Mode
    {
        Snap,
        Waiting,
        Start
    }

}
