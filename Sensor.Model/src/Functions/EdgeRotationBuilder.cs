/*
 * Supplies the edge rotation type code, classes and two resource entries to FunctionBuilder and
 * builds EdgeRotation functions, ignoring isTrackingFunction.
 */
using Sensor.Properties;

namespace Sensor.Model.Functions
{
	public class EdgeRotationBuilder : FunctionBuilder
	{
		public EdgeRotationBuilder() : base(EdgeRotation.EdgeRotationTypeCode, 
			Resources.FunctionTypeNameEdgeRotation, 
			EdgeRotation.Classes, 
			Resources.fEdgeRotation) { }

		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			return new EdgeRotation(key, parent, this);
		}
	}
}
