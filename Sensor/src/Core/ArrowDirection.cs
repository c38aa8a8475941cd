namespace Sensor.Core
{
    /// <summary>
    /// Indicates the direction of an arrow on a path geometry element.
    /// </summary>
    /// <remarks>Arrow resides somewhere on a border of a parent, its direction being aligned with one of the parent
    /// element dimension (either horizontal corresponding to height or vertical, which corresponds to width).
    /// If the direction of arrow is inside to outside, the arrowhead would be pointing in a direction either positive 
    /// horizontally (left to right), or negative vertically (from bottom to top). By negative/positive we mean 
    /// coordinate system values.</remarks>  
    public enum ArrowDirection : short
    {
        /// <summary>
        /// The values are signed, so they can be used as sign multipliers along a coordinate axis.
        /// </summary>
        insideToOutside = 1,
        outsideToInside = -1
    };
}
