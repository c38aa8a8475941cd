using System;

namespace Sensor.Model
{

	/// <summary>
	/// Reference to a function, keeps track of the function key, function type code and whether its a tracking function
	/// </summary>
	public class FunctionReference
	{
		/// <summary>
		/// Key, type code and tracking flag are fixed at construction; FunctionFactory reads all
		/// three to pick a builder and build the function.
		/// </summary>
		private short key;
		/// <summary>
		/// Looked up first among the registered builders, then among the universal function types
		/// of the sensor.
		/// </summary>
		private short typeCode;
		private bool isTrackingFunction;

		/// <summary>
		/// Gets the function key.
		/// </summary>
		/// <value>The key.</value>
		public short Key
		{
			get { return key; }
		}

		/// <summary>
		/// Gets the function type code.
		/// </summary>
		/// <value>The type code.</value>
		public short TypeCode
		{
			get { return typeCode; }
		}

		/// <summary>
		/// Gets a value indicating whether this function is a tracking function.
		/// </summary>
		/// <value><c>true</c> if this instance is tracking function; otherwise, <c>false</c>.</value>
		public bool IsTrackingFunction
		{
			get { return isTrackingFunction; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Sensor.FunctionReference"/> class.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="typeCode">Type code.</param>
		/// <param name="isTrackingFunction">If set to <c>true</c> is tracking function.</param>
		public FunctionReference(short key, short typeCode, bool isTrackingFunction)
		{
			this.key = key;
			this.typeCode = typeCode;
			this.isTrackingFunction = isTrackingFunction;
		}

	}
}
