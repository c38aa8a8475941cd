/*
 * Angle measurement function. It exposes its edge-detection settings, filter flags, angle limits
 * and measured results as typed properties over the base class's string-keyed Properties store.
 * DeclareProperties registers each key with a numeric id and a value type code. Every accessor
 * reads or writes through that same key string, so renaming a key in one place means renaming it
 * in the other. Reading Context wraps the function in an AngleContext, which turns these values
 * into display text and result-file text.
 */
namespace Sensor.Model.Functions
{
    public class Angle : Function
    {
        /// <summary>
        /// Identifies the angle type: AngleBuilder hands it to the base builder, and
        /// AngleContext.FunctionTypeCode returns it.
        /// </summary>
        public static readonly short AngleTypeCode = 6;

        /// <summary>
        /// Static, so every Angle instance and AngleBuilder share this one list of function
        /// classes.
        /// </summary>
        public static readonly System.Collections.Generic.List<FunctionClass> Classes = new System.Collections.Generic.List<FunctionClass>()
            {
                FunctionClass.measurement
            };

        public Angle(short key, Sensor.Model.Program parent, FunctionBuilder builder)
            : base(key, parent, builder) { }

        #region properties

        /// <summary>
        /// Builds a new AngleContext on every read instead of caching one.
        /// </summary>
        public override FunctionContext Context { get { return new AngleContext(this); } }

        /// <summary>
        /// Read-only result. AngleContext shows it with the degree sign and passes it to
        /// getFormatedValue together with MinAngle and MaxAngle.
        /// </summary>
        public double AngleResult { get { return Properties["Sensor.Function.Angle.Result.Angle"].ValueAsDouble; } }

        public int EdgeFilter
        {
            get { return Properties["Sensor.Function.Angle.Edge.Filter"].ValueAsInt32; }
            set { Properties["Sensor.Function.Angle.Edge.Filter"].ValueAsInt32 = value; }
        }

        /// <summary>
        /// Read-only companion value for EdgeFilter, kept under its own key with id 512.
        /// </summary>
        public int EdgeFilterMax { get { return Properties["Sensor.Function.Angle.Edge.Filter.Max"].ValueAsInt32; } }

        public int EdgeThreshold
        {
            get { return Properties["Sensor.Function.Angle.Edge.Threshold"].ValueAsInt32; }
            set { Properties["Sensor.Function.Angle.Edge.Threshold"].ValueAsInt32 = value; }
        }

        public Function.EdgeTransitionType EdgeTransition
        {
            // Stored as Int32 and cast to the enum. C# enum casts do not validate, so an integer
            // with no matching member comes back as that raw enum value.
            get { return (EdgeTransitionType)Properties["Sensor.Function.Angle.Edge.Transition"].ValueAsInt32; }
            set { Properties["Sensor.Function.Angle.Edge.Transition"].ValueAsInt32 = (int)value; }
        }

        public int RequiredEdgePercentage
        {
            get { return Properties["Sensor.Function.Angle.RequiredEdgePercentage"].ValueAsInt32; }
            set { Properties["Sensor.Function.Angle.RequiredEdgePercentage"].ValueAsInt32 = value; }
        }

