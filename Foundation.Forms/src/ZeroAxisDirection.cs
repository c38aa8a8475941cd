namespace Foundation.Forms
{
    /// <summary>
    /// The values run clockwise from Up = 0, so their order matters.
    /// </summary>
    public enum ZeroAxisDirection
    {
        Up = 0,
        Right,
        Down,
        Left,
        /// <summary>Another name for Up.</summary>
        North = Up
    }
}
