/*
 * Keeps the parameters and results of an edge rotation sensor function in the inherited keyed
 * property store and exposes them as typed properties. DeclareProperties registers each entry by
 * numeric id, dotted name and value type code. Each accessor reads or writes that same dotted
 * name, converting to double, int, enum, bool or line. The result angle, best straight line and
 * edge percentage are read-only, while the edge, filter and angle range settings are writable. The
 * edge and filter ids match those in Corner, the angle range adds two more, and Context hands out
 * an EdgeRotationContext for formatting.
 */
using System.Collections.Generic;
using Foundation;
using Sensor.Core;
using Sensor.IO.Properties;

namespace Sensor.Model.Functions
{
	public class EdgeRotation : Function
	{
		/// <summary>
		/// The same value is passed to EdgeRotationBuilder's base constructor and returned by
		/// EdgeRotationContext.FunctionTypeCode.
		/// </summary>
		public static readonly short EdgeRotationTypeCode = 9;

		/// <summary>
		/// Function classes handed to the builder, here only measurement.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>
		{
			FunctionClass.measurement
		};

		public EdgeRotation(short key, Program parent, FunctionBuilder builder) : base(key, parent, builder) { }		

		/// <summary>
		/// Builds a new EdgeRotationContext on every read.
		/// </summary>
		public override FunctionContext Context
		{
			get
			{
				return new EdgeRotationContext(this);
			}
		}

		#region Properties

		public double AngleResult
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.Result.Angle"].ValueAsDouble;
			}
		}

		public int EdgeFilter
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.Edge.Filter"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Edge.Filter"].ValueAsInt32 = value;
			}
		}

		public int EdgeFilterMax
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.Edge.Filter.Max"].ValueAsInt32;
			}
		}

		public int EdgeThreshold
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.Edge.Threshold"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Edge.Threshold"].ValueAsInt32 = value;
			}
		}

		/// <summary>
		/// Stored as the enum's int value; the cast does not check that the number is a defined
		/// EdgeTransitionType member.
		/// </summary>
		public EdgeTransitionType EdgeTransition
		{
			get
			{
				return (EdgeTransitionType)Properties["Sensor.Function.EdgeRotation.Edge.Transition"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Edge.Transition"].ValueAsInt32 = (int)value;
			}
		}

		public int RequiredEdgePercentage
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.RequiredEdgePercentage"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.RequiredEdgePercentage"].ValueAsInt32 = value;
			}
		}

		/// <summary>
		/// Booleans are kept as Int32 entries through BoolConverter; the setter replaces the whole
		/// Value with a new Int32Value.
		/// </summary>
		public bool FilterOnlyFirst
		{
			get
			{
				return BoolConverter.ToBool(Properties["Sensor.Function.EdgeRotation.Filter.OnlyFirst.Active"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Filter.OnlyFirst.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		public bool FilterRemoveSingleEdges
		{
			get
			{
				return BoolConverter.ToBool(Properties["Sensor.Function.EdgeRotation.Filter.Neighborhood.Active"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Filter.Neighborhood.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		public bool FilterNextToLine
		{
			get
			{
				return BoolConverter.ToBool(Properties["Sensor.Function.EdgeRotation.Filter.ObjectDistance.Active"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Filter.ObjectDistance.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		public double FilterNextToLineMaxDistance
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.Filter.ObjectDistance.MaxDistance"].ValueAsDouble;
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value;
			}
		}

		/// <summary>
		/// MinAngle and MaxAngle are passed with the result and AngleResult to getFormatedValue
		/// whenever the context shows the angle.
		/// </summary>
		public double MinAngle
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.Angle.Min"].ValueAsDouble;
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Angle.Min"].ValueAsDouble = value;
			}
		}

		public double MaxAngle
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.Angle.Max"].ValueAsDouble;
			}
			set
			{
				Properties["Sensor.Function.EdgeRotation.Angle.Max"].ValueAsDouble = value;
			}
		}

		/// <summary>
		/// A single line result, where Corner has two.
		/// </summary>
		public Position BestStraight
		{
			get
			{
				return this.Properties["Sensor.Function.EdgeRotation.Result.BestStraight"].ValueAsLine;
			}
		}

		/// <summary>
		/// Raw stored int; EdgeRotationContext divides it by 1000, so 87654 shows as 87 on screen
		/// and is written as 87.654 in the file.
		/// </summary>
		public int EdgePercantage
		{
			get
			{
				return Properties["Sensor.Function.EdgeRotation.Result.EdgePercantage"].ValueAsInt32;
			}
		}

		#endregion

		/// <summary>
		/// Registers every entry the accessors read, after the base entries; the name strings here
		/// must match the accessor strings exactly, since lookups go by name.
		/// </summary>
		protected override void DeclareProperties()
		{
			base.DeclareProperties();
			DeclareProperty(new Property(256, "Sensor.Function.EdgeRotation.Result.Angle", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property(259, "Sensor.Function.EdgeRotation.Result.EdgePercantage", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(261, "Sensor.Function.EdgeRotation.Result.BestStraight", LineValue.LineTypeCode));

			DeclareProperty(new Property(512, "Sensor.Function.EdgeRotation.Edge.Filter.Max", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20768, "Sensor.Function.EdgeRotation.Edge.Filter", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20769, "Sensor.Function.EdgeRotation.Edge.Threshold", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20770, "Sensor.Function.EdgeRotation.Edge.Transition", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20772, "Sensor.Function.EdgeRotation.RequiredEdgePercentage", Int32Value.Int32TypeCode));
			
			DeclareProperty(new Property(20784, "Sensor.Function.EdgeRotation.Filter.OnlyFirst.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20787, "Sensor.Function.EdgeRotation.Filter.Neighborhood.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20790, "Sensor.Function.EdgeRotation.Filter.ObjectDistance.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20791, "Sensor.Function.EdgeRotation.Filter.ObjectDistance.MaxDistance", DoubleValue.DoubleTypeCode));

			// The angle range entries are specific to this function and have no counterpart in
			// Corner.
			DeclareProperty(new Property(20832, "Sensor.Function.EdgeRotation.Angle.Min", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property(20833, "Sensor.Function.EdgeRotation.Angle.Max", DoubleValue.DoubleTypeCode));
		}
	}
}
