using Sensor.Core;
using Sensor.Properties;

namespace Sensor.Model.Functions {
	/// <summary>
	/// This builder can be used, to create new <see cref="MeasureCircle"/> instances.
	/// </summary>
	public class MeasureCircleBuilder : FunctionBuilder {
		/// <summary>
		/// Initializes a new instance of the <see cref="MeasureCircleBuilder"/> class.
		/// </summary>
        public MeasureCircleBuilder() : 
		base(MeasureCircle.MeasureCircleTypeCode, Resources.FunctionTypeNameMeasureCircle,MeasureCircle.Classes, Resources.fMeasureCircle){}
		
		/// <inheritdoc/>
		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			// isTrackingFunction is not used for this function type.
			return new MeasureCircle(key,parent,this);
		}
	}
}
