using System.Globalization;

namespace Foundation.Globalization
    {
    /// <summary>
    /// Helps us display culture information to the end-user.
    /// </summary>
    public class CultureRef
        {
        /// <summary>
        /// Creates an instance of the <see cref="CultureRef"/> class.
        /// </summary>
        /// <param name="culture">The culture to base this instance on.</param>
        public CultureRef(CultureInfo culture)
            {
            // A null culture is accepted, but Name then throws.
            this.culture = culture;
            }

        /// <summary>
        /// Gets the culture that serves as the basis for this CultureRef.
        /// </summary>
        public CultureInfo Culture
            {
            get { return culture; }
            }

        /// <summary>
        /// Gets the name of the culture to be shown to the user.
        /// </summary>
        public virtual string Name
            {
            // The name is given in the culture's own language.
            get { return culture.NativeName; }
            }


        /// <summary>the common culture</summary>
        private CultureInfo culture;
        }
    }
