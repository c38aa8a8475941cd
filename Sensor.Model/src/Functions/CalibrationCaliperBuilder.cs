/*
 * Wraps one sensor calibration function as a set of typed accessors over a property bag that is
 * keyed by string names. The builder registers the function's type code, display name, classes and
 * icon. Its BuildFunction creates the CalibrationCaliper instances. Each getter or setter reads or
 * writes the bag entry with a fixed name. DeclareProperties binds each of those names to a numeric
 * ID and a value type code, so a name used in an accessor works only if it was declared there with
 * a matching value type.
 */
using Foundation;
using Sensor.Core;
using Sensor.IO.Properties;
using Sensor.Properties;
using System.Collections.Generic;
using System.Drawing;

namespace Sensor.Model.Functions
{
	/// <summary>
	/// Registers CalibrationCaliper under its type code with the caliper name and icon resources.
	/// </summary>
	public class CalibrationCaliperBuilder : FunctionBuilder
	{
		/// <summary>
		/// Passes the static type code and class list from CalibrationCaliper to the base, together
		/// with the localized name and icon resources, so the builder and its functions share one
		/// identity.
		/// </summary>
		public CalibrationCaliperBuilder()
			: base(CalibrationCaliper.CalibrationCaliperTypeCode, Resources.FunctionTypeNameCaliper, CalibrationCaliper.Classes, Resources.fCaliper) { }

