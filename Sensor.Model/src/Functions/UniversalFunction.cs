using System;
using System.Collections.Generic;
using Sensor.Core;
using Sensor.IO.Properties;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Model.Functions {
	/// <summary>
	/// A generic tool with freely named parameters and results.
	/// </summary>
	public class UniversalFunction : Function {
		/// <summary>
		/// Set once in the constructor and returned as TypeName, so different instances of this
		/// class can carry different type names.
		/// </summary>
		private string typeName;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UniversalFunction"/> class.
		/// </summary>
		/// <param name="key">The key of this tool instance.</param>
		/// <param name="parent">The program which contains this tool.</param>
		/// <param name="typeName">The type name of this function.</param>
		/// <param name="builder">The builder of the function.</param>
		public UniversalFunction(short key, Program parent, string typeName, FunctionBuilder builder)
			: base(key, parent, builder) {
			// The name comes from the builder, which lets one class serve many function types.
			this.typeName = typeName;
		}

		#region Properties
		/// <summary>
		/// Gets a <see cref="UniversalFunctionContext"/> for this <see cref="Function"/>.
		/// </summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public override FunctionContext Context {
			get { return new UniversalFunctionContext(this); }
		}

		/// <inheritdoc/>
		public override string TypeName {
			// Overrides the type name so each instance reports the name it was built with rather
			// than a fixed one.
			get { return this.typeName; }
		}

		/// <summary>
		/// Gets or sets the 1st parameter.
		/// </summary>
		public double Parameter0 {
			// Parameters 0 to 9 map onto keys 0x5050 to 0x5059 declared below; the indexed
			// accessors rely on the same key names.
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.0"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.0"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 2nd parameter.
		/// </summary>
		public double Parameter1 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.1"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.1"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 3rd parameter.
		/// </summary>
		public double Parameter2 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.2"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.2"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 4th parameter.
		/// </summary>
		public double Parameter3 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.3"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.3"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 5th parameter.
		/// </summary>
		public double Parameter4 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.4"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.4"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 6th parameter.
		/// </summary>
		public double Parameter5 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.5"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.5"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 7th parameter.
		/// </summary>
		public double Parameter6 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.6"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.6"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 8th parameter.
		/// </summary>
		public double Parameter7 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.7"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.7"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 9th parameter.
		/// </summary>
		public double Parameter8 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.8"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.8"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the 10th parameter.
		/// </summary>
		public double Parameter9 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.9"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.UniversalFunction.Parameter.9"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Sets the value of the given parameter.
		/// </summary>
		/// <param name="number">Parameter number, between 0 and 9.</param>
		/// <param name="value">The value of the parameter.</param>
		public void setParameter(int number, double value) {
			// Only ten parameter keys are declared, so numbers outside 0 to 9 are rejected before
			// a key is built from them.
			if (number < 0 || number > 9) {
				throw new ArgumentOutOfRangeException("number");
			} else {
				// The key is built from the number's decimal text, for example 3 gives
				// "Sensor.Function.UniversalFunction.Parameter.3".
				this.Properties["Sensor.Function.UniversalFunction.Parameter." + number.ToString()].ValueAsDouble = value;
			}
		}

		/// <summary>
		/// Gets the value of the given parameter.
		/// </summary>
		/// <param name="number">Parameter number, between 0 and 9.</param>
		public double getParameter(int number) {
			// Same range as setParameter, matching the ten declared parameter keys.
			if (number < 0 || number > 9) {
				throw new ArgumentOutOfRangeException("number");
			} else {
				return this.Properties["Sensor.Function.UniversalFunction.Parameter." + number.ToString()].ValueAsDouble;
			}
		}

		/// <summary>
		/// Gets the value of the 1st result.
		/// </summary>
		public double Result0 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Result.0"].ValueAsDouble; }
		}

		/// <summary>
		/// Gets the value of the 2nd result.
		/// </summary>
		public double Result1 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Result.1"].ValueAsDouble; }
		}

		/// <summary>
		/// Gets the value of the 3rd result.
		/// </summary>
		public double Result2 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Result.2"].ValueAsDouble; }
		}

		/// <summary>
		/// Gets the value of the 4th result.
		/// </summary>
		public double Result3 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Result.3"].ValueAsDouble; }
		}

		/// <summary>
		/// Gets the value of the 5th result.
		/// </summary>
		public double Result4 {
			get { return this.Properties["Sensor.Function.UniversalFunction.Result.4"].ValueAsDouble; }
		}

		/// <summary>
		/// Gets the value of the given result.
		/// </summary>
		/// <param name="number">Result number, between 0 and 4.</param>
		public double getResult(int number) {
			// Only five result keys exist, so the range is 0 to 4, narrower than for parameters.
			if (number < 0 || number > 4) {
				throw new ArgumentOutOfRangeException("number");
			} else {
				// For example number 2 reads "Sensor.Function.UniversalFunction.Result.2",
				// declared with key 0x62.
				return this.Properties["Sensor.Function.UniversalFunction.Result." + number.ToString()].ValueAsDouble;
			}
		}

		/// <summary>
		/// Gets the list of names, which should be displayed as parameter names.
		/// </summary>
		public IList<string> ParameterNameList {
			// Names are indexed in the same order as the results; the contexts use a name's
			// position as the result number.
			get { return this.Properties["Sensor.Function.UniversalFunction.Parameter.NameList"].ValueAsStringArray; }
		}

		/// <summary>
		/// Gets the list of names, which should be displayed as result names.
		/// </summary>
		public IList<string> ResultNameList {
			// The contexts pass each name's index to getResult, so more than five names makes that
			// call throw.
			get { return this.Properties["Sensor.Function.UniversalFunction.Result.NameList"].ValueAsStringArray; }
		}
		#endregion // Properties
		
		/// <inheritdoc/>
		protected override void DeclareProperties() {
			// Base properties must be declared before these keys are added.
			base.DeclareProperties();
			// Name lists sit at 0x50 and 0x51, results at 0x60 to 0x64, parameters at 0x5050 to
			// 0x5059.
			DeclareProperty(new Property((short)0x50, "Sensor.Function.UniversalFunction.Parameter.NameList", StringArrayValue.StringArrayTypeCode));
			DeclareProperty(new Property((short)0x51, "Sensor.Function.UniversalFunction.Result.NameList", StringArrayValue.StringArrayTypeCode));
			DeclareProperty(new Property((short)0x60, "Sensor.Function.UniversalFunction.Result.0", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x61, "Sensor.Function.UniversalFunction.Result.1", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x62, "Sensor.Function.UniversalFunction.Result.2", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x63, "Sensor.Function.UniversalFunction.Result.3", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x64, "Sensor.Function.UniversalFunction.Result.4", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5050, "Sensor.Function.UniversalFunction.Parameter.0", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5051, "Sensor.Function.UniversalFunction.Parameter.1", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5052, "Sensor.Function.UniversalFunction.Parameter.2", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5053, "Sensor.Function.UniversalFunction.Parameter.3", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5054, "Sensor.Function.UniversalFunction.Parameter.4", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5055, "Sensor.Function.UniversalFunction.Parameter.5", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5056, "Sensor.Function.UniversalFunction.Parameter.6", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5057, "Sensor.Function.UniversalFunction.Parameter.7", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5058, "Sensor.Function.UniversalFunction.Parameter.8", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5059, "Sensor.Function.UniversalFunction.Parameter.9", DoubleValue.DoubleTypeCode));
		}

		/// <summary>
		/// These are the classes containing this tool.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.custom };

		/// <summary>
		/// This is the <see cref="Function.TypeCode"/> of all instances of this type.
		/// </summary>
		public static readonly short UniversalFunctionTypeCode = 2045;
	}
}
