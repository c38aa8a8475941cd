/*
 * Formats a position and its two unit values through a resource pattern.
 */
using System;

namespace Sensor.Model
{
    public class PositionFormatter : ValueFormatter<Sensor.Core.Position>
    {
        public PositionFormatter()
        {
        }

        public override String Format(Sensor.Core.Position value, params Object[] args)
        {
            // args must hold at least two boxed Single values; a shorter array or another boxed
            // type fails here. The pattern gets X, Y, xUnit, yUnit as {0} to {3}.
            Single xUnit = (Single)args[0];
            Single yUnit = (Single)args[1];

            return String.Format(FormatString, value.X, value.Y, xUnit, yUnit);
        }

        public String FormatString
        {
            get
            {
                return Properties.Resources.PositionFormat;
            }
        }
    }
}
