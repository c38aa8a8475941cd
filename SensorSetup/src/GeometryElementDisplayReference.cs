using System;
using Sensor.Core;

namespace Sensor.Forms
{
	/// <summary>
	/// Provides a reference to a <see cref="Sensor.Core.GeometryElementBuilder"/> for display.
	/// </summary>
	public class GeometryElementDisplayReference
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GeometryElementDisplayReference"/> class.
		/// </summary>
		/// <param name="builder">A <see cref="Sensor.Core.GeometryElementBuilder"/> object
		/// specifying the geometry element for display.</param>
		/// <exception cref="ArgumentNullException">If builder is null.</exception>
		public GeometryElementDisplayReference(GeometryElementBuilder builder)
		{
			// Rejected here so ElementBuilder and ToString never see a null builder.
			if (builder == null)
				throw new ArgumentNullException("builder");
			elementBuilder = builder;
		}

		/// <summary>
		/// Gets a reference to the <see cref="Sensor.Core.GeometryElementBuilder"/> instance.
		/// </summary>
		public GeometryElementBuilder ElementBuilder
		{
			get { return elementBuilder; }
		}

		///<summary>
		///Returns a <see cref="String"/> representing the current object.
		///</summary>
		///<returns>A <see cref="String"/> that is the type name of the geometry element.</returns>
		public override string ToString()
		{
			// The type name is what list and combo controls show for this item.
			return ElementBuilder.TypeName;
		}

		private readonly GeometryElementBuilder elementBuilder;
	}
}
