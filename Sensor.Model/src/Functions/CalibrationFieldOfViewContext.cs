/*
 * Turns the two results of a field-of-view calibration, the pixel sizes in X and Y, into display
 * text keyed by localized result names, into one semicolon-separated line for files, and back from
 * stored fields into display text. File writing and parsing both use the en-US culture, so the
 * stored numbers keep a point as decimal separator whatever the user's culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Sensor.Core;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
    public class CalibrationFieldOfViewContext : FunctionContext
    {
        public CalibrationFieldOfViewContext(CalibrationFieldOfView function)
            : base(function)
        {
        }

        public override IDictionary<string, string> FormattedResults
        {
            // Each read builds a new dictionary from the function's current results; the keys come
            // from resources, so they follow the UI culture.
            get
            {
                Dictionary<string, string> results = new Dictionary<string, string>();
                Model.Functions.CalibrationFieldOfView function = (Model.Functions.CalibrationFieldOfView)this.Function;

                string s;

                s = Resources.ResultNamePixelSizeX;
                results[s] = CalibrationFieldOfViewContext.getFormatedMm(function.ResultPixelSizeX);

                s = Resources.ResultNamePixelSizeY;
                results[s] = CalibrationFieldOfViewContext.getFormatedMm(function.ResultPixelSizeY);

                return results;
            }
        }

        public override string FileFormattedResults
        {
            get
            {
                IFormatProvider format = new CultureInfo("en-US");
                Model.Functions.CalibrationFieldOfView function = (Model.Functions.CalibrationFieldOfView)this.Function;
                // The order is type code, name, result, cycle time, the result count 2, then the X
                // and Y pixel sizes, each followed by a semicolon, so the line ends with one.
                return function.TypeCode + ";" +
                        function.Name + ";" +
                        function.Result + ";" +
                        function.CycleTime + ";2;" +  //2 results
                        function.ResultPixelSizeX.ToString(format) + ";" +
                        function.ResultPixelSizeY.ToString(format) + ";";
            }
        }

        /// <summary>
        /// This function type reports no test area, and GetShortResult likewise returns an empty
        /// string for any number.
        /// </summary>
        public override string TestAreaName
        {
            get { return ""; }
        }

        public override short FunctionTypeCode
        {
            get { return CalibrationFieldOfView.CalibrationFieldOfViewTypeCode; }
        }

        public override string GetShortResult(int number)
        {
            return "";
        }

        /// <summary>
        /// Expects exactly the two pixel-size fields, X then Y, written in en-US form like
        /// FileFormattedResults; a null array throws when its length is read.
        /// </summary>
        public static IDictionary<string, string> GetFormattedResults(String[] line)
        {
            IFormatProvider format = new CultureInfo("en-US");
            IDictionary<string, string> results = new Dictionary<string, string>();
            int l = line.Length;
            string s;

            if (l == 2) // ResultPixelSizeX, ResultPixelSizeY
            {
                s = Resources.ResultNamePixelSizeX;
                // Each field is parsed on its own, so for ["0.05", "abc"] X is still formatted and
                // only Y becomes ParseError.
                try
                {
                    results[s] = CalibrationFieldOfViewContext.getFormatedMm(Single.Parse(line[0], format));
                }
                catch
                {
                    results[s] = Resources.ParseError;
                }

                s = Resources.ResultNamePixelSizeY;
                try
                {
                    results[s] = CalibrationFieldOfViewContext.getFormatedMm(Single.Parse(line[1], format));
                }
                catch
                {
                    results[s] = Resources.ParseError;
                }
            }
            else
            {
                // Any other field count gives one ParseError entry under the empty-string key
                // instead of the two named results.
                results[String.Empty] = Resources.ParseError;
            }

            return results;
        }
    }
}
