/*
 * Exposes a circle-locating tracking function as typed properties over a named property store, a
 * builder that creates it, and a context that turns its results into display text and file text.
 * LocateCircle declares each property in DeclareProperties with a numeric id, a name and a value
 * type, and each accessor reads or writes the store by that same name string. Results are an
 * absolute position, X/Y positions relative to the camera, the best circle and an edge percentage.
 * LocateCircleContext writes five of these values into a semicolon-separated file line, and
 * GetFormattedResults reads that layout back into display rows.
 */
using System;
using System.Collections.Generic;

using Foundation;

using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Model.Functions {
    /// <summary>
    /// represents a <see cref="Function"/> to locate a circle like end cover
    /// </summary>
    public class LocateCircle : Function {
        /// <summary>
        /// Type code used by the builder and returned by the context's FunctionTypeCode.
        /// </summary>
        public static readonly short LocateCircleTypeCode = 15;
        /// <summary>
        /// Marks this function as a tracking function; passed to the base builder.
        /// </summary>
        public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.tracking };

        /// <summary>
        /// Constructor of the class <see cref="LocateCircle"/>.
        /// It calls the base constructor.
        /// </summary>
        /// <param name="key">the unique key (number) of this function</param>
        /// <param name="parent">the parent <see cref="Program"/> of this function</param>
        public LocateCircle(short key, Program parent, FunctionBuilder builder)
            : base(key, parent, builder) {
        }

        /// <summary>
        /// Builds a new context on each read; the context reads all values back from this function.
        /// </summary>
        public override FunctionContext Context {
            get {
                return new LocateCircleContext(this);
            }
        }

        /// <summary>
        /// the relative X position (camera)
        /// </summary>
        public double ResultPositionX {
            get {
                return base.Properties["Sensor.Function.LocateCircle.Result.Position.X"].ValueAsDouble;
            }
        }

        /// <summary>
        /// the relative Y position (camera)
        /// </summary>
        public double ResultPositionY {
            get {
                return base.Properties["Sensor.Function.LocateCircle.Result.Position.Y"].ValueAsDouble;
            }
        }
        
        /// <summary>
        /// the position in mm (world coordinates)
        /// </summary>
        public Core.Position ResultAbsolutePosition {
            get {
                // The stored value must be a PositionValue, as declared with PositionTypeCode.
                // Otherwise the as-cast gives null and reading .Value throws a
                // NullReferenceException.
                return (base.Properties["Sensor.Function.LocateCircle.Result.AbsolutePosition"].Value as PositionValue).Value;
            }
        }

        /// <summary>
        /// the rank of the edge used for calculation
        /// </summary>
        public int EdgeFilter {
            get {
                return base.Properties["Sensor.Function.LocateCircle.Edge.Filter"].ValueAsInt32;
            }
            set {
                base.Properties["Sensor.Function.LocateCircle.Edge.Filter"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// the maximal rank of the edges
        /// </summary>
        public int EdgeFilterMax {
            get {
                return base.Properties["Sensor.Function.LocateCircle.Edge.Filter.Max"].ValueAsInt32;
            }
        }

        /// <summary>
        /// the threshold of the edge detection in percentage
        /// </summary>
        public int EdgeThreshold {
            get {
                return base.Properties["Sensor.Function.LocateCircle.Edge.Threshold"].ValueAsInt32;
            }
            set {
                base.Properties["Sensor.Function.LocateCircle.Edge.Threshold"].ValueAsInt32 = value;
            }
        }

        public EdgeTransitionType EdgeTransition {
            get {
                return (EdgeTransitionType)base.Properties["Sensor.Function.LocateCircle.Edge.Transition"].ValueAsInt32;
            }
            set {
                base.Properties["Sensor.Function.LocateCircle.Edge.Transition"].ValueAsInt32 = (int)value;
            }
        }

        /// <summary>
        /// represents the percentage how many edge positions are required otherwise the function  fails
        /// </summary>
        public int RequiredEdgePercentage {
            get {
                return base.Properties["Sensor.Function.LocateCircle.RequiredEdgePercentage"].ValueAsInt32;
            }
            set {
                base.Properties["Sensor.Function.LocateCircle.RequiredEdgePercentage"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// indicates if the first edge position should be taken
        /// </summary>
        public bool FilterOnlyFirst {
            get {
                // Flags are stored as Int32 through BoolConverter; the setter writes a new
                // Int32Value rather than assigning ValueAsInt32.
                return BoolConverter.ToBool(base.Properties["Sensor.Function.LocateCircle.Filter.OnlyFirst.Active"].ValueAsInt32);
            }
            set {
                base.Properties["Sensor.Function.LocateCircle.Filter.OnlyFirst.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
            }
        }

        /// <summary>
        /// indicates if edge positions with less edge neighbors should be removed
        /// </summary>
        public bool FilterRemoveSingleEdges {
            get {
                return BoolConverter.ToBool(base.Properties["Sensor.Function.LocateCircle.Filter.Neighborhood.Active"].ValueAsInt32);
            }
            set {
                base.Properties["Sensor.Function.LocateCircle.Filter.Neighborhood.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
            }
        }

        /// <summary>
        /// inidcates if edge positions should be filtered out that are nearer to the side wall
        /// </summary>
        public bool FilterNextToLine {
            get {
                return BoolConverter.ToBool(base.Properties["Sensor.Function.LocateCircle.Filter.ObjectDistance.Active"].ValueAsInt32);
            }
            set {
                base.Properties["Sensor.Function.LocateCircle.Filter.ObjectDistance.Active"].Value = new Int32Value(BoolConverter.ToInt32(value));
            }
        }

        /// <summary>
        /// for edge positions filtered by <see cref="FilterNextToLine"/> this represents the max distance between edge position and side wall in mm
        /// </summary>
        public double FilterNextToLineMaxDistance {
            get {
                return base.Properties["Sensor.Function.LocateCircle.Filter.ObjectDistance.MaxDistance"].ValueAsDouble;
            }
            set {
                base.Properties["Sensor.Function.LocateCircle.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value;
            }
        }
        
        /// <summary>
        /// the position in camera coordinates of the best circle
        /// </summary>
        public Core.Circle ResultBestCircle {
            get {
                // Read through ValueAsCircle, matching the CircleTypeCode it is declared with.
                return base.Properties["Sensor.Function.LocateCircle.Result.BestCircle"].ValueAsCircle;
            }
        }
        /// <summary>
        /// Raw Int32; the context divides it by 1000 for display and file output.
        /// </summary>
        public int ResultEdgePercantage {
            get {
                return base.Properties["Sensor.Function.LocateCircle.Result.EdgePercantage"].ValueAsInt32;
            }
        }


        /// <summary>
        /// Declare the properties of this function. Calls the base DeclareProperties 
        /// methode, too.
        /// </summary>
        /// <remarks>This should be private, but as it gets called in the base constructor, it can't be. Instead you can either provide a protected or public modifier</remarks>
        protected override void DeclareProperties() {
            // Base properties first, then the result and setting properties of this function.
            base.DeclareProperties();

            // Each result name here must match its accessor's string exactly, because accessors
            // find properties by name.
            DeclareProperty(new Core.Property(0x100, "Sensor.Function.LocateCircle.Result.Position.X", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property(0x101, "Sensor.Function.LocateCircle.Result.Position.Y", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property(0x103, "Sensor.Function.LocateCircle.Result.EdgePercantage", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x105, "Sensor.Function.LocateCircle.Result.BestCircle", CircleValue.CircleTypeCode));
            DeclareProperty(new Core.Property(0x10A, "Sensor.Function.LocateCircle.Result.AbsolutePosition", PositionValue.PositionTypeCode));

            DeclareProperty(new Core.Property(0x200, "Sensor.Function.LocateCircle.Edge.Filter.Max", Int32Value.Int32TypeCode));
            // The settings use the same ids as the EdgePosition settings, under LocateCircle
            // names.
            DeclareProperty(new Core.Property(0x5120, "Sensor.Function.LocateCircle.Edge.Filter", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5121, "Sensor.Function.LocateCircle.Edge.Threshold", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5122, "Sensor.Function.LocateCircle.Edge.Transition", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5124, "Sensor.Function.LocateCircle.RequiredEdgePercentage", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5130, "Sensor.Function.LocateCircle.Filter.OnlyFirst.Active", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5133, "Sensor.Function.LocateCircle.Filter.Neighborhood.Active", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5136, "Sensor.Function.LocateCircle.Filter.ObjectDistance.Active", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property(0x5137, "Sensor.Function.LocateCircle.Filter.ObjectDistance.MaxDistance", DoubleValue.DoubleTypeCode));
        }

    }

    /// <summary>
    /// Constructs functions of the type <see cref="LocateCircle"/>.
    /// </summary>
    public class LocateCircleBuilder : FunctionBuilder {
        /// <summary>
        /// Passes the type code, display name, class list and the resource fLocateCircle to the
        /// base builder.
        /// </summary>
        public LocateCircleBuilder()
            : base(
                LocateCircle.LocateCircleTypeCode,
                Resources.FunctionTypeNameLocateCircle,
                LocateCircle.Classes,
				Resources.fLocateCircle) {
        }

        /// <summary>
        /// Creates a LocateCircle bound to this builder.
        /// </summary>
        public override Function BuildFunction(short key, bool isTrackingFunction, Program parent) {
            return new LocateCircle(key, parent, this);
        }
    }

    /// <summary>
    /// Formats LocateCircle results; its members cast Function to LocateCircle with as.
    /// </summary>
    public class LocateCircleContext : FunctionContext {

        public LocateCircleContext(LocateCircle function)
            : base(function) {
        }

        public override IDictionary<string, string> FormattedResults {
            get {
                IDictionary<string, string> list = new Dictionary<string, string>();
                string name = Resources.ResultNamePositionX;
                string name1 = Resources.ResultNamePositionY;
                string positionFormat = Resources.PositionFormat;
                var function = this.Function as LocateCircle;
                // Each row puts an absolute coordinate and the matching relative camera coordinate
                // into PositionFormat; for example, the X row uses ResultAbsolutePosition.X and
                // ResultPositionX.
                string value = string.Format(positionFormat, function.ResultAbsolutePosition.X, function.ResultPositionX);
                string value1 = string.Format(positionFormat, function.ResultAbsolutePosition.Y, function.ResultPositionY);
                list[name] = value;
                list[name1] = value1;

                string name2 = Resources.ResultEdgePercantage;
                // The stored percentage is scaled down by 1000 before formatting, as in
                // EdgePosition.
                string value2 = new PercentFormatter().Format(function.ResultEdgePercantage / 1000);

                list[name2] = value2;

                // Called last and by ref, so ErrorTest sees every row and may change or replace
                // the list.
                ErrorTest(this.Function.ResultType, ref list);
                return list;
            }
        }

        public override string FileFormattedResults {
            get {
                System.IFormatProvider provider = new System.Globalization.CultureInfo("en-US");
                var function = this.Function as LocateCircle;
                // Same prefix as EdgePosition, then 5 for the five values: absolute X, absolute Y,
                // relative X, relative Y and edge percentage. The relative values and the
                // percentage are formatted with en-US, while the absolute coordinates are
                // concatenated directly.
                return function.TypeCode + ";" +
                        function.Name + ";" +
                        function.Result + ";" +
                        function.CycleTime + ";" +
                        "5;" +
                        function.ResultAbsolutePosition.X + ";" +
                        function.ResultAbsolutePosition.Y + ";" +
                        function.ResultPositionX.ToString(provider) + ";" +
                        function.ResultPositionY.ToString(provider) + ";" +
                        ((float)function.ResultEdgePercantage / 1000).ToString(provider) + ";";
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
                return LocateCircle.LocateCircleTypeCode;
            }
        }

        /// <summary>
        /// Index 0 gives a single space and any other index an empty string; no result value
        /// appears here.
        /// </summary>
        public override string GetShortResult(int number) {
            if (number == 0) {
                return " ";
            }
            return "";
        }

        /// <summary>
        /// Expects five value fields, in the order FileFormattedResults writes them. The absolute
        /// coordinates (fields 0 and 1) go into the format as text, and only the relative ones
        /// (fields 2 and 3) are parsed, so an unparsable relative field puts ParseError in its row.
        /// Any other length gives one ParseError row under the empty key.
        /// </summary>
        public static IDictionary<string, string> GetFormattedResults(string[] line) {
            System.IFormatProvider provider = new System.Globalization.CultureInfo("en-US");
            IDictionary<string, string> list = new Dictionary<string, string>();
            int lineCount = line.Length;
            if (lineCount == 5) {
                string name = Resources.ResultNamePositionX;
                string name1 = Resources.ResultNamePositionY;
                string positionFormat = Resources.PositionFormat;
                try {
                    list[name] = string.Format(positionFormat, line[0], float.Parse(line[2], provider));
                } catch {
                    list[name] = Resources.ParseError;
                }
                try {
                    list[name1] = string.Format(positionFormat, line[1], float.Parse(line[3], provider));
                } catch {
                    list[name1] = Resources.ParseError;
                }

                string name2 = Resources.ResultEdgePercantage;
                try {
                    // The percentage is parsed as float and truncated to int before formatting, so
                    // 85.5 becomes 85.
                    list[name2] = new PercentFormatter().Format((int)float.Parse(line[4], provider));
                } catch {
                    list[name2] = Resources.ParseError;
                }
            } else {
                list[string.Empty] = Resources.ParseError;
            }

            return list;
        }


        /// <summary>
        /// Fixed keys 0 and 1 for X and Y; unlike in EdgePosition, this set depends on no setting.
        /// </summary>
        public override Dictionary<int, string> GetProcessResults() {
            return new Dictionary<int, string>() 
            { { 0, Resources.ResultNamePositionX }
            , { 1, Resources.ResultNamePositionY } 
            };
        }

    }
}
