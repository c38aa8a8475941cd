/*
 * Turns an Angle function's results into text in four forms: a localized name-to-value dictionary
 * for display, a semicolon-separated result-file line, a one-line summary, and display values
 * rebuilt from a file line's value fields. Each instance member casts Function back to Angle, so
 * the context must wrap an Angle. File numbers use en-US formatting, so the decimal separator is a
 * point and GetFormattedResults can parse them with the same culture.
 */
namespace Sensor.Model.Functions
{
    public class AngleContext : FunctionContext
    {
        public AngleContext(Angle function)
            : base(function)
        {

        }

        #region public properties

        public override System.Collections.Generic.IDictionary<string, string> FormattedResults
        {
            get
            {
                System.Collections.Generic.IDictionary<string, string> results = new System.Collections.Generic.Dictionary<string, string>();

                string key;

                key = Sensor.Properties.Resources.ResultNameAngle;
                Angle func;
                func = this.Function as Angle;
                // getFormatedValue receives the overall result and both angle limits along with
                // the angle itself.
                results[key] = getFormatedValue(func.Result, func.AngleResult, func.MinAngle, func.MaxAngle) + Sensor.Properties.Resources.DegreeChar;

                key = Sensor.Properties.Resources.ResultEdgePercantage;
                // Integer division truncates: 87500 becomes 87 before PercentFormatter sees it.
                var value = new PercentFormatter().Format(func.EdgePercantage / 1000, new object[] { });
                results[key] = value;

                // Runs after both entries are filled and receives the dictionary by ref, keyed on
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
                Angle func;
                func = this.Function as Angle;
                // Layout is type code;name;result;cycle time;value count;angle;edge percentage;
                // with a trailing semicolon. The count is the literal 2, which matches the length
                // check in GetFormattedResults. The percentage uses float division, so 87500 is
                // written as 87.5.
                return /* Typecode */ "" + func.TypeCode + ";" +
                       /* Name */ "" + func.Name + ";" +
                    /* Result */ "" + func.Result.ToString() + ";" +
                    /* CycleTime */ "" + func.CycleTime + ";" +
                     /* value Count*/ "" + "2" + ";" +
                       /* value 1 */ "" + func.AngleResult.ToString(info) + ";" +
                       /* value 2 */ "" + ((float)func.EdgePercantage / 1000.0f).ToString(info) + ";";
            }
        }

        public override string TestAreaName { get { return ""; } }

        public override short FunctionTypeCode { get { return Sensor.Model.Functions.Angle.AngleTypeCode; } }

        public override string GetShortResult(int number)
        {
            // Only index 0 has a summary; any other index gives an empty string.
            if (number == 0)
            {
                Angle func;
                func = this.Function as Angle;
                return Sensor.Properties.Resources.ResultNameAngle + ": " + getFormatedValue(func.Result, func.AngleResult, func.MinAngle, func.MaxAngle) + Sensor.Properties.Resources.DegreeChar;
            }
            return "";
        }

        #endregion public properties

        #region public utility methods

        public static System.Collections.Generic.IDictionary<string, string> GetFormattedResults(string[] line)
        {
            var info = new System.Globalization.CultureInfo("en-US");
            var results = new System.Collections.Generic.Dictionary<string, string>();

            var count = line.Length;
            // Accepts exactly the two value fields that FileFormattedResults writes after its
            // count. Any other length yields one ParseError entry under the empty-string key.
            if (count == 2)
            {
                string key;

                key = Sensor.Properties.Resources.ResultNameAngle;
                // The angle is scaled by 100 and truncated before DegreeFormatter, so "12.5"
                // becomes 1250. A failed parse puts ParseError under this key only, and the
                // percentage is still parsed.
                try { results[key] = new DegreeFormatter().Format((int)(float.Parse(line[0], info) * 100.0f), new object[] { }); }
                catch { results[key] = Sensor.Properties.Resources.ParseError; }

                key = Sensor.Properties.Resources.ResultEdgePercantage;
                // Truncated to a whole number, so "87.5" becomes 87.
                try { results[key] = new PercentFormatter().Format((int)float.Parse(line[1], info), new object[] { }); }
                catch { results[key] = Sensor.Properties.Resources.ParseError; }
            }
            else { results[string.Empty] = Sensor.Properties.Resources.ParseError; }
            return results;
        }

        #endregion public utility methods

        public override System.Collections.Generic.Dictionary<int, string> GetProcessResults()
        {
            // A single process result, the angle, listed under key 0.
            return new System.Collections.Generic.Dictionary<int, string>()
                                          {
                                              {0, Sensor.Properties.Resources.ResultNameAngle}
                                          };
        }
    }
}
