/*
 * Builds brightness-percentage functions and defines the values they hold. The builder passes the
 * type code, display name, class list and a second resource to the FunctionBuilder base, and
 * returns a fresh BrightnessPercentage for each request. Each function declares four Int32
 * properties, each with a numeric id and a string key. Its typed accessors read and write those
 * properties through the same keys. A new BrightnessPercentageContext is created each time Context
 * is read.
 */
using Sensor.Core;
using Sensor.IO.Properties;
using Sensor.Properties;
using System.Collections.Generic;

namespace Sensor.Model.Functions
{
    public class BrightnessPercentageBuilder : FunctionBuilder
	{
		public BrightnessPercentageBuilder()
			: base(BrightnessPercentage.BrightnessPercentageTypeCode, Resources.FunctionTypeNameBrightnessPercentage, BrightnessPercentage.Classes, Resources.fBrightnessPercentage) { }

		/// <summary>
		/// The isTrackingFunction flag is not used, and every call returns a new instance tied to
		/// this builder.
		/// </summary>
		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			return new BrightnessPercentage(key, parent, this);
		}
	}

	public class BrightnessPercentage : Function
	{
		/// <summary>
		/// The context's FunctionTypeCode returns this same code, so the builder and the context
		/// report one type.
		/// </summary>
		public static readonly short BrightnessPercentageTypeCode = 2;
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.surfaceInspection };

		public BrightnessPercentage(short key, Program parent, FunctionBuilder builder) : base(key, parent, builder)
		{

		}

		/// <summary>
		/// No context is cached, so each read wraps the current property values in a new context
		/// object.
		/// </summary>
		public override FunctionContext Context
		{
			get
			{
				return new BrightnessPercentageContext(this);
			}
		}

		/// <summary>
		/// The stored value is scaled by 1000, and the context divides by 1000 before display:
		/// 45678 means 45.678.
		/// </summary>
		public int Percentage
		{
			get
			{
				// The key must match the one declared in DeclareProperties character for
				// character.
				return this.Properties["Sensor.Function.BrightnessPercentage.Result.Percentage"].ValueAsInt32;
			}
		}
		public int Threshold
		{
			get
			{
				return this.Properties["Sensor.Function.BrightnessPercentage.Threshold"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.BrightnessPercentage.Threshold"].ValueAsInt32 = value;
			}
		}
		public int PercentageLower
		{
			get
			{
				return this.Properties["Sensor.Function.BrightnessPercentage.Nominal.Percentage.Lower"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.BrightnessPercentage.Nominal.Percentage.Lower"].ValueAsInt32 = value;
			}
		}
		public int PercentageUpper
		{
			get
			{
				return this.Properties["Sensor.Function.BrightnessPercentage.Nominal.Percentage.Upper"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.BrightnessPercentage.Nominal.Percentage.Upper"].ValueAsInt32 = value;
			}
		}

		/// <summary>
		/// The base properties are declared first, then the result at id 0x100 and the editable
		/// settings in the 0x51xx range.
		/// </summary>
		protected override void DeclareProperties()
		{
			base.DeclareProperties();

			//Read-Only Results
			this.DeclareProperty(new Property(0x100, "Sensor.Function.BrightnessPercentage.Result.Percentage", Int32Value.Int32TypeCode));

			//Editable
			this.DeclareProperty(new Property(0x5100, "Sensor.Function.BrightnessPercentage.Threshold", Int32Value.Int32TypeCode));

			this.DeclareProperty(new Property(0x5110, "Sensor.Function.BrightnessPercentage.Nominal.Percentage.Lower", Int32Value.Int32TypeCode));
			this.DeclareProperty(new Property(0x5111, "Sensor.Function.BrightnessPercentage.Nominal.Percentage.Upper", Int32Value.Int32TypeCode));
		}
	}
}
