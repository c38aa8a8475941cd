/*
 * Supplies the corner type code, classes and two resource entries to FunctionBuilder and builds
 * Corner functions, ignoring isTrackingFunction.
 */
using Sensor.Properties;

namespace Sensor.Model.Functions
{
	public class CornerBuilder : FunctionBuilder
	{
		public CornerBuilder() : base(Corner.CornerTypeCode, 
			Resources.FunctionTypeNameCorner, 
			Corner.Classes, 
			Resources.fLocateCorner) { }

		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			return new Corner(key, parent, this);
		}
	}
}
