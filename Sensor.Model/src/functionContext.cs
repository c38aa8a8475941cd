using System;
using System.Collections.Generic;
using Sensor.Model.Functions;
using Sensor.Properties;

namespace Sensor.Model
{
	/// <summary>
	/// Context of the currently selected fuction
	/// Holds references to the selected function, has functions to display the result and caches some of the details in the display to avoid large amounts of calculations on every redraw
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposable")]
	public abstract class FunctionContext
	{
		/// <summary>
		/// Set once in the constructor and may be null; ErrorText then returns null and ErrorTest
		/// adds nothing.
		/// </summary>
		private Function function;

		/// <summary>
		/// Gets the function results to show in gui.
		/// </summary>
		/// <value>The function results.</value>
		public abstract IDictionary<string, string> FormattedResults { get; }

		/// <summary>
		/// Gets the file formatted results.
		/// </summary>
		/// <value>The file formatted results.</value>
		public abstract string FileFormattedResults { get; }

		/// <summary>
		/// The name of the test area if any. Used for logging
		/// </summary>
		public abstract string TestAreaName { get; }

		/// <summary>
		/// The type code of the function.
		/// </summary>
		public abstract short FunctionTypeCode { get; }

		/// <summary>
		/// Gets the short result for a given number
		/// </summary>
		/// <returns>The result.</returns>
		/// <param name="number">Number.</param>
		public abstract string GetShortResult(int number);

		/// <summary>
		/// Initializes a new instance of the <see cref="Sensor.FunctionContext"/> class.
		/// </summary>
		/// <param name="function">Function.</param>
		protected FunctionContext(Function function)
		{
			this.function = function;
		}

		/// <summary>
		/// Gets the function.
		/// </summary>
		/// <value>The function.</value>
		public Function Function
		{
			get { return function; }
		}

		/// <summary>
		/// Adds the error text to the results if the result type is an error
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="results"></param>
		protected void ErrorTest(Function.FunctionResultType type, ref IDictionary<string, string> results) {
			string error = ErrorText(type, function);
			if (error != null) {
				// Overwrites any earlier error entry, so a results dictionary holds at most one
				// error.
				results[Resources.Error] = error;
			}
		}

		/// <summary>
		/// Formats the result for a given function result type.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="type">Type.</param>
		/// <param name="function">The function</param>
		public static string ErrorText(Function.FunctionResultType type, Function function)
		{
			// With no function there is no error text, so callers add nothing.
			if (function == null) return null;
			switch (type)
			{
				case Function.FunctionResultType.OutsideImage:
					return Resources.ResultErrorTestAreaOutsideTheImage;
				case Function.FunctionResultType.CantProcess:
					return Resources.ResultErrorCantProcess;
				case Function.FunctionResultType.CoundNotBuildObject:
					// Circle-based and corner types get their own message; every other type gets
					// the line message.
					if (function.TypeCode == MeasureCircle.MeasureCircleTypeCode || function.TypeCode == CalibrationCircle.CalibrationCircleTypeCode)
						return Resources.ResultErrorCoundNotBuildObjectCircle;
					else if (function.TypeCode == Corner.CornerTypeCode)
						return Resources.ResultErrorCoundNotBuildObjectCorner;
					else return Resources.ResultErrorCoundNotBuildObjectLine;
				case Function.FunctionResultType.EdgePercentageToLow:
					return Resources.ResultErrorEdgePercentageToLow;
				case Function.FunctionResultType.InvalidParameter:
					return Resources.ResultErrorInvalidParameter;
				case Function.FunctionResultType.NoEdgesFound:
					return Resources.ResultErrorNoEdgesFound;
				case Function.FunctionResultType.Overlap:
					return Resources.ResultErrorOverlap;
			}
			// Result types not listed here, such as a successful result, yield no error text.
			return null;
		}

