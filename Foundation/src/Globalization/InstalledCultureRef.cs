using System.Globalization;

using Foundation.Properties;


namespace Foundation.Globalization
    {
    /// <summary>
    /// Provides a special <see cref="CultureRef"/> to refer to the default
    /// installed culture.
    /// </summary>
    public class InstalledCultureRef : CultureRef
        {
        /// <summary>
        /// Initializes a new instance of <see cref="InstalledCultureRef"/>.
        /// </summary>
        public InstalledCultureRef()
        : base(CultureInfo.InvariantCulture)
            {
            }


        /// <summary>
        /// Gets a string that describes this installed culture.
        /// </summary>
        public override string Name
            {
            // The invariant culture is only a placeholder here; the display text comes from
            // resources rather than from the culture.
            get { return Resources.SameAsWindows; }
            }
        }
    }
