using Sensor.Core;
using Sensor.Properties;

namespace Sensor.Model.Functions {
	/// <summary>
	/// This builder can be used, to create new <see cref="PixelCount"/> instances.
	/// </summary>
	public class PixelCountBuilder : FunctionBuilder {
		/// <summary>
		/// Initializes a new instance of the <see cref="PixelCountBuilder"/> class.
		/// </summary>
        public PixelCountBuilder() : 
		base(PixelCount.PixelCountTypeCode, Resources.FunctionTypeNamePixelCount, PixelCount.Classes, Resources.fPixelCount){}
		
		/// <inheritdoc/>
		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			// isTrackingFunction is not used for this function type.
			return new PixelCount(key, parent, this);
		}
	}
}