		/// <summary>
		/// Gets the formatted results for given lines
		/// </summary>
		/// <returns>The formatted results.</returns>
		/// <param name="lines">Lines.</param>
		/// <param name="typeCode">Type code</param>
		public static IDictionary<string, string> GetFormattedResults(short typeCode, string[] lines)
		{
			if (typeCode == BrightnessPercentage.BrightnessPercentageTypeCode) {
				return BrightnessPercentageContext.GetFormattedResults (lines);
			} else if (typeCode == Correlation.CorrelationTypeCode) {
				return CorrelationContext.GetFormattedResults (lines);
			} else if (typeCode == GrayValueTest.GrayValueTestTypeCode) {
				return GrayValueTestContext.GetFormattedResults (lines);
			} else if (typeCode == PixelCount.PixelCountTypeCode) {
				return PixelCountContext.GetFormattedResults (lines);
			} else if (typeCode == Caliper.CaliperTypeCode) {
				return CaliperContext.GetFormattedResults (lines);
			} else if (typeCode == Angle.AngleTypeCode) {
				return AngleContext.GetFormattedResults (lines);
			} else if (typeCode == Corner.CornerTypeCode) {
				return CornerContext.GetFormattedResults (lines);
			} else if (typeCode == LocateCircle.LocateCircleTypeCode) {
				return LocateCircleContext.GetFormattedResults (lines);
			} else if (typeCode == EdgePosition.EdgePositionTypeCode) {
				return EdgePositionContext.GetFormattedResults (lines);
			} else if (typeCode == EdgeRotation.EdgeRotationTypeCode) {
				return EdgeRotationContext.GetFormattedResults (lines);
			} else if (typeCode == MeasureCircle.MeasureCircleTypeCode) {
				return MeasureCircleContext.GetFormattedResults (lines);
			} else if (typeCode == CalibrationCaliper.CalibrationCaliperTypeCode) {
				return CalibrationCaliperContext.GetFormattedResults (lines);
			} else if (typeCode == CalibrationCircle.CalibrationCircleTypeCode) {
				return CalibrationCircleContext.GetFormattedResults (lines);
			} else if (typeCode == CalibrationEdgePosition.CalibrationEdgePositionTypeCode) {
				return CalibrationEdgePositionContext.GetFormattedResults (lines);
			} else if (typeCode == CalibrationFieldOfView.CalibrationFieldOfViewTypeCode) {
				return CalibrationFieldOfViewContext.GetFormattedResults (lines);
			} else if (lines.Length == 10) {
				return UniversalFunctionContext.GetFormattedResults (lines);
			}
			Dictionary<string, string> error = new Dictionary<string, string>();
			error[Resources.FunctionType] = string.Format(Resources.FunctionTypeUnknown, typeCode);
			return error;
		}

		/// <summary>
		/// Gets the formated value and removes trailing zeroes, which has magnitude to small to represent threshold values
		/// </summary>
		/// <returns>The formated value.</returns>
		/// <param name="functionResult">Function result.</param>
		/// <param name="value">Value.</param>
		/// <param name="threshold1">Threshold1.</param>
		/// <param name="threshold2">Threshold2.</param>
		protected string getFormatedValue(bool functionResult, double value, double threshold1, double threshold2) {
			// Tries 2 to 19 decimals and returns the first precision at which the value text
			// differs from both threshold texts, so a value near a threshold never looks equal to
			// it. Example: value 0.1234 with threshold 0.12 gives "0.12" at N2, so N3 is tried and
			// "0.123" is returned.
			for (int j = 2; j < 20; j++) {
				string format = "{0:N" + j + "}";
				string formatValue = String.Format (format, value);
				string formatThreshold1 = String.Format (format, threshold1);
				string formatThreshold2 = String.Format (format, threshold2);
				if (formatValue != formatThreshold1 &&
					formatValue != formatThreshold2) {
					return formatValue;
				}
			}
			// Reached only when the value matches a threshold text even at 19 decimals, e.g. when
			// the value equals a threshold.
			return value.ToString();
		}

		/// <summary>
		/// String counterpart of the overload above; the value is passed to String.Format as text
		/// and the culture is passed as an extra format argument, not as the provider.
		/// </summary>
		protected string getFormatedValue(bool functionResult, string value, double threshold1, double threshold2, IFormatProvider culture) {
			for (int j = 2; j < 20; j++) {
				string format = "{0:N" + j + "}";
				string formatValue = String.Format (format, value, culture);
				string formatThreshold1 = String.Format (format, threshold1, culture);
				string formatThreshold2 = String.Format (format, threshold2, culture);
				if (formatValue != formatThreshold1 &&
					formatValue != formatThreshold2) {
					return formatValue;
				}
			}
			// Reached only when no precision from 2 to 19 tells the value text apart from both
			// threshold texts.
			return value.ToString();
		}

		/// <summary>
		/// Picks the largest unit whose value is at least 1 and always shows two decimals. Example:
		/// 2500 gives "2.50 m", 0.0005 gives "500.00 nm".
		/// </summary>
		protected static string getFormatedMm(double mmValue) {
			if (mmValue >= 1000000.0) {
				return (mmValue / 1000000.0).ToString("N2") + " " + Resources.km;
			} else if (mmValue >= 1000) {
				return (mmValue / 1000.0).ToString("N2") + " " + Resources.m;
			} else if (mmValue >= 1) {
				return (mmValue).ToString("N2") + " " + Resources.mm;
			} else if (mmValue >= 0.001) {
				return (mmValue * 1000.0).ToString("N2") + " " + Resources.um;
			} else return (mmValue * 1000000.0).ToString("N2") + " " + Resources.nm;
		}

		/// <summary>
		/// For function with ProcessImageAndGetResults implemented this will return a dictionary of how to convert float results to a string.
		/// Will return empty dictionary if not implemented
		/// </summary>
		/// <returns>The convertion dictionary</returns>
		public virtual Dictionary<int, string> GetProcessResults() {
			// A new empty dictionary each call, so a caller changing it does not affect later
			// calls.
			return new Dictionary<int, string>();
		}
	}
}
