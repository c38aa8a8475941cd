/*
 * Defines a circle calibration function as typed accessors over a property collection keyed by
 * strings. DeclareProperties registers each key with a numeric id and a value type. Results use
 * ids 0x100 to 0x103 plus 0x200, and editable settings use 0x51xx. The accessors convert the
 * stored Int32 values as needed: the edge transition is cast to an enum, and the neighborhood flag
 * passes through BoolConverter. Reading Context wraps the function in a new
 * CalibrationCircleContext.
 */
using System.Collections.Generic;
using Foundation;
using Sensor.Core;
using Sensor.IO.Properties;

namespace Sensor.Model.Functions
{
	public class CalibrationCircle : Function
	{
		/// <summary>
		/// CalibrationCircleBuilder and CalibrationCircleContext both use this code to identify the
		/// type.
		/// </summary>
		public static readonly short CalibrationCircleTypeCode = 9;
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.calibration };

		public double ResultRadius
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Circle.Result.Radius"].ValueAsDouble;
			}
		}

		public double ResultPixelSizeX
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Circle.Result.PixelSize.X"].ValueAsDouble;
			}
		}

		public double ResultPixelSizeY
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Circle.Result.PixelSize.Y"].ValueAsDouble;
			}
		}

		public double Radius
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Circle.Radius"].ValueAsDouble;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Circle.Radius"].ValueAsDouble = value;
			}
		}

		public int EdgeFilter
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Circle.Edge.Filter"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Circle.Edge.Filter"].ValueAsInt32 = value;
			}
		}

		/// <summary>
		/// There is no setter; the key is declared in the read-only block.
		/// </summary>
		public int EdgeFilterMax
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Circle.Edge.Filter.Max"].ValueAsInt32;
			}
		}

		public int EdgeThreshold
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Circle.Edge.Threshold"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Circle.Edge.Threshold"].ValueAsInt32 = value;
			}
		}
		/// <summary>
		/// The enum is stored as its Int32 value; the casts go both ways, and neither checks the
		/// range.
		/// </summary>
		public EdgeTransitionType EdgeTransition
		{
			get
			{
				return (EdgeTransitionType)this.Properties["Sensor.Function.Calibration.Circle.Edge.Transition"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Circle.Edge.Transition"].ValueAsInt32 = (int)value;
			}
		}
        public int RequiredEdgePercentage
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.Circle.Edge.RequiredPercentage"].ValueAsInt32;
            }
            set
            {
                this.Properties["Sensor.Function.Calibration.Circle.Edge.RequiredPercentage"].ValueAsInt32 = value;
            }
        }
        /// <summary>
        /// Stored as an Int32 through BoolConverter. The setter assigns a new Int32Value to Value,
        /// while the other setters write ValueAsInt32.
        /// </summary>
        public bool FilterRemoveSingleEdges
		{
			get
			{
				return BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.Circle.Filter.Neighborhood.Active"].ValueAsInt32);
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Circle.Filter.Neighborhood.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}
        /// <summary>
        /// Scaled by 1000; the context divides before display, so 87654 means 87.654. The key
        /// spelling must match the declaration exactly.
        /// </summary>
        public int ResultEdgePercantage
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.Circle.Result.EdgePercantage"].ValueAsInt32;
            }
        }

        public CalibrationCircle(short key, Program parent, FunctionBuilder builder) : base(key, parent, builder)
		{

		}

		public override FunctionContext Context
		{
			get
			{
				return new CalibrationCircleContext(this);
			}
		}

		/// <summary>
		/// The base properties come first; each key declared here must match its accessor's key
		/// string exactly.
		/// </summary>
		protected override void DeclareProperties()
		{
			base.DeclareProperties();

			//Read-Only Results

			this.DeclareProperty(new Property(0x100, "Sensor.Function.Calibration.Circle.Result.PixelSize.X", DoubleValue.DoubleTypeCode));
			this.DeclareProperty(new Property(0x101, "Sensor.Function.Calibration.Circle.Result.PixelSize.Y", DoubleValue.DoubleTypeCode));

			this.DeclareProperty(new Property(0x102, "Sensor.Function.Calibration.Circle.Result.Radius", DoubleValue.DoubleTypeCode));

            this.DeclareProperty(new Property(0x103, "Sensor.Function.Calibration.Circle.Result.EdgePercantage", Int32Value.Int32TypeCode));

            this.DeclareProperty(new Property(0x200, "Sensor.Function.Calibration.Circle.Edge.Filter.Max", Int32Value.Int32TypeCode));

			//Editable
			this.DeclareProperty(new Property(0x5100, "Sensor.Function.Calibration.Circle.Edge.Filter", Int32Value.Int32TypeCode));
			this.DeclareProperty(new Property(0x5101, "Sensor.Function.Calibration.Circle.Edge.Threshold", Int32Value.Int32TypeCode));
			this.DeclareProperty(new Property(0x5102, "Sensor.Function.Calibration.Circle.Edge.Transition", Int32Value.Int32TypeCode));
            this.DeclareProperty(new Property(0x5103, "Sensor.Function.Calibration.Circle.Edge.RequiredPercentage", Int32Value.Int32TypeCode));

            this.DeclareProperty(new Property(0x5113, "Sensor.Function.Calibration.Circle.Filter.Neighborhood.Active", Int32Value.Int32TypeCode));

			// An editable double, kept apart from the read-only ResultRadius measured at 0x102.
			this.DeclareProperty(new Property(0x5150, "Sensor.Function.Calibration.Circle.Radius", DoubleValue.DoubleTypeCode));
		}
	}
}
