/*
 * Formats an integer percentage through a resource pattern, with the value as {0}.
 */
using System;

namespace Sensor.Model
{
    public class PercentFormatter : ValueFormatter<Int32>
    {
        public PercentFormatter()
        {
        }

        /// <summary>
        /// Any extra arguments in args are ignored.
        /// </summary>
        public override String Format(Int32 value, params Object[] args)
        {
            return String.Format(FormatString, value);
        }

        public String FormatString
        {
            get
            {
                return Properties.Resources.PercentFormat;
            }
        }
    }
}
