/*
 * Formats an EdgeRotation function's angle and edge percentage for display, for a
 * semicolon-separated file line, and back from the two value fields of such a line. The displayed
 * angle goes through getFormatedValue with the result and the min and max angle, and the degree
 * sign is appended afterwards. FormattedResults and GetShortResult both show the angle this way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
	public class EdgeRotationContext : FunctionContext
	{
		public EdgeRotationContext(EdgeRotation function) : base(function) { }

		public override IDictionary<string, string> FormattedResults
		{
			get
			{
				IDictionary<string, string> results = new Dictionary<string, string>();

				string resultAngleStr = Resources.ResultNameAngle;
				EdgeRotation angleRotationFunction = Function as EdgeRotation;
                // The degree character is appended after getFormatedValue returns, not inside it.
                results[resultAngleStr] = getFormatedValue(angleRotationFunction.Result, angleRotationFunction.AngleResult, angleRotationFunction.MinAngle, angleRotationFunction.MaxAngle) + Resources.DegreeChar;

				string resultPercentageStr = Resources.ResultEdgePercantage;
                // Integer division truncates: a stored 87654 becomes 87.
                string valuePercentageStr = new PercentFormatter().Format(angleRotationFunction.EdgePercantage / 1000);
				results[resultPercentageStr] = valuePercentageStr;

				ErrorTest(Function.ResultType, ref results);

				return results;
			}
		}

		public override string FileFormattedResults
		{
			get
			{
				IFormatProvider enformatProvider = new CultureInfo("en-US");
				EdgeRotation function = Function as EdgeRotation;
				// The fields are type code, name, result, cycle time, the count 2, angle and edge
				// percentage as a float (87654 gives 87.654), each followed by a semicolon; the
				// count matches the two fields GetFormattedResults requires.
				string result = function.TypeCode + ";" +
				                function.Name + ";" +
				                function.Result.ToString() + ";" +
				                function.CycleTime + ";" +
				                2 + ";" +
								function.AngleResult.ToString(enformatProvider) + ";" +
				                (function.EdgePercantage / 1000f).ToString(enformatProvider) + ";";
				return result;
			}
		}

		public override string TestAreaName
		{
			get { return ""; }
		}

		public override short FunctionTypeCode
		{
			get
			{
				return EdgeRotation.EdgeRotationTypeCode;
			}
		}

		public override string GetShortResult(int number)
		{
			if (number == 0)
			{
				EdgeRotation function = Function as EdgeRotation;
                // Only index 0 yields text, the angle name followed by the same formatted value
                // and degree sign as FormattedResults.
                return Resources.ResultNameAngle + ": " + getFormatedValue(function.Result, function.AngleResult, function.MinAngle, function.MaxAngle) + Resources.DegreeChar + "";
			}
			return "";
		}

		/// <summary>
		/// Expects exactly the two value fields. Each field is parsed in its own try, and any other
		/// length yields one ParseError entry under the empty key.
		/// </summary>
		public static IDictionary<string, string> GetFormattedResults(string[] line)
		{
			CultureInfo enformatProvider = new CultureInfo("en-US");
			IDictionary<string, string> results = new Dictionary<string, string>();
			if (line.Length == 2)
			{
				string resultAngleStr = Resources.ResultNameAngle;
				try
				{
                    // The angle is scaled by 100 and truncated for DegreeFormatter, so "12.345"
                    // becomes 1234.
                    results[resultAngleStr] = new DegreeFormatter().Format((int)(float.Parse(line[0], enformatProvider) * 100));
				}
				catch
				{
					results[resultAngleStr] = Resources.ParseError;
				}

				string resultPercentageStr = Resources.ResultEdgePercantage;
				try
				{
                    // Truncates the already divided percentage, so "87.654" becomes 87.
                    results[resultPercentageStr] = new PercentFormatter().Format((int)float.Parse(line[1], enformatProvider));
				}
				catch
				{
					results[resultPercentageStr] = Resources.ParseError;
				}
			}
			else
			{
				results[string.Empty] = Resources.ParseError;
			}
			return results;
		}

		public override Dictionary<int, string> GetProcessResults()
		{
			// Only the angle has a process result index; edge percentage has none.
			return new Dictionary<int, string>
			       	{
			       		{0, Resources.ResultNameAngle},
			       	};
		}
	}
}
