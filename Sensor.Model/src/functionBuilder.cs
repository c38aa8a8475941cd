using System;
using System.Collections.Generic;
using System.Drawing;

namespace Sensor.Model
{

	/// <summary>
	/// Builds functions of a given type
	/// </summary>
	public abstract class FunctionBuilder
	{
		private short typeCode;
		private string typeName;
		/// <summary>
		/// Stored as passed, not copied, so changes the caller makes to this list show through
		/// Classes.
		/// </summary>
		private List<FunctionClass> classes;
		private Image icon;

		/// <summary>
		/// Builds the function.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="isTrackingFunction">If set to <c>true</c> the function is a tracking function.</param>
		/// <param name="parent">Parent.</param>
		/// <returns>The function built</returns>
		/// <exception cref="ParserErrorException">If there is an error in the XML file or in an argument type</exception>
		/// <exception cref="LicenseException">If the function license is illegal</exception>
		public abstract Function BuildFunction(short key, bool isTrackingFunction, Program parent);

		/// <summary>
		/// Type code of the function
		/// </summary>
		public short TypeCode
		{
			get { return typeCode; }
		}

		/// <summary>
		/// Name of the type
		/// </summary>
		public string TypeName
		{
			get { return typeName; }
		}

		/// <summary>
		/// List of classes of the built functions. Useful for filtering the functions on different levels of use.
		/// </summary>
		public List<FunctionClass> Classes
		{
			get { return classes; }
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <value>The icon.</value>
		public Image Icon
		{
			get { return icon; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Sensor.Model.FunctionBuilder"/> class.
		/// </summary>
		/// <param name="typeCode">Type code</param>
		/// <param name="typeName">Type name</param>
		/// <param name="classes">Classes</param>
		/// <param name="icon">Icon</param>
		/// <exception cref="System.ArgumentNullException">If <paramref name="typeName"/> or <paramref name="classes"/> is <c>null</c></exception>
		protected FunctionBuilder(short typeCode, string typeName, List<FunctionClass> classes, System.Drawing.Image icon)
		{
			// Both checks run before any field is set, so a failed construction leaves nothing
			// half-initialised.
			if (typeName == null)
			{
				throw new ArgumentNullException("typeName");
			}
			if (classes == null)
			{
				throw new ArgumentNullException("classes");
			}
			this.typeCode = typeCode;
			this.typeName = typeName;
			this.classes = classes;
			// The icon may be null; only the type name and classes are required.
			this.icon = icon;
		}

	}
}
