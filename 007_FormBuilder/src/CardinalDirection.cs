namespace FormBuilder
{
    /// <summary>
    /// The edge or corner of a control that a resize drags; None for a move.
    /// </summary>
    public enum CardinalDirection
    {
        N,
        NE,
        E,
        SE,
        S,
        SW,
        W,
        NW,
        None
    }
}
