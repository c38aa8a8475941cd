/*
 * Exposes an edge-position measurement function as typed properties over a named property store, a
 * builder that creates it, and a context that turns its results into display text and file text.
 * EdgePosition declares each property in DeclareProperties with a numeric id, a name and a value
 * type, and each accessor reads or writes the store by that same name string. EdgePositionContext
 * reads the function's results and shows either one distance or a min/max pair, depending on
 * DistanceType. It does this both for display rows and for the semicolon-separated file line.
 * GetFormattedResults reads the file layout back by field count, and GetProcessResults lists
 * result names using the same DistanceType branch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Foundation;

using Sensor.Core;
using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Model.Functions {
    /// <summary>
    /// Measurement function whose settings and results all live in base.Properties; the class has
    /// no instance fields, so its whole state is the property values.
    /// </summary>
    public class EdgePosition : Function {
        /// <summary>
        /// Type code shared by the builder and by the context's FunctionTypeCode, so a change here
        /// changes both.
        /// </summary>
        public static readonly short EdgePositionTypeCode = 8;
        /// <summary>
        /// One static list instance, handed to the builder's base constructor to mark this function
        /// as a measurement function.
        /// </summary>
        public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.measurement };

        /// <summary>
        /// Constructor of the class <see cref="EdgePosition"/>.
        /// It calls the base constructor.
        /// </summary>
        /// <param name="key">the unique key (number) of this function</param>
        /// <param name="parent">the parent <see cref="Program"/> of this function</param>
        public EdgePosition(short key, Program parent, FunctionBuilder builder)
            : base(key, parent, builder) {
        }

        /// <summary>
        /// Builds a new EdgePositionContext on every read; the context keeps no result data and
        /// reads everything back from this function.
        /// </summary>
        public override FunctionContext Context {
            get {
                return new EdgePositionContext(this);
            }
        }


        /// <summary>
        /// the distance to the edge of the test area in mm
        /// </summary>
        public double Distance {
            // Single result value, shown instead of DistanceMin and DistanceMax whenever
            // DistanceType is not AllWithinTolerance.
            get {
                return base.Properties["Sensor.Function.EdgePosition.Result.Distance"].ValueAsDouble;
            }
        }

        /// <summary>
        /// the distance to the edge with the small distance
        /// </summary>
        public double DistanceMin {
            // Shown together with DistanceMax only when DistanceType is AllWithinTolerance.
            get {
                return base.Properties["Sensor.Function.EdgePosition.Result.Distance.Min"].ValueAsDouble;
            }
        }

        /// <summary>
        /// the distance to the edge with the high distance
        /// </summary>
        public double DistanceMax {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Result.Distance.Max"].ValueAsDouble;
            }
        }

        /// <summary>
        /// compare argument
        /// </summary>
        public DistanceMeasurementType DistanceType {
            get {
                // The stored Int32 is cast straight to the enum, and the context compares it only
                // against AllWithinTolerance. Any other stored number therefore takes the
                // single-distance branch.
                return (DistanceMeasurementType)(base.Properties["Sensor.Function.EdgePosition.MeasurementType"].ValueAsInt32);
            }
            set {
                // Writes and raises the event only on a real change, so setting the same type
                // twice raises nothing. The event matters because GetProcessResults returns two
                // entries (min, max) for AllWithinTolerance and one entry otherwise.
                if (base.Properties["Sensor.Function.EdgePosition.MeasurementType"].ValueAsInt32 != (int)value) {
                    base.Properties["Sensor.Function.EdgePosition.MeasurementType"].ValueAsInt32 = (int)value;
                    OnProcessResultsChanged(System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// the rank of the edge used for calculation
        /// </summary>
        public int EdgeFilter {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Edge.Filter"].ValueAsInt32;
            }
            set {
                base.Properties["Sensor.Function.EdgePosition.Edge.Filter"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// the maximal rank of the edges
        /// </summary>
        public int EdgeFilterMax {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Edge.Filter.Max"].ValueAsInt32;
            }
        }

        /// <summary>
        /// the threshold of the edge detection in percentage
        /// </summary>
        public int EdgeThreshold {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Edge.Threshold"].ValueAsInt32;
            }
            set {
                // Setters like this one raise no ProcessResultsChanged event; among the settings,
                // GetProcessResults depends only on DistanceType.
                base.Properties["Sensor.Function.EdgePosition.Edge.Threshold"].ValueAsInt32 = value;
            }
        }

        public EdgeTransitionType EdgeTransition {
            get {
                return (EdgeTransitionType)base.Properties["Sensor.Function.EdgePosition.Edge.Transition"].ValueAsInt32;
            }
            set {
                // The enum is stored by its integer value, the same way as DistanceType.
                base.Properties["Sensor.Function.EdgePosition.Edge.Transition"].ValueAsInt32 = (int)value;
            }
        }

        /// <summary>
        /// represents the percentage how many edge positions are required otherwise the function  fails
        /// </summary>
        public int RequiredEdgePercentage {
            get {
                return base.Properties["Sensor.Function.EdgePosition.RequiredEdgePercentage"].ValueAsInt32;
            }
            set {
                base.Properties["Sensor.Function.EdgePosition.RequiredEdgePercentage"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// indicates if the first edge position should be taken
        /// </summary>
        public bool FilterOnlyFirst {
            get {
                // Flags are kept as Int32 in the store and converted with BoolConverter in both
                // directions.
                return BoolConverter.ToBool(base.Properties["Sensor.Function.EdgePosition.Filter.OnlyFirst.Active"].ValueAsInt32);
            }
            set {
                // Replaces Value with a new Int32Value, unlike the numeric setters, which assign
                // ValueAsInt32.
                base.Properties["Sensor.Function.EdgePosition.Filter.OnlyFirst.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
            }
        }

        /// <summary>
        /// indicates if edge positions with less edge neighbors should be removed
        /// </summary>
        public bool FilterRemoveSingleEdges {
            get {
                return BoolConverter.ToBool(base.Properties["Sensor.Function.EdgePosition.Filter.Neighborhood.Active"].ValueAsInt32);
            }
            set {
                base.Properties["Sensor.Function.EdgePosition.Filter.Neighborhood.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
            }
        }

        /// <summary>
        /// inidcates if edge positions should be filtered out that are nearer to the side wall
        /// </summary>
        public bool FilterNextToLine {
            get {
                return BoolConverter.ToBool(base.Properties["Sensor.Function.EdgePosition.Filter.ObjectDistance.Active"].ValueAsInt32);
            }
            set {
                base.Properties["Sensor.Function.EdgePosition.Filter.ObjectDistance.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
            }
        }

        /// <summary>
        /// for edge positions filtered by <see cref="FilterNextToLine"/> this represents the max distance between edge position and side wall in mm
        /// </summary>
        public double FilterNextToLineMaxDistance {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Filter.ObjectDistance.MaxDistance"].ValueAsDouble;
            }
            set {
                base.Properties["Sensor.Function.EdgePosition.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value;
            }
        }

        /// <summary>
        /// Lower bound; the context passes it with MaxDistance to getFormatedValue for every
        /// displayed distance.
        /// </summary>
        public double MinDistance {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Distance.Min"].ValueAsDouble;
            }
            set {
                base.Properties["Sensor.Function.EdgePosition.Distance.Min"].ValueAsDouble = value;
            }
        }
        public double MaxDistance {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Distance.Max"].ValueAsDouble;
            }
            set {
                base.Properties["Sensor.Function.EdgePosition.Distance.Max"].ValueAsDouble = value;
            }
        }

        /// <summary>
        /// the edge position used as first extreme point. In camera coordinates
        /// </summary>
        public Point ExtremePointA {
            get {
                // The store key is spelled ExtremPoint, and this accessor and DeclareProperties
                // must keep exactly that spelling to find the property.
                return base.Properties["Sensor.Function.EdgePosition.Result.ExtremPoint.PointA"].ValueAsPoint;
            }
        }

        /// <summary>
        /// the edge position used as second extreme point. In camera coordinates
        /// </summary>
        public Point ExtremePointB {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Result.ExtremPoint.PointB"].ValueAsPoint;
            }
        }

        /// <summary>
        /// Raw Int32 from the store; the context divides it by 1000 before showing or writing it,
        /// so 85000 becomes 85.
        /// </summary>
        public int EdgePercantage {
            get {
                return base.Properties["Sensor.Function.EdgePosition.Result.EdgePercantage"].ValueAsInt32;
            }
        }


        /// <summary>
        /// Declare the properties of this function. Calls the base DeclareProperties 
        /// methode, too.
        /// </summary>
        /// <remarks>This should be private, but as it gets called in the base constructor, it can't be. Instead you can either provide a protected or public modifier</remarks>
        protected override void DeclareProperties() {
            // Base properties are declared first, then the ones of this function below.
            base.DeclareProperties();

            // Result values. Each name must match its accessor's string exactly, because accessors
            // look properties up by name and never use the id.
            DeclareProperty(new Core.Property(0x100, "Sensor.Function.EdgePosition.Result.Distance", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property(0x101, "Sensor.Function.EdgePosition.Result.Distance.Min", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property(0x102, "Sensor.Function.EdgePosition.Result.Distance.Max", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property(0x103, "Sensor.Function.EdgePosition.Result.EdgePercantage", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x107, "Sensor.Function.EdgePosition.Result.ExtremPoint.PointA", PointValue.PointTypeCode));
            DeclareProperty(new Core.Property(0x108, "Sensor.Function.EdgePosition.Result.ExtremPoint.PointB", PointValue.PointTypeCode));


            // Settings and the maximum edge rank follow. Here each id is paired with its name
            // once, and a differently spelled name would not match the accessor that uses it.
            DeclareProperty(new Core.Property(0x200, "Sensor.Function.EdgePosition.Edge.Filter.Max", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5120, "Sensor.Function.EdgePosition.Edge.Filter", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5121, "Sensor.Function.EdgePosition.Edge.Threshold", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5122, "Sensor.Function.EdgePosition.Edge.Transition", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5124, "Sensor.Function.EdgePosition.RequiredEdgePercentage", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5130, "Sensor.Function.EdgePosition.Filter.OnlyFirst.Active", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5133, "Sensor.Function.EdgePosition.Filter.Neighborhood.Active", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5136, "Sensor.Function.EdgePosition.Filter.ObjectDistance.Active", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5137, "Sensor.Function.EdgePosition.Filter.ObjectDistance.MaxDistance", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property(0x5140, "Sensor.Function.EdgePosition.MeasurementType", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5150, "Sensor.Function.EdgePosition.Distance.Min", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property(0x5151, "Sensor.Function.EdgePosition.Distance.Max", DoubleValue.DoubleTypeCode));
        }

    }

    /// <summary>
    /// Constructs functions of the type <see cref="EdgePosition"/>.
    /// </summary>
    public class EdgePositionBuilder : FunctionBuilder {
        /// <summary>
        /// Passes the type code, display name, class list and the resource fEdgePosition to the
        /// base builder.
        /// </summary>
        public EdgePositionBuilder()
            : base(
                EdgePosition.EdgePositionTypeCode,
                Resources.FunctionTypeNameEdgePosition,
                EdgePosition.Classes,
                Resources.fEdgePosition) {
        }

        /// <summary>
        /// Creates an EdgePosition bound to this builder.
        /// </summary>
        public override Function BuildFunction(short key, bool isTrackingFunction, Program parent) {
            return new EdgePosition(key, parent, this);
        }
    }

    /// <summary>
    /// Formats EdgePosition results. Every member casts Function to EdgePosition with as, which
    /// matches the constructor taking only an EdgePosition.
    /// </summary>
    public class EdgePositionContext : FunctionContext {

        public EdgePositionContext(EdgePosition function)
            : base(function) {
        }

        public override IDictionary<string, string> FormattedResults {
            get {
                // Keys are localized resource names; the indexer overwrites a repeated key instead
                // of throwing.
                IDictionary<string, string> list = new Dictionary<string, string>();
                var function = this.Function as EdgePosition;

                string name = null;
                string unit = Resources.mm;
                // AllWithinTolerance shows two rows, min and max; any other type shows the single
                // Distance. Each value is formatted with the function result and the
                // MinDistance/MaxDistance bounds, and the mm unit is appended.
                if (function.DistanceType == Model.Function.DistanceMeasurementType.AllWithinTolerance) {
                    name = Resources.ResultNameDistanceMin;
                    list[name] = getFormatedValue(function.Result, function.DistanceMin, function.MinDistance, function.MaxDistance) + " " + unit;
                    name = Resources.ResultNameDistanceMax;
                    list[name] = getFormatedValue(function.Result, function.DistanceMax, function.MinDistance, function.MaxDistance) + " " + unit;
                } else {
                    name = Resources.ResultNameDistance;
                    list[name] = list[name] = getFormatedValue(function.Result, function.Distance, function.MinDistance, function.MaxDistance) + " " + unit;
                }


                string name1 = Resources.ResultEdgePercantage;
                // The stored percentage is scaled down by 1000 before PercentFormatter formats it.
                string value1 = new PercentFormatter().Format(function.EdgePercantage / 1000);

                list[name1] = value1;

                // Called last and by ref, after all rows are filled, so ErrorTest sees the
                // complete list and may change or replace it.
                ErrorTest(this.Function.ResultType, ref list);
                return list;
            }
        }

        public override string FileFormattedResults {
            get {
                // The en-US culture gives a dot as decimal separator whatever the machine culture
                // is, matching the culture GetFormattedResults parses with.
                System.IFormatProvider provider = new System.Globalization.CultureInfo("en-US");
                var function = this.Function as EdgePosition;
                // Common prefix: type code, name, result and cycle time, separated by semicolons.
                string resLine = function.TypeCode + ";" +
                                 function.Name + ";" +
                                 function.Result + ";" +
                                 function.CycleTime;
                                 
                // The number after the prefix counts the values that follow: 3 for min, max and
                // percentage, 2 for distance and percentage. Example: min 1.25, max 4.5 and a
                // stored 85500 give ;3;1.25;4.5;85.5; after the prefix.
                if (function.DistanceType == Model.Function.DistanceMeasurementType.AllWithinTolerance) {
                    resLine = resLine + ";3;"
                        + function.DistanceMin.ToString(provider) + ";"
                        + function.DistanceMax.ToString(provider) + ";"
                        + ((float)function.EdgePercantage / 1000).ToString(provider) + ";";
                } else {
                    resLine = resLine + ";2;"
                        + function.Distance.ToString(provider) + ";"
                        + ((float)function.EdgePercantage / 1000).ToString(provider) + ";";
                }

                return resLine;
            }
        }

        public override string TestAreaName {
            get {
                // No test area name is reported for this function.
                return "";
            }
        }

        public override short FunctionTypeCode {
            get {
                return EdgePosition.EdgePositionTypeCode;
            }
        }

        /// <summary>
        /// Returns one labelled line per index: indexes 0 and 1 (min, max) for AllWithinTolerance,
        /// and only 0 otherwise. Any other index gives an empty string.
        /// </summary>
        public override string GetShortResult(int number) {
            string mm = Resources.mm;
            var function = this.Function as EdgePosition;
            if (function.DistanceType == Model.Function.DistanceMeasurementType.AllWithinTolerance) {
                if (number == 0) {
                    return Resources.ResultNameDistanceMin + ": " + getFormatedValue(function.Result, function.DistanceMin, function.MinDistance, function.MaxDistance) + " " + mm;
                } else if (number == 1) {
                    return Resources.ResultNameDistanceMax + ": " + getFormatedValue(function.Result, function.DistanceMax, function.MinDistance, function.MaxDistance) + " " + mm;
                }
                return "";
            } else {
                if (number == 0) {
                    return Resources.ResultNameDistance + ": " + getFormatedValue(function.Result, function.Distance, function.MinDistance, function.MaxDistance) + " " + mm;
                }
                return "";
            }
        }

        /// <summary>
        /// Rebuilds display rows from the value fields of a file line and chooses the layout by
        /// field count. Two fields mean distance and percentage; three mean min, max and
        /// percentage, the same counts FileFormattedResults writes. Each field is parsed with
        /// en-US, and a field that fails to parse puts ParseError in its own row while the other
        /// rows still fill.
        /// </summary>
        public static IDictionary<string, string> GetFormattedResults(string[] line) {
            System.IFormatProvider provider = new System.Globalization.CultureInfo("en-US");
            IDictionary<string, string> list = new Dictionary<string, string>();
            switch (line.Length) {
                case 2:
                    string name = Resources.ResultNameDistance;
                    string distanceFormat = Resources.ResultDistanceFormat;
                    try {
                        list[name] = string.Format(distanceFormat, float.Parse(line[0], provider));
                    } catch {
                        list[name] = Resources.ParseError;
                    }

                    string name1 = Resources.ResultEdgePercantage;
                    try {
                        // The percentage is parsed as float and truncated to int before
                        // formatting, so 85.5 becomes 85.
                        list[name1] = new PercentFormatter().Format((int)float.Parse(line[1], provider));
                    } catch {
                        list[name1] = Resources.ParseError;
                    }
                    break;
                case 3:
                    name = Resources.ResultNameDistanceMin;
                    distanceFormat = Resources.ResultDistanceFormat;
                    try {
                        list[name] = string.Format(distanceFormat, float.Parse(line[0], provider));
                    } catch {
                        list[name] = Resources.ParseError;
                    }
                    name = Resources.ResultNameDistanceMax;
                    try {
                        list[name] = string.Format(distanceFormat, float.Parse(line[1], provider));
                    } catch {
                        list[name] = Resources.ParseError;
                    }

                    name1 = Resources.ResultEdgePercantage;
                    try {
                        list[name1] = new PercentFormatter().Format((int)float.Parse(line[2], provider));
                    } catch {
                        list[name1] = Resources.ParseError;
                    }

                    break;
                default:
                    // Any other field count gives a single row, keyed by the empty string, that
                    // holds ParseError.
                    list[string.Empty] = Resources.ParseError;
                    break;
            }

            return list;
        }

        /// <summary>
        /// Keys 1 and 2 hold min and max under AllWithinTolerance, and key 1 holds the single
        /// distance otherwise. The DistanceType setter raises ProcessResultsChanged when this set
        /// changes.
        /// </summary>
        public override Dictionary<int, string> GetProcessResults() {
            var function = this.Function as EdgePosition;
            Dictionary<int, string> list = new Dictionary<int, string>();
            if (function.DistanceType == Model.Function.DistanceMeasurementType.AllWithinTolerance) {
                list.Add(1, Resources.ResultNameDistanceMin);
                list.Add(2, Resources.ResultNameDistanceMax);
            } else {
                list.Add(1, Resources.ResultNameDistance);
            }

            return list;
        }
    
    }

}
