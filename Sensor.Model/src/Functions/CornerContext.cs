/*
 * Turns a Corner function's stored results into text in three ways. FormattedResults builds
 * display strings keyed by localized result names, and FileFormattedResults builds a
 * semicolon-separated file line. The static GetFormattedResults rebuilds display strings from the
 * value fields of such a line. The file line writes a count of 6 ahead of six value fields, which
 * is exactly the field count GetFormattedResults requires. Edge percentage is divided by 1000
 * wherever it leaves the function.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
	public class CornerContext : FunctionContext
	{
		public CornerContext(Corner function)
			: base(function)
		{ }

		public override IDictionary<string, string> FormattedResults
		{
			get
			{
				IDictionary<string, string> results = new Dictionary<string, string>();

				string resultPositionXStr = Resources.ResultNamePositionX;
				string resultPositionYStr = Resources.ResultNamePositionY;
				string positionFormatStr = Resources.PositionFormat;

				Corner cornerFunction = Function as Corner;
				// The position format receives the absolute coordinate first and the relative
				// PositionX or PositionY second.
				string valuePositionXStr = string.Format(positionFormatStr, cornerFunction.AbsolutePosition.X, cornerFunction.PositionX);
				string valuePositionYStr = string.Format(positionFormatStr, cornerFunction.AbsolutePosition.Y, cornerFunction.PositionY);
				results[resultPositionXStr] = valuePositionXStr;
				results[resultPositionYStr] = valuePositionYStr;

				string resultRotationStr = Resources.DegreeFormat;
				string valueRotationStr = Resources.Rotation;
				// The entry is keyed by the Rotation resource and formatted with the DegreeFormat
				// resource.
				results[valueRotationStr] = string.Format(resultRotationStr, cornerFunction.Rotation);

				string resultPercentageStr = Resources.ResultEdgePercantage;
				// Integer division truncates: a stored 87654 becomes 87 before PercentFormatter
				// sees it.
				string valuePercentageStr = new PercentFormatter().Format(cornerFunction.EdgePercantage / 1000);
				results[resultPercentageStr] = valuePercentageStr;

				// ErrorTest receives the result type and the dictionary by ref only after every
				// entry has been set.
				ErrorTest(Function.ResultType, ref results);

				return results;
			}
		}

		public override string FileFormattedResults
		{
			get
			{
				IFormatProvider enformatProvider = new CultureInfo("en-US");
				Corner function = Function as Corner;
				// The fields are type code, name, result, cycle time, the count 6, absolute X and
				// Y, relative X and Y, rotation and edge percentage as a float (87654 gives
				// 87.654), each followed by a semicolon. The absolute coordinates are concatenated
				// without the en-US provider that the later numbers use.
				string result = function.TypeCode + ";" +
				                function.Name + ";" +
				                function.Result.ToString() + ";" +
				                function.CycleTime + ";" +
				                6 + ";" +
				                function.AbsolutePosition.X + ";" +
				                function.AbsolutePosition.Y + ";" +
				                function.PositionX.ToString(enformatProvider) + ";" +
				                function.PositionY.ToString(enformatProvider) + ";" +
				                function.Rotation.ToString(enformatProvider) + ";" +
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
				return Corner.CornerTypeCode;
			}
		}

		public override string GetShortResult(int number)
		{
			// Only index 0 gets a single space; every other index gets an empty string.
			if (number == 0) return " ";
			return "";
		}

		/// <summary>
		/// Expects the six value fields in file order. Each field is parsed in its own try, so one
		/// bad value marks only its own entry with ParseError. Any other length yields a single
		/// ParseError entry under the empty key.
		/// </summary>
		public static IDictionary<string, string> GetFormattedResults(string[] line)
		{
			CultureInfo enformatProvider = new CultureInfo("en-US");
			IDictionary<string, string> results = new Dictionary<string, string>();
			if (line.Length == 6)
			{
				string resultPositionXStr = Resources.ResultNamePositionX;
				string resultPositionYStr = Resources.ResultNamePositionY;
				string positionFormatStr = Resources.PositionFormat;

				try
				{
					// Absolute X is inserted as the raw string; only the relative value is parsed
					// with en-US.
					results[resultPositionXStr] = string.Format(positionFormatStr, line[0], float.Parse(line[2], enformatProvider));
				}
				catch
				{
					results[resultPositionXStr] = Resources.ParseError;
				}
				try
				{
					results[resultPositionYStr] = string.Format(positionFormatStr, line[1], float.Parse(line[3], enformatProvider));
				}
				catch
				{
					results[resultPositionYStr] = Resources.ParseError;
				}

				string resultRotationStr = Resources.Rotation;
				try
				{
					// Rotation is scaled by 100 and truncated for DegreeFormatter, so "12.345"
					// becomes 1234.
					results[resultRotationStr] = new DegreeFormatter().Format((int) (float.Parse(line[4], enformatProvider)*100));
				}
				catch
				{
					results[resultRotationStr] = Resources.ParseError;
				}

				string resultPercentageStr = Resources.ResultEdgePercantage;
				try
				{
					// Truncates the already divided percentage, so "87.654" becomes 87, the same
					// value the live display shows.
					results[resultPercentageStr] = new PercentFormatter().Format((int) float.Parse(line[5], enformatProvider));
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
			// Maps result indices 0 to 2 to the X, Y and rotation names; edge percentage has no
			// index.
			return new Dictionary<int, string>
			       	{
			       		{0, Resources.ResultNamePositionX},
			       		{1, Resources.ResultNamePositionY},
			       		{2, Resources.Rotation},
			       	};
		}
	}
}
