/*
 * Caliper distance function. It exposes edge-detection settings, filter flags, a measurement type
 * and distance limits as typed properties over the base class's string-keyed Properties store. It
 * also exposes the measured results: distances, four extreme points, two best-fit lines and the
 * edge percentage. DeclareProperties registers each key with an id and a value type, and every
 * accessor goes through that same key string. DistanceType decides which distances are reported:
 * CaliperContext shows, writes and lists either Distance alone or DistanceMin and DistanceMax.
 * Changing it raises OnProcessResultsChanged.
 */
namespace Sensor.Model.Functions
{
    public class Caliper : Function
    {
        /// <summary>
        /// Identifies the caliper type: CaliperBuilder hands it to the base builder, and
        /// CaliperContext.FunctionTypeCode returns it.
        /// </summary>
        public static readonly short CaliperTypeCode = 5;

        /// <summary>
        /// Static, so every Caliper instance and CaliperBuilder share this one list of function
        /// classes.
        /// </summary>
        public static readonly System.Collections.Generic.List<FunctionClass> Classes = new System.Collections.Generic.List<FunctionClass>()
            {
                FunctionClass.measurement
            };

        public Caliper(short key, Sensor.Model.Program parent, FunctionBuilder builder)
            : base(key, parent, builder) { }

        #region properties

        /// <summary>
        /// Builds a new CaliperContext on every read instead of caching one.
        /// </summary>
        public override FunctionContext Context { get { return new CaliperContext(this); } }

        /// <summary>
        /// Single measured distance, reported when DistanceType is anything other than
        /// AllWithinTolerance.
        /// </summary>
        public double Distance { get { return Properties["Sensor.Function.Caliper.Result.Distance"].ValueAsDouble; } }

        /// <summary>
        /// Used in place of Distance when DistanceType is AllWithinTolerance, together with
        /// DistanceMax.
        /// </summary>
        public double DistanceMin { get { return Properties["Sensor.Function.Caliper.Result.Distance.Min"].ValueAsDouble; } }

        public double DistanceMax { get { return Properties["Sensor.Function.Caliper.Result.Distance.Max"].ValueAsDouble; } }

        public Function.DistanceMeasurementType DistanceType
        {
            // Stored as Int32 and cast without validation, so an unknown integer comes back as a
            // raw enum value that is not AllWithinTolerance. The contexts then treat it as the
            // single-distance case.
            get { return (DistanceMeasurementType)Properties["Sensor.Function.Caliper.MeasurementType"].ValueAsInt32; }
            set
            {
                // Compares with the stored value first, so assigning the current type writes
                // nothing and raises no event. A real change raises OnProcessResultsChanged,
                // because CaliperContext.GetProcessResults returns two entries or one depending on
                // this value.
                if (Properties["Sensor.Function.Caliper.MeasurementType"].ValueAsInt32 != (int)value)
                {
                    Properties["Sensor.Function.Caliper.MeasurementType"].ValueAsInt32 = (int)value;
                    OnProcessResultsChanged(System.EventArgs.Empty);
                }
            }
        }

        public int EdgeFilter
        {
            get { return Properties["Sensor.Function.Caliper.Edge.Filter"].ValueAsInt32; }
            set { Properties["Sensor.Function.Caliper.Edge.Filter"].ValueAsInt32 = value; }
        }

        /// <summary>
        /// Read-only companion value for EdgeFilter, kept under its own key with id 512.
        /// </summary>
        public int EdgeFilterMax { get { return Properties["Sensor.Function.Caliper.Edge.Filter.Max"].ValueAsInt32; } }

        public int EdgeThreshold
        {
            get { return Properties["Sensor.Function.Caliper.Edge.Threshold"].ValueAsInt32; }
            set { Properties["Sensor.Function.Caliper.Edge.Threshold"].ValueAsInt32 = value; }
        }

        public Function.EdgeTransitionType EdgeTransition
        {
            // Same unvalidated int-to-enum cast as DistanceType, but with no change check or
            // event.
            get { return (EdgeTransitionType)Properties["Sensor.Function.Caliper.Edge.Transition"].ValueAsInt32; }
            set { Properties["Sensor.Function.Caliper.Edge.Transition"].ValueAsInt32 = (int)value; }
        }

        public int RequiredEdgePercentage
        {
            get { return Properties["Sensor.Function.Caliper.RequiredEdgePercentage"].ValueAsInt32; }
            set { Properties["Sensor.Function.Caliper.RequiredEdgePercentage"].ValueAsInt32 = value; }
        }

