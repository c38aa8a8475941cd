/*
 * Turns a CalibrationCircle's radius, pixel sizes and edge percentage into display text and into a
 * file line. The same four values can be parsed back from stored text. The live display uses the
 * pixel format resource for the radius, getFormatedMm for X and Y, and integer division by 1000
 * for the edge percentage. The file line writes the count 4 and then the values in the order the
 * static parser reads them. Every conversion uses the en-US culture, so a '.' separator survives
 * writing and reading.
 */
using Foundation;
using Sensor.Core;
using Sensor.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sensor.Model.Functions
{
	public class CalibrationCircleContext : FunctionContext
	{
		public CalibrationCircleContext(CalibrationCircle function) : base(function)
		{

		}

		public override IDictionary<string, string> FormattedResults
		{
			get
			{
				IDictionary<string, string> resultDictionary = new Dictionary<string, string>();
				CalibrationCircle function = Function as CalibrationCircle;

                string radiusResultKey = Resources.ResultNameRadius;
				string ResultFormat = Resources.ResultPixelFormat;
				// The radius fills the pixel format resource, as the short result does.
				resultDictionary[radiusResultKey] = String.Format(ResultFormat, function.ResultRadius);

				string pixelSizeXResultKey = Resources.ResultNamePixelSizeX;
				resultDictionary[pixelSizeXResultKey] = getFormatedMm(function.ResultPixelSizeX);  

				string pixelSizeYResultKey = Resources.ResultNamePixelSizeY;
				resultDictionary[pixelSizeYResultKey] = getFormatedMm(function.ResultPixelSizeY);

                string edgePercentage = Resources.ResultEdgePercantage;
                // Integer division truncates, so 92500 is shown as 92.
                resultDictionary[edgePercentage] = new PercentFormatter().Format((function.ResultEdgePercantage / 1000));

                // Runs after all four entries so that ErrorTest can act on the complete
                // dictionary.
                this.ErrorTest(this.Function.ResultType, ref resultDictionary);
				return resultDictionary;
			}
		}

		public override string FileFormattedResults
		{
			get
			{
				IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
				CalibrationCircle function = Function as CalibrationCircle;

				// The order radius, X, Y, edge must match parser indices 0 to 3. Dividing by
				// 1000.0 keeps the fraction, so 92500 is written as "92.5".
				return (function.TypeCode + ";" + function.Name + ";" + function.Result + ";" + function.CycleTime + ";" + "4;"  + function.ResultRadius.ToString(culture) + ";" + function.ResultPixelSizeX.ToString(culture) + ";" + function.ResultPixelSizeY.ToString(culture) + ";" + (function.ResultEdgePercantage / 1000.0).ToString(culture) + ";");
			}
		}
		public override String TestAreaName { get { return ""; } }

		public override short FunctionTypeCode
		{
			get
			{
				return CalibrationCircle.CalibrationCircleTypeCode;
			}
		}

		public override string GetShortResult(int number)
		{
			string resultFormat = Resources.ResultPixelFormat;

			// Only index 0, the radius, has a short text; any other index returns an empty string.
			if (number == 0)
				return Resources.ResultNameRadius + ": " + String.Format(resultFormat, (Function as CalibrationCircle).ResultRadius);
			else
				return "";
		}

		/// <summary>
		/// Requires exactly four fields, each parsed in its own try, so that one unparsable field
		/// only turns its own entry into ParseError.
		/// </summary>
		public static IDictionary<string, string> GetFormattedResults(String[] line)
		{
			IFormatProvider culture = new System.Globalization.CultureInfo("en-US");
			IDictionary<string, string> resultDictionary = new Dictionary<string, string>();
			int resultCount = line.Length;

			if (resultCount == 4)
			{
				// Radius
                string radiusResultKey = Resources.ResultNameRadius;
				string radiusShowFormat = Resources.ResultPixelFormat;
				try
				{
					resultDictionary[radiusResultKey] = String.Format(radiusShowFormat, float.Parse(line[0], culture));
				}
				catch
				{
					resultDictionary[radiusResultKey] = Resources.ParseError;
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
                    // This field is parsed as double rather than float, then truncated to int:
                    // "92.5" becomes 92, which matches the live display.
                    resultDictionary[edgePercentResultKey] = new PercentFormatter().Format((int)double.Parse(line[3], culture));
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
