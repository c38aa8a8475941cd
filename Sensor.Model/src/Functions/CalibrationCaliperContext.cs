/*
 * Turns a CalibrationCaliper's distance, pixel sizes and edge percentage into display text and
 * into a file line. The same four values can be parsed back from stored text. For display, the
 * distance uses the pixel format resource, the X and Y pixel sizes go through getFormatedMm, and
 * the edge percentage is divided by 1000. In the file line, the count 4 is followed by the four
 * values in a fixed order. The static parser reads the values by index in that same order.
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
	public class CalibrationCaliperContext : FunctionContext
	{
		public CalibrationCaliperContext(CalibrationCaliper function) : base(function)
		{

		}

		public override IDictionary<string, string> FormattedResults
		{
			get
			{
				IDictionary<string, string> resultDictionary = new Dictionary<string, string>();
				CalibrationCaliper function = Function as CalibrationCaliper;

				string distanceShowFormat = Resources.ResultPixelFormat;
				string distanceResultKey = Resources.ResultNameDistance;
				// The resource format string is filled with the raw distance.
				resultDictionary[distanceResultKey] = String.Format(distanceShowFormat, function.ResultDistance);

				string pixelSizeXResultKey = Resources.ResultNamePixelSizeX;
				resultDictionary[pixelSizeXResultKey] = getFormatedMm(function.ResultPixelSizeX);

				string pixelSizeYResultKey = Resources.ResultNamePixelSizeY;
				resultDictionary[pixelSizeYResultKey] = getFormatedMm(function.ResultPixelSizeY);

                string edgePercentage = Resources.ResultEdgePercantage;
                // Integer division truncates, so 87654 is shown as 87.
                resultDictionary[edgePercentage] = new PercentFormatter().Format((function.ResultEdgePercantage / 1000));

                // Called last so that ErrorTest sees all four entries.
                this.ErrorTest(this.Function.ResultType, ref resultDictionary);
				return resultDictionary;
			}
		}

		public override string FileFormattedResults
		{
			get
			{
				IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
				CalibrationCaliper function = Function as CalibrationCaliper;

				// The value order is distance, X, Y, edge, which matches parser indices 0 to 3.
				// Dividing by 1000.0 keeps the fraction, so 87654 is written as "87.654", with
				// en-US giving the '.' separator.
				return (function.TypeCode + ";" + function.Name + ";" + function.Result + ";" + function.CycleTime + ";" + "4;"  + function.ResultDistance.ToString(culture) + ";" + function.ResultPixelSizeX.ToString(culture) + ";" + function.ResultPixelSizeY.ToString(culture) + ";" + (function.ResultEdgePercantage / 1000.0).ToString(culture) + ";");
			}
		}
		/// <summary>
		/// This function reports no test area name.
		/// </summary>
		public override String TestAreaName { get { return ""; } }

		public override short FunctionTypeCode
		{
			get
			{
				return CalibrationCaliper.CalibrationCaliperTypeCode;
			}
		}

		public override string GetShortResult(int number)
		{
			CalibrationCaliper function = Function as CalibrationCaliper;
			string resultFormat = Resources.ResultPixelFormat;

			// Only index 0, the distance, has a short form; any other index yields an empty
			// string.
			if (number == 0)
				return Resources.ResultNameDistance + ": " + String.Format(resultFormat, function.ResultDistance);
			else
				return "";
		}

		/// <summary>
		/// Requires exactly four fields. Each field is parsed in its own try, so one bad field only
		/// replaces its own entry with ParseError.
		/// </summary>
		public static IDictionary<string, string> GetFormattedResults(String[] line)
		{
			IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
			IDictionary<string, string> resultDictionary = new Dictionary<string, string>();
			int resultCount = line.Length;

			if (resultCount == 4)
			{
				// Distance
				string distanceResultKey = Resources.ResultNameDistance;
				string distanceShowFormat = Resources.ResultPixelFormat;
				try
				{
					// The distance is parsed as float with en-US and formatted with the same
					// resource as the live display.
					resultDictionary[distanceResultKey] = String.Format(distanceShowFormat, float.Parse(line[0], culture));
				}
				catch
				{
					resultDictionary[distanceResultKey] = Resources.ParseError;
				}

				string pixelSizeXResultKey = Resources.ResultNamePixelSizeX;
				try
				{
					resultDictionary[pixelSizeXResultKey] = FunctionContext.getFormatedMm(float.Parse(line[1], culture));
				}
				catch
				{
					resultDictionary[pixelSizeXResultKey] = Resources.ParseError;
				}

				string pixelSizeYResultKey = Resources.ResultNamePixelSizeY;
				try
				{
					resultDictionary[pixelSizeYResultKey] = FunctionContext.getFormatedMm(float.Parse(line[2], culture));
				}
				catch
				{
					resultDictionary[pixelSizeYResultKey] = Resources.ParseError;
				}

                string edgePercentResultKey = Resources.ResultEdgePercantage;
                try
                {
                    // Truncation to int turns "87.654" into 87, which matches the live integer
                    // division.
                    resultDictionary[edgePercentResultKey] = new PercentFormatter().Format((int)float.Parse(line[3], culture));
                }
                catch
                {
                    resultDictionary[edgePercentResultKey] = Resources.ParseError;
                }
            }
			else
				resultDictionary[String.Empty] = Resources.ParseError;

			return resultDictionary;
		}
	}
}
