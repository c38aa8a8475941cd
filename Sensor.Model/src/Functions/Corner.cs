/*
 * Exposes a corner sensor function's parameters and results as typed properties over the inherited
 * keyed property store. DeclareProperties registers each entry with a numeric id, a dotted name
 * and a value type code. Every accessor then looks up that same dotted name and converts between
 * the stored value and a double, int, enum, bool, line or position. Result entries have only
 * getters, while the edge and filter settings can also be written. Reading Context builds a
 * CornerContext that formats these results for display and for file output.
 */
using System.Collections.Generic;
using Foundation;
using Sensor.Core;
using Sensor.IO.Properties;

namespace Sensor.Model.Functions
{
	public class Corner : Function
	{
		/// <summary>
		/// The same value is passed to CornerBuilder's base constructor and returned by
		/// CornerContext.FunctionTypeCode.
		/// </summary>
		public static readonly short CornerTypeCode = 7;

		/// <summary>
		/// Function classes handed to the builder, here only tracking.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>
		{
			FunctionClass.tracking
		};

		public Corner(short key, Program parent, FunctionBuilder builder) : base(key, parent, builder)
		{		
		}

		/// <summary>
		/// Builds a new CornerContext on every read, so no context instance is shared between
		/// reads.
		/// </summary>
		public override FunctionContext Context
		{
			get
			{
				return new CornerContext(this);
			}
		}

		#region Properties

		public double PositionX
		{
			get
			{
				return this.Properties["Sensor.Function.Corner.Result.Position.X"].ValueAsDouble;
			}
		}

		public double PositionY
		{
			get
			{
				return this.Properties["Sensor.Function.Corner.Result.Position.Y"].ValueAsDouble;
			}
		}

		public double Rotation
		{
			get
			{
				return this.Properties["Sensor.Function.Corner.Result.Rotation"].ValueAsDouble;
			}
		}		

		/// <summary>
		/// The stored value must be a PositionValue; any other type makes the as-cast yield null
		/// and the .Value access throw.
		/// </summary>
		public Position AbsolutePosition
		{
			get
			{
				return (this.Properties["Sensor.Function.Corner.Result.AbsolutePosition"].Value as PositionValue).Value;
			}
		}

		public int EdgeFilter
		{
			get
			{
				return Properties["Sensor.Function.Corner.Edge.Filter"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.Corner.Edge.Filter"].ValueAsInt32 = value;
			}
		}

		public int EdgeFilterMax
		{ 
			get
			{
				return Properties["Sensor.Function.Corner.Edge.Filter.Max"].ValueAsInt32;
			}
		}

		public int EdgeThreshold
		{
			get
			{
				return Properties["Sensor.Function.Corner.Edge.Threshold"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.Corner.Edge.Threshold"].ValueAsInt32 = value;
			}
		}

		/// <summary>
		/// Stored as the enum's int value; the cast does not check that the stored number is a
		/// defined EdgeTransitionType member.
		/// </summary>
		public EdgeTransitionType EdgeTransition
		{
			get
			{
				return (EdgeTransitionType)Properties["Sensor.Function.Corner.Edge.Transition"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.Corner.Edge.Transition"].ValueAsInt32 = (int)value;
			}
		}	

		public int RequiredEdgePercentage
		{
			get
			{
				return Properties["Sensor.Function.Corner.RequiredEdgePercentage"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.Corner.RequiredEdgePercentage"].ValueAsInt32 = value;
			}
		}

		/// <summary>
		/// Booleans are kept as Int32 entries through BoolConverter; the setter replaces the whole
		/// Value with a new Int32Value instead of assigning ValueAsInt32.
		/// </summary>
		public bool FilterOnlyFirst
		{
			get
			{
				return BoolConverter.ToBool(Properties["Sensor.Function.Corner.Filter.OnlyFirst.Active"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.Corner.Filter.OnlyFirst.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		public bool FilterRemoveSingleEdges
		{
			get
			{
				return BoolConverter.ToBool(Properties["Sensor.Function.Corner.Filter.Neighborhood.Active"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.Corner.Filter.Neighborhood.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		public bool FilterNextToLine
		{
			get
			{
				return BoolConverter.ToBool(Properties["Sensor.Function.Corner.Filter.ObjectDistance.Active"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.Corner.Filter.ObjectDistance.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		public double FilterNextToLineMaxDistance
		{
			get
			{
				return Properties["Sensor.Function.Corner.Filter.ObjectDistance.MaxDistance"].ValueAsDouble;
			}
			set
			{
				Properties["Sensor.Function.Corner.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value;
			}
		}

		public Position BestStraightA
		{
			get
			{
				return this.Properties["Sensor.Function.Corner.Result.BestStraight.LineA"].ValueAsLine;
			}
		}

		public Position BestStraightB
		{
			get
			{
				return this.Properties["Sensor.Function.Corner.Result.BestStraight.LineB"].ValueAsLine;
			}
		}

		/// <summary>
		/// Raw stored int; CornerContext divides it by 1000, so 87654 shows as 87 on screen and is
		/// written as 87.654 in the file line.
		/// </summary>
		public int EdgePercantage
		{
			get
			{
				return Properties["Sensor.Function.Corner.Result.EdgePercantage"].ValueAsInt32;
			}
		}

		#endregion

		/// <summary>
		/// Registers every entry the accessors above read, after the base entries; lookups go by
		/// name, so each string here must match its getter and setter text exactly.
		/// </summary>
		protected override void DeclareProperties()
		{
			base.DeclareProperties();

			// Corner
			DeclareProperty(new Property(256, "Sensor.Function.Corner.Result.Position.X", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property(257, "Sensor.Function.Corner.Result.Position.Y", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property(258, "Sensor.Function.Corner.Result.Rotation", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property(259, "Sensor.Function.Corner.Result.EdgePercantage", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(261, "Sensor.Function.Corner.Result.BestStraight.LineA", LineValue.LineTypeCode));
			DeclareProperty(new Property(262, "Sensor.Function.Corner.Result.BestStraight.LineB", LineValue.LineTypeCode));
			DeclareProperty(new Property(266, "Sensor.Function.Corner.Result.AbsolutePosition", PositionValue.PositionTypeCode));

			// Edge.Filter.Max has only a getter above; each entry from Edge.Filter onward also has
			// a setter.
			DeclareProperty(new Property(512, "Sensor.Function.Corner.Edge.Filter.Max", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20768, "Sensor.Function.Corner.Edge.Filter", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20769, "Sensor.Function.Corner.Edge.Threshold", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20770, "Sensor.Function.Corner.Edge.Transition", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20772, "Sensor.Function.Corner.RequiredEdgePercentage", Int32Value.Int32TypeCode));
			
			DeclareProperty(new Property(20784, "Sensor.Function.Corner.Filter.OnlyFirst.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20787, "Sensor.Function.Corner.Filter.Neighborhood.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20790, "Sensor.Function.Corner.Filter.ObjectDistance.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property(20791, "Sensor.Function.Corner.Filter.ObjectDistance.MaxDistance", DoubleValue.DoubleTypeCode));
		}
	}
}