		/// <summary>
		/// The tracking flag is ignored.
		/// </summary>
		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			// The key and parent pass through unchanged, and the builder hands itself over so that
			// each new function keeps a reference to the builder that made it.
			return new CalibrationCaliper(key, parent, this);
		}
	}

	/// <summary>
	/// Calibration function that measures a distance between edges and derives the pixel size in X
	/// and Y from it.
	/// </summary>
	public class CalibrationCaliper : Function
	{
		/// <summary>
		/// Type code 10 is written into every exported line, so it must stay unique among the
		/// builders.
		/// </summary>
		public static readonly short CalibrationCaliperTypeCode = 10;
		/// <summary>
		/// One static list object is shared by the builder and every place that reads Classes, so
		/// any change to it would be seen everywhere.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.calibration };

		/// <summary>
		/// The constructor adds no setup of its own, and the properties it uses come from the
		/// DeclareProperties override below.
		/// </summary>
		public CalibrationCaliper(short key, Program parent, FunctionBuilder builder) : base(key, parent, builder)
		{

		}

		public override FunctionContext Context
		{
			get
			{
				// Each read builds a new context object, so two reads give two distinct instances
				// and no state is kept between them.
				return new CalibrationCaliperContext(this);
			}
		}

		public double ResultDistance
		{
			get
			{
				// The key string must match, character for character, the name declared in
				// DeclareProperties, because the bag is looked up only by that name.
				return this.Properties["Sensor.Function.Calibration.Caliper.Result.Distance"].ValueAsDouble;
			}
		}

		public double ResultPixelSizeX
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Result.PixelSize.X"].ValueAsDouble;
			}
		}

		public double ResultPixelSizeY
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Result.PixelSize.Y"].ValueAsDouble;
			}
		}

		/// <summary>
		/// The known real distance used for calibration, against which the measured distance is
		/// compared.
		/// </summary>
		public double TargetDistance
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Target.Distance"].ValueAsDouble;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Caliper.Target.Distance"].ValueAsDouble = value;
			}
		}

		/// <summary>
		/// Stored as an int, so the cast only holds if the enum values stay aligned with the
		/// sensor's numbering.
		/// </summary>
		public DistanceMeasurementType DistanceType
		{
			get
			{
				// C# casts an int to an enum without any check, so a stored number that has no
				// matching member comes back as an unnamed DistanceMeasurementType value.
				return (DistanceMeasurementType)this.Properties["Sensor.Function.Calibration.Caliper.MeasurementType"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Caliper.MeasurementType"].ValueAsInt32 = (int)value;
			}
		}

		public int EdgeFilter
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Edge.Filter"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Caliper.Edge.Filter"].ValueAsInt32 = value;
			}
		}

		/// <summary>
		/// Read-only upper limit for EdgeFilter, reported by the sensor.
		/// </summary>
		public int EdgeFilterMax
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Edge.Filter.Max"].ValueAsInt32;
			}
		}

		public int EdgeThreshold
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Edge.Threshold"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Caliper.Edge.Threshold"].ValueAsInt32 = value;
			}
		}
		public EdgeTransitionType EdgeTransition
		{
			get
			{
				// As with DistanceType, the stored int is cast unchecked, so an unknown number
				// from the sensor becomes an unnamed EdgeTransitionType value.
				return (EdgeTransitionType)this.Properties["Sensor.Function.Calibration.Caliper.Edge.Transition"].ValueAsInt32;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Caliper.Edge.Transition"].ValueAsInt32 = (int)value;
			}
		}
		public int RequiredEdgePercentage
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Edge.RequiredPercentage"].ValueAsInt32;
			}
			set
			{
				// The value is written as given, because this class does not check it against any
				// range.
				this.Properties["Sensor.Function.Calibration.Caliper.Edge.RequiredPercentage"].ValueAsInt32 = value;
			}
		}
		/// <summary>
		/// Boolean settings are stored on the sensor as Int32 values, and BoolConverter maps them
		/// both ways.
		/// </summary>
		public bool FilterOnlyFirst
		{
			get
			{
				return BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.Caliper.Filter.OnlyFirst.Active"].ValueAsInt32);
			}
			set
			{
				// The setter replaces the property's Value with a new Int32Value instead of
				// setting ValueAsInt32, and the getter reads it back through ValueAsInt32 and
				// BoolConverter.
				this.Properties["Sensor.Function.Calibration.Caliper.Filter.OnlyFirst.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		public bool FilterRemoveSingleEdges
		{
			get
			{
				return BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.Caliper.Filter.Neighborhood.Active"].ValueAsInt32);
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Caliper.Filter.Neighborhood.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		public bool FilterNextToLine
		{
			get
			{
				return BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.Caliper.Filter.ObjectDistance.Active"].ValueAsInt32);
			}
			set
			{
				// Enables the distance filter whose limit is FilterNextToLineMaxDistance, declared
				// as 0x5136 next to that limit at 0x5137.
				this.Properties["Sensor.Function.Calibration.Caliper.Filter.ObjectDistance.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		/// <summary>
		/// Used together with FilterNextToLine.
		/// </summary>
		public double FilterNextToLineMaxDistance
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Filter.ObjectDistance.MaxDistance"].ValueAsDouble;
			}
			set
			{
				this.Properties["Sensor.Function.Calibration.Caliper.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value;
			}
		}

		public Point ResultExtremePointA
		{
			get
			{
				// The key keeps the spelling "ExtremPoint" that DeclareProperties uses, so
				// correcting it in only one place would break the lookup.
				return this.Properties["Sensor.Function.Calibration.Caliper.Result.ExtremPoint.PointA"].ValueAsPoint;
			}
		}
		public Point ResultExtremePointB
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Result.ExtremPoint.PointB"].ValueAsPoint;
			}
		}
		public Position ResultBestStraightA
		{
			get
			{
				// ValueAsLine returns a Position, which is how the best-fit line results are
				// exposed here.
				return this.Properties["Sensor.Function.Calibration.Caliper.Result.BestStraight.LineA"].ValueAsLine;
			}
		}
		public Position ResultBestStraightB
		{
			get
			{
				return this.Properties["Sensor.Function.Calibration.Caliper.Result.BestStraight.LineB"].ValueAsLine;
			}
		}
		/// <summary>
		/// Read-only result, scaled by 1000.
		/// </summary>
		public int ResultEdgePercantage
		{
			get
			{
				// The key spells "EdgePercantage" exactly as declared at 0x103, and there is no
				// setter because the value is a result.
				return this.Properties["Sensor.Function.Calibration.Caliper.Result.EdgePercantage"].ValueAsInt32;
			}
		}

		/// <summary>
		/// The IDs must match the sensor's property table. 0x1xx are results, 0x200 is the
		/// read-only filter limit, and 0x5xxx are editable settings.
		/// </summary>
		protected override void DeclareProperties()
		{
			// The base declarations run first, so inherited properties are in place before the
			// caliper-specific ones are added.
			base.DeclareProperties();


			// Pixel size X belongs to the same 0x1xx result group as the entries under the comment
			// below, even though it sits above that comment.
			this.DeclareProperty(new Property(0x100, "Sensor.Function.Calibration.Caliper.Result.PixelSize.X", DoubleValue.DoubleTypeCode));

			//Read-Only Results
			this.DeclareProperty(new Property(0x101, "Sensor.Function.Calibration.Caliper.Result.PixelSize.Y", DoubleValue.DoubleTypeCode));

			this.DeclareProperty(new Property(0x102, "Sensor.Function.Calibration.Caliper.Result.Distance", DoubleValue.DoubleTypeCode));

            this.DeclareProperty(new Property(0x103, "Sensor.Function.Calibration.Caliper.Result.EdgePercantage", Int32Value.Int32TypeCode));

            // ID 0x104 is not declared, so the result IDs are not contiguous, and each one must
            // match the sensor's table on its own.
            this.DeclareProperty(new Property(0x105, "Sensor.Function.Calibration.Caliper.Result.BestStraight.LineA", LineValue.LineTypeCode));
			this.DeclareProperty(new Property(0x106, "Sensor.Function.Calibration.Caliper.Result.BestStraight.LineB", LineValue.LineTypeCode));
			this.DeclareProperty(new Property(0x107, "Sensor.Function.Calibration.Caliper.Result.ExtremPoint.PointA", PointValue.PointTypeCode));
			this.DeclareProperty(new Property(0x108, "Sensor.Function.Calibration.Caliper.Result.ExtremPoint.PointB", PointValue.PointTypeCode));


			// The class exposes this entry only through the getter EdgeFilterMax, so it has no
			// setter here.
			this.DeclareProperty(new Property(0x200, "Sensor.Function.Calibration.Caliper.Edge.Filter.Max", Int32Value.Int32TypeCode));

			//Editable
			this.DeclareProperty(new Property(0x5120, "Sensor.Function.Calibration.Caliper.Edge.Filter", Int32Value.Int32TypeCode));
			// The edge settings use 0x5120, 0x5121, 0x5122 and 0x5124, and 0x5123 is not declared
			// in this class.
			this.DeclareProperty(new Property(0x5121, "Sensor.Function.Calibration.Caliper.Edge.Threshold", Int32Value.Int32TypeCode));
			this.DeclareProperty(new Property(0x5122, "Sensor.Function.Calibration.Caliper.Edge.Transition", Int32Value.Int32TypeCode));
			this.DeclareProperty(new Property(0x5124, "Sensor.Function.Calibration.Caliper.Edge.RequiredPercentage", Int32Value.Int32TypeCode));

			// The on/off filters are declared with the Int32 type code because their accessors
			// store them through BoolConverter as ints.
			this.DeclareProperty(new Property(0x5130, "Sensor.Function.Calibration.Caliper.Filter.OnlyFirst.Active", Int32Value.Int32TypeCode));
			this.DeclareProperty(new Property(0x5133, "Sensor.Function.Calibration.Caliper.Filter.Neighborhood.Active", Int32Value.Int32TypeCode));
			this.DeclareProperty(new Property(0x5136, "Sensor.Function.Calibration.Caliper.Filter.ObjectDistance.Active", Int32Value.Int32TypeCode));
			this.DeclareProperty(new Property(0x5137, "Sensor.Function.Calibration.Caliper.Filter.ObjectDistance.MaxDistance", DoubleValue.DoubleTypeCode));

			// The measurement type is declared as Int32 because DistanceType casts it to and from
			// the enum.
			this.DeclareProperty(new Property(0x5150, "Sensor.Function.Calibration.Caliper.MeasurementType", Int32Value.Int32TypeCode));

			// The target distance is a double and is the only editable setting in the 0x516x
			// range.
			this.DeclareProperty(new Property(0x5160, "Sensor.Function.Calibration.Caliper.Target.Distance", DoubleValue.DoubleTypeCode));
		}

	}
}
