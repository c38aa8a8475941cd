/*
 * Creates a new CalibrationCircle for each request, registered under its type code, class list and
 * two resources; isTrackingFunction is ignored.
 */
using Sensor.Core;
using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
	public class CalibrationCircleBuilder : FunctionBuilder
	{
		public CalibrationCircleBuilder()
			: base(CalibrationCircle.CalibrationCircleTypeCode, Resources.FunctionTypeNameMeasureCircle, CalibrationCircle.Classes, Resources.fMeasureCircle) { }

		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			return new CalibrationCircle(key, parent, this);
		}
	}
}