        public bool FilterOnlyFirst
        {
            // The flag is kept as Int32 and converted by BoolConverter in both directions. The
            // setter replaces Value with a new Int32Value rather than using the ValueAsInt32
            // setter that the numeric properties use.
            get { return Foundation.BoolConverter.ToBool(Properties["Sensor.Function.Angle.Filter.OnlyFirst.Active"].ValueAsInt32); }
            set { Properties["Sensor.Function.Angle.Filter.OnlyFirst.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
        }

        public bool FilterRemoveSingleEdges
        {
            // Same Int32-backed flag pattern as FilterOnlyFirst, under the Neighborhood key.
            get { return Foundation.BoolConverter.ToBool(Properties["Sensor.Function.Angle.Filter.Neighborhood.Active"].ValueAsInt32); }
            set { Properties["Sensor.Function.Angle.Filter.Neighborhood.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
        }

        public bool FilterNextToLine
        {
            // Same Int32-backed flag pattern, under the ObjectDistance key;
            // FilterNextToLineMaxDistance is stored beside it.
            get { return Foundation.BoolConverter.ToBool(Properties["Sensor.Function.Angle.Filter.ObjectDistance.Active"].ValueAsInt32); }
            set { Properties["Sensor.Function.Angle.Filter.ObjectDistance.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
        }

        public double FilterNextToLineMaxDistance
        {
            get { return Properties["Sensor.Function.Angle.Filter.ObjectDistance.MaxDistance"].ValueAsDouble; }
            set { Properties["Sensor.Function.Angle.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value; }
        }

        /// <summary>
        /// Lower limit that AngleContext passes, with MaxAngle, to getFormatedValue each time it
        /// formats AngleResult.
        /// </summary>
        public double MinAngle
        {
            get { return Properties["Sensor.Function.Angle.Angle.Min"].ValueAsDouble; }
            set { Properties["Sensor.Function.Angle.Angle.Min"].ValueAsDouble = value; }
        }

        public double MaxAngle
        {
            get { return Properties["Sensor.Function.Angle.Angle.Max"].ValueAsDouble; }
            set { Properties["Sensor.Function.Angle.Angle.Max"].ValueAsDouble = value; }
        }

        /// <summary>
        /// Read through ValueAsLine but typed as Sensor.Core.Position; the key ends in LineA, and
        /// BestStraightB reads LineB.
        /// </summary>
        public Sensor.Core.Position BestStraightA { get { return Properties["Sensor.Function.Angle.Result.BestStraight.LineA"].ValueAsLine; } }

        public Sensor.Core.Position BestStraightB { get { return Properties["Sensor.Function.Angle.Result.BestStraight.LineB"].ValueAsLine; } }

        /// <summary>
        /// Read-only; both context outputs divide it by 1000. For example, 87500 shows as 87 in
        /// FormattedResults (integer division) and is written as 87.5 in the file line (float
        /// division).
        /// </summary>
        public int EdgePercantage { get { return Properties["Sensor.Function.Angle.Result.EdgePercantage"].ValueAsInt32; } }
      
        #endregion properties

        #region protected utility methods

        /// <summary>
        /// The base declarations run first, then this type's keys are added. Result keys take ids
        /// 256 to 262, the filter maximum takes 512, and settings start at 20768. Caliper declares
        /// the same ids for its matching keys, so ids repeat across function types. Each key string
        /// here must match its accessor exactly.
        /// </summary>
        protected override void DeclareProperties()
        {
            base.DeclareProperties();

            DeclareProperty(new Sensor.Core.Property(256, "Sensor.Function.Angle.Result.Angle", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));

            DeclareProperty(new Sensor.Core.Property(259, "Sensor.Function.Angle.Result.EdgePercantage", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(261, "Sensor.Function.Angle.Result.BestStraight.LineA", Sensor.IO.Properties.LineValue.LineTypeCode));
            DeclareProperty(new Sensor.Core.Property(262, "Sensor.Function.Angle.Result.BestStraight.LineB", Sensor.IO.Properties.LineValue.LineTypeCode));
            DeclareProperty(new Sensor.Core.Property(512, "Sensor.Function.Angle.Edge.Filter.Max", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20768, "Sensor.Function.Angle.Edge.Filter", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20769, "Sensor.Function.Angle.Edge.Threshold", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20770, "Sensor.Function.Angle.Edge.Transition", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20772, "Sensor.Function.Angle.RequiredEdgePercentage", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20784, "Sensor.Function.Angle.Filter.OnlyFirst.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20787, "Sensor.Function.Angle.Filter.Neighborhood.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20790, "Sensor.Function.Angle.Filter.ObjectDistance.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20791, "Sensor.Function.Angle.Filter.ObjectDistance.MaxDistance", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            DeclareProperty(new Sensor.Core.Property(20832, "Sensor.Function.Angle.Angle.Min", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            DeclareProperty(new Sensor.Core.Property(20833, "Sensor.Function.Angle.Angle.Max", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
        }

        #endregion protected utility methods
    }
}
