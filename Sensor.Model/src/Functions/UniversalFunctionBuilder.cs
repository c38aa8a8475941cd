using Sensor.Core;
using Sensor.Properties;

namespace Sensor.Model.Functions {
	/// <summary>
	/// This builder can be used, to create new <see cref="UniversalFunction"/> instances.
	/// </summary>
	public class UniversalFunctionBuilder : FunctionBuilder {
		/// <summary>
		/// Initializes a new instance of the <see cref="UniversalFunctionBuilder"/> class.
		/// </summary>
		/// <param name="typeCode">The type code of the function type.</param>
		/// <param name="typeName">The name of the tool.</param>
        public UniversalFunctionBuilder(short typeCode, string typeName) : 
		base(typeCode, typeName,UniversalFunction.Classes, Resources.fFunction){}
		
		/// <inheritdoc/>
		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			// The builder passes its own type name, so every function it builds reports the name
			// given to the builder.
			return new UniversalFunction(key,parent,this.TypeName, this);
		}
	}
}
