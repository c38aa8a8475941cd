/*
 * Turns a Caliper function's results into text in four forms: a display dictionary, a
 * semicolon-separated file line, per-index summaries, and display values rebuilt from a file
 * line's value fields. Every form branches on DistanceType. AllWithinTolerance reports DistanceMin
 * and DistanceMax, and any other type reports Distance alone. As a result the file line carries
 * three or two values, and GetFormattedResults tells the layouts apart by field count. Display
 * distances carry the mm unit, and file numbers use en-US formatting so they parse back with that
 * culture.
 */
namespace Sensor.Model.Functions
{
    public class CaliperContext : FunctionContext
    {
        public CaliperContext(Caliper function)
            : base(function)
        {

        }

        #region public properties

        public override System.Collections.Generic.IDictionary<string, string> FormattedResults
        {
            get
            {
                System.Collections.Generic.IDictionary<string, string> results = new System.Collections.Generic.Dictionary<string, string>();
                Caliper func;
                func = this.Function as Caliper;
                string key;
                // Unit text added after a space to every distance entry.
                string units = Sensor.Properties.Resources.mm;

                // Both extremes get their own entry, each checked against the same MinDistance and
                // MaxDistance limits.
                if (func.DistanceType == Sensor.Model.Function.DistanceMeasurementType.AllWithinTolerance)
                {
                    key = Sensor.Properties.Resources.ResultNameDistanceMin;
                    results[key] = getFormatedValue(func.Result, func.DistanceMin, func.MinDistance, func.MaxDistance) + " " + units;

                    key = Sensor.Properties.Resources.ResultNameDistanceMax;
                    results[key] = getFormatedValue(func.Result, func.DistanceMax, func.MinDistance, func.MaxDistance) + " " + units;
                }
                else
                {
                    key = Sensor.Properties.Resources.ResultNameDistance;
                    results[key] = getFormatedValue(func.Result, func.Distance, func.MinDistance, func.MaxDistance) + " " + units;
                }

                key = Sensor.Properties.Resources.ResultEdgePercantage;
                // Integer division truncates, so 87500 shows as 87.
                var value = new PercentFormatter().Format(func.EdgePercantage / 1000, new object[] { });
                results[key] = value;

                // Runs after all entries are filled and receives the dictionary by ref, keyed on
                // the function's result type.
                ErrorTest(this.Function.ResultType, ref results);

                return results;
            }
        }

        public override string FileFormattedResults
        {
            get
            {
                var info = new System.Globalization.CultureInfo("en-US");
                Caliper func;
                func = this.Function as Caliper;
                // Header fields are type code;name;result;cycle time. The separator after cycle
                // time is not added here; it comes from the count string appended below.
                string fileResult = "" + func.TypeCode + ";" + /* Typecode */
                    /* Name */ "" + func.Name + ";" +
                    /* Result */ "" + func.Result.ToString() + ";" +
                       /* CycleTime */ "" + func.CycleTime;
                if (func.DistanceType == Sensor.Model.Function.DistanceMeasurementType.AllWithinTolerance)
                {
                    // Three values follow: min, max, then the edge percentage as a float divided
                    // by 1000, with a trailing semicolon. For example, the line ends in
                    // ";3;1.2;3.4;87.5;".
                    fileResult += /* value Count*/ ";3;" +
                               /* value 1 */ "" + func.DistanceMin.ToString(info) + ";" +
                               /* value 2 */ "" + func.DistanceMax.ToString(info) + ";" +
                               /* value 3 */ "" + ((float)func.EdgePercantage / 1000.0f).ToString(info) + ";";
                }
                else
                {
                    // Two values, distance then percentage, matching case 2 in
                    // GetFormattedResults.
                    fileResult += /* value Count*/ ";2;" +
                               /* value 1 */ "" + func.Distance.ToString(info) + ";" +
                               /* value 2 */ "" + ((float)func.EdgePercantage / 1000.0f).ToString(info) + ";";
                }
                return fileResult;
            }
        }

        public override string TestAreaName { get { return ""; } }

        public override short FunctionTypeCode { get { return Sensor.Model.Functions.Caliper.CaliperTypeCode; } }

