using System;

namespace Sensor.Model
{
    public class DegreeFormatter : ValueFormatter<Int32>
    {
        public DegreeFormatter()
        {
        }

        /// <summary>
        /// Formats an angle given in hundredths of a degree.
        /// </summary>
        public override String Format(Int32 value, params Object[] args)
        {
            return String.Format(FormatString, value / 100.0);
        }

        public String FormatString
        {
            get
            {
                return Properties.Resources.DegreeFormat;
            }
        }
    }
}
