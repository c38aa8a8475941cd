/*
 * Turns a BrightnessPercentage's result into display text and into a semicolon-separated file
 * line. A static parser turns the stored field back into a display dictionary. The live paths read
 * the function the context was built with. The static path works only on string fields and returns
 * a dictionary holding the value or a parse-error text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Foundation;
using Sensor.Core;
using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
	public class BrightnessPercentageContext : FunctionContext
	{
		public BrightnessPercentageContext(BrightnessPercentage function) : base(function)
		{
		}

		public override IDictionary<string, string> FormattedResults
		{
			get
			{
				IDictionary<string, string> resultDictionary = new Dictionary<string, string>();

				string percentageResultKey = Resources.ResultNamePercentage;
				BrightnessPercentage function = Function as BrightnessPercentage;

				// Integer division drops the fraction before formatting, so a stored 45678 is
				// passed to the formatter as 45.
				resultDictionary[percentageResultKey] = new PercentFormatter().Format(function.Percentage/1000);

				// Runs after the entry is added, so ErrorTest receives the filled dictionary by
				// reference.
				this.ErrorTest(this.Function.ResultType, ref resultDictionary);
				return resultDictionary;
			}
		}

		public override string FileFormattedResults
		{
			get
			{
				IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
				BrightnessPercentage function = Function as BrightnessPercentage;

				// The fields are type code, name, result, cycle time, a count of 1, then the
				// value. Dividing by 1000f keeps the fraction, and en-US forces a '.' separator:
				// 45678 becomes "45.678".
				return (function.TypeCode + ";" + function.Name + ";" + function.Result + ";" + function.CycleTime + ";" + "1;"+ (function.Percentage / 1000f).ToString(culture) + ";");
			}
		}

		public override String TestAreaName { get { return Resources.TestArea; } }

		public override short FunctionTypeCode
		{
			get
			{
				return BrightnessPercentage.BrightnessPercentageTypeCode;
			}
		}

		/// <summary>
		/// The number argument is ignored, because this function has a single result.
		/// </summary>
		public override string GetShortResult(int number)
		{
			return Resources.ResultNamePercentage + ": " + new PercentFormatter().Format(((Function as BrightnessPercentage).Percentage / 1000));
		}

		/// <summary>
		/// Expects exactly one field. A value of "45.678" is parsed with en-US and truncated to 45,
		/// which matches the live display.
		/// </summary>
		public static IDictionary<string, string> GetFormattedResults(String[] line)
		{
			IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
			IDictionary<string, string> resultDictionary = new Dictionary<string, string>();
			int resultCount = line.Length;

            if (resultCount == 1)
            {
                // Percentage
                string percentageResultKey = Resources.ResultNamePercentage;
                // Any exception from parsing turns into the ParseError text, so a bad field does
                // not abort the caller.
                try
                {
                    resultDictionary[percentageResultKey] = new PercentFormatter().Format((int)float.Parse(line[0], culture));
                }
                catch
                {
                    resultDictionary[percentageResultKey] = Resources.ParseError;
                }
            }
            else
            {
                // A wrong field count gives a single entry under the empty key.
                resultDictionary[String.Empty] = Resources.ParseError;
            }

            return resultDictionary;
        }

        /// <summary>
        /// Maps result index 0 to the percentage name, the only result this function reports.
        /// </summary>
        public override Dictionary<int, string> GetProcessResults()
        {
            return new Dictionary<int, string>()
                    {
                        { 0, Resources.ResultNamePercentage }
                    };
        }
    }
}