        public override string GetShortResult(int number)
        {
            Caliper func;
            func = this.Function as Caliper;
            string units = Sensor.Properties.Resources.mm;
            // Under AllWithinTolerance, index 0 gives the min line and index 1 the max line. For
            // any other type, only index 0 gives the distance. Every other index falls through to
            // the empty string.
            if (func.DistanceType == Sensor.Model.Function.DistanceMeasurementType.AllWithinTolerance)
            {
                if (number == 0)
                {
                    return Sensor.Properties.Resources.ResultNameDistanceMin + ": " + getFormatedValue(func.Result, func.DistanceMin, func.MinDistance, func.MaxDistance) + " " + units;
                }
                else if (number == 1)
                {
                    return Sensor.Properties.Resources.ResultNameDistanceMax + ": " + getFormatedValue(func.Result, func.DistanceMax, func.MinDistance, func.MaxDistance) + " " + units;
                }
            }
            else
            {
                if (number == 0)
                {
                    return Sensor.Properties.Resources.ResultNameDistance + ": " + getFormatedValue(func.Result, func.Distance, func.MinDistance, func.MaxDistance) + " " + units;
                }
            }

            return "";
        }

        #endregion public properties

        #region public utility methods

        public static System.Collections.Generic.IDictionary<string, string> GetFormattedResults(string[] line)
        {
            var info = new System.Globalization.CultureInfo("en-US");
            var results = new System.Collections.Generic.Dictionary<string, string>();

            string key;
            string format;
            // Field count picks the layout FileFormattedResults wrote: two values for a single
            // distance, three for min and max. Any other count gives one ParseError entry under
            // the empty-string key.
            switch (line.Length)
            {
                case 2:
                    key = Sensor.Properties.Resources.ResultNameDistance;
                    format = Sensor.Properties.Resources.ResultDistanceFormat;
                    // Distances are formatted unscaled through the ResultDistanceFormat resource,
                    // whereas AngleContext scales its angle by 100 first. A parse failure sets
                    // ParseError for this key only.
                    try { results[key] = string.Format(format, float.Parse(line[0], info)); }
                    catch { results[key] = Sensor.Properties.Resources.ParseError; }

                    key = Sensor.Properties.Resources.ResultEdgePercantage;
                    // Truncated to a whole number, so "87.5" becomes 87.
                    try { results[key] = new PercentFormatter().Format((int)float.Parse(line[1], info), new object[] { }); }
                    catch { results[key] = Sensor.Properties.Resources.ParseError; }
                    break;

                case 3:
                    key = Sensor.Properties.Resources.ResultNameDistanceMin;
                    format = Sensor.Properties.Resources.ResultDistanceFormat;
                    // Min and max share the format string read just above.
                    try { results[key] = string.Format(format, float.Parse(line[0], info)); }
                    catch { results[key] = Sensor.Properties.Resources.ParseError; }

                    key = Sensor.Properties.Resources.ResultNameDistanceMax;
                    try { results[key] = string.Format(format, float.Parse(line[1], info)); }
                    catch { results[key] = Sensor.Properties.Resources.ParseError; }

                    key = Sensor.Properties.Resources.ResultEdgePercantage;
                    // The percentage is the third field in this layout and is truncated the same
                    // way.
                    try { results[key] = new PercentFormatter().Format((int)float.Parse(line[2], info), new object[] { }); }
                    catch { results[key] = Sensor.Properties.Resources.ParseError; }
                    break;

                default:
                    results[string.Empty] = Sensor.Properties.Resources.ParseError;
                    break;
            }

            return results;
        }

        #endregion public utility methods

        public override System.Collections.Generic.Dictionary<int, string> GetProcessResults()
        {
            var func = this.Function as Caliper;

            var results = new System.Collections.Generic.Dictionary<int, string>();

            // Keys start at 1 here, whereas AngleContext uses 0. AllWithinTolerance yields two
            // entries and any other type one, which is why Caliper raises OnProcessResultsChanged
            // when DistanceType changes.
            if (func.DistanceType == Sensor.Model.Function.DistanceMeasurementType.AllWithinTolerance)
            {
                results.Add(1, Sensor.Properties.Resources.ResultNameDistanceMin);
                results.Add(2, Sensor.Properties.Resources.ResultNameDistanceMax);
            }
            else
            {
                results.Add(1, Sensor.Properties.Resources.ResultNameDistance);
            }

            return results;
        }
    }
}