        public bool FilterOnlyFirst
        {
            // The flag is kept as Int32 and converted by BoolConverter both ways. The setter
            // replaces Value with a new Int32Value rather than using the ValueAsInt32 setter.
            get { return Foundation.BoolConverter.ToBool(Properties["Sensor.Function.Caliper.Filter.OnlyFirst.Active"].ValueAsInt32); }
            set { Properties["Sensor.Function.Caliper.Filter.OnlyFirst.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
        }

        public bool FilterRemoveSingleEdges
        {
            // Same Int32-backed flag pattern, under the Neighborhood key.
            get { return Foundation.BoolConverter.ToBool(Properties["Sensor.Function.Caliper.Filter.Neighborhood.Active"].ValueAsInt32); }
            set { Properties["Sensor.Function.Caliper.Filter.Neighborhood.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
        }

        public bool FilterNextToLine
        {
            // Same Int32-backed flag pattern, under the ObjectDistance key;
            // FilterNextToLineMaxDistance is stored beside it.
            get { return Foundation.BoolConverter.ToBool(Properties["Sensor.Function.Caliper.Filter.ObjectDistance.Active"].ValueAsInt32); }
            set { Properties["Sensor.Function.Caliper.Filter.ObjectDistance.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
        }

        public double FilterNextToLineMaxDistance
        {
            get { return Properties["Sensor.Function.Caliper.Filter.ObjectDistance.MaxDistance"].ValueAsDouble; }
            set { Properties["Sensor.Function.Caliper.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value; }
        }

        /// <summary>
        /// Lower limit passed with MaxDistance to getFormatedValue for every distance
        /// CaliperContext formats. DistanceMin and DistanceMax are both checked against this same
        /// pair.
        /// </summary>
        public double MinDistance
        {
            get { return Properties["Sensor.Function.Caliper.Distance.Min"].ValueAsDouble; }
            set { Properties["Sensor.Function.Caliper.Distance.Min"].ValueAsDouble = value; }
        }

        public double MaxDistance
        {
            get { return Properties["Sensor.Function.Caliper.Distance.Max"].ValueAsDouble; }
            set { Properties["Sensor.Function.Caliper.Distance.Max"].ValueAsDouble = value; }
        }

        /// <summary>
        /// The key is spelled ExtremPoint, in both this accessor and its declaration, and the two
        /// must stay identical. PointB, PointC and PointD follow the same pattern.
        /// </summary>
        public System.Drawing.Point ExtremePointA { get { return Properties["Sensor.Function.Caliper.Result.ExtremPoint.PointA"].ValueAsPoint; } }

        public System.Drawing.Point ExtremePointB { get { return Properties["Sensor.Function.Caliper.Result.ExtremPoint.PointB"].ValueAsPoint; } }

        public System.Drawing.Point ExtremePointC { get { return Properties["Sensor.Function.Caliper.Result.ExtremPoint.PointC"].ValueAsPoint; } }

        public System.Drawing.Point ExtremePointD { get { return Properties["Sensor.Function.Caliper.Result.ExtremPoint.PointD"].ValueAsPoint; } }

        /// <summary>
        /// Read through ValueAsLine but typed as Sensor.Core.Position; BestStraightB reads LineB.
        /// </summary>
        public Sensor.Core.Position BestStraightA { get { return Properties["Sensor.Function.Caliper.Result.BestStraight.LineA"].ValueAsLine; } }

        public Sensor.Core.Position BestStraightB { get { return Properties["Sensor.Function.Caliper.Result.BestStraight.LineB"].ValueAsLine; } }

        /// <summary>
        /// Read-only. CaliperContext divides it by 1000: 87500 shows as 87 on screen and is written
        /// as 87.5 in the file.
        /// </summary>
        public int EdgePercantage { get { return Properties["Sensor.Function.Caliper.Result.EdgePercantage"].ValueAsInt32; } }

        #endregion properties

        #region protected utility methods

        /// <summary>
        /// The base declarations run first, then this type's keys are added. Results take ids 256
        /// to 266, the filter maximum takes 512, and settings start at 20768. The shared keys reuse
        /// Angle's ids, and Distance.Min and Distance.Max take the ids Angle uses for its angle
        /// limits. Each key string must match its accessor exactly.
        /// </summary>
        protected override void DeclareProperties()
        {
            base.DeclareProperties();

            DeclareProperty(new Sensor.Core.Property(256, "Sensor.Function.Caliper.Result.Distance", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            DeclareProperty(new Sensor.Core.Property(257, "Sensor.Function.Caliper.Result.Distance.Min", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            DeclareProperty(new Sensor.Core.Property(258, "Sensor.Function.Caliper.Result.Distance.Max", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));

            DeclareProperty(new Sensor.Core.Property(259, "Sensor.Function.Caliper.Result.EdgePercantage", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(261, "Sensor.Function.Caliper.Result.BestStraight.LineA", Sensor.IO.Properties.LineValue.LineTypeCode));
            DeclareProperty(new Sensor.Core.Property(262, "Sensor.Function.Caliper.Result.BestStraight.LineB", Sensor.IO.Properties.LineValue.LineTypeCode));
            DeclareProperty(new Sensor.Core.Property(263, "Sensor.Function.Caliper.Result.ExtremPoint.PointA", Sensor.IO.Properties.PointValue.PointTypeCode));
            DeclareProperty(new Sensor.Core.Property(264, "Sensor.Function.Caliper.Result.ExtremPoint.PointB", Sensor.IO.Properties.PointValue.PointTypeCode));
            DeclareProperty(new Sensor.Core.Property(265, "Sensor.Function.Caliper.Result.ExtremPoint.PointC", Sensor.IO.Properties.PointValue.PointTypeCode));
            DeclareProperty(new Sensor.Core.Property(266, "Sensor.Function.Caliper.Result.ExtremPoint.PointD", Sensor.IO.Properties.PointValue.PointTypeCode));
            DeclareProperty(new Sensor.Core.Property(512, "Sensor.Function.Caliper.Edge.Filter.Max", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20768, "Sensor.Function.Caliper.Edge.Filter", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20769, "Sensor.Function.Caliper.Edge.Threshold", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20770, "Sensor.Function.Caliper.Edge.Transition", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20772, "Sensor.Function.Caliper.RequiredEdgePercentage", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20784, "Sensor.Function.Caliper.Filter.OnlyFirst.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20787, "Sensor.Function.Caliper.Filter.Neighborhood.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20790, "Sensor.Function.Caliper.Filter.ObjectDistance.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20791, "Sensor.Function.Caliper.Filter.ObjectDistance.MaxDistance", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            DeclareProperty(new Sensor.Core.Property(20816, "Sensor.Function.Caliper.MeasurementType", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            DeclareProperty(new Sensor.Core.Property(20832, "Sensor.Function.Caliper.Distance.Min", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            DeclareProperty(new Sensor.Core.Property(20833, "Sensor.Function.Caliper.Distance.Max", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
        }

        #endregion protected utility methods
    }
}
