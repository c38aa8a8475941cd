using System;
using System.Collections.Generic;
using Sensor.Core;
using Sensor.Model;
using Sensor.Properties;
using static Sensor.Model.Function;

namespace Sensor.Model.Functions {
	/// <summary>
	/// This context provides contextual data for the <see cref="MeasureCircle"/> tool.
	/// </summary>
	public class MeasureCircleContext : FunctionContext {
		/// <summary>
		/// Initializes a new instance of the <see cref="MeasureCircleContext"/> class with the given <paramref name="function"/>.
		/// </summary>
		/// <param name="function">The function of this context.</param>
		public MeasureCircleContext(MeasureCircle function)
			: base(function) {
		}

		#region Properties
		/// <summary>
		/// Gets the dictionary with name value pair of the results.
		/// <para>Radius (or minimum and maximum radius), edge percentage.</para>
		/// </summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public override IDictionary<string, string> FormattedResults {
			get {
				IDictionary<string, string> map = new Dictionary<string, string>();
				string resName;

				// The cast assumes the context was built for a MeasureCircle, as the constructor
				// requires.
				MeasureCircle function = this.Function as MeasureCircle;
				string mmFormat = Resources.mm;

				// In min/max mode two radius entries are shown; otherwise one radius entry.
				if (function.DistanceType == DistanceMeasurementType.AllWithinTolerance) {
					resName = Resources.ResultNameMinRadius;
					map[resName] = this.getFormatedValue(function.Result, function.ResultMinimumRadius, function.TargetMinimumRadius, function.TargetMaximumRadius) + " " + mmFormat;
					resName = Resources.ResultNameMaxRadius;
					map[resName] = this.getFormatedValue(function.Result, function.ResultMaximumRadius, function.TargetMinimumRadius, function.TargetMaximumRadius) + " " + mmFormat;
				} else {
					resName = Resources.ResultNameRadius;
					map[resName] = this.getFormatedValue(function.Result, function.ResultRadius, function.TargetMinimumRadius, function.TargetMaximumRadius) + " " + mmFormat;
				}
				resName = Resources.ResultEdgePercantage;
				// Integer division: a stored 87500 gives 87, and any remainder below 1000 is
				// dropped.
				map[resName] = new PercentFormatter().Format(function.ResultEdgePercantage / 1000, new object[0]);

				// Error entries are added after the values so they land in the same map.
				this.ErrorTest(this.Function.ResultType, ref map);

				return map;
			}
		}

		/// <summary>
		/// Gets the string containing the results formatted with 
		/// <see cref="System.Globalization.CultureInfo.InvariantCulture"/>, which can be saved to a file.
		/// </summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public override string FileFormattedResults {
			get {
				// Built from en-US instead of the invariant culture; both use a dot as decimal
				// separator.
				System.Globalization.CultureInfo invariant = new System.Globalization.CultureInfo("en-US");

				MeasureCircle mc = this.Function as MeasureCircle;

				// Line layout: type code;name;result;cycle time;value count;values..., ending with
				// a separator.
				string data = mc.TypeCode + ";" + mc.Name + ";" + mc.Result.ToString() + ";" + mc.CycleTime;
				if (mc.DistanceType == DistanceMeasurementType.AllWithinTolerance) {
					// The count 3 means min radius, max radius and percentage; GetFormattedResults
					// reads three fields for this case.
					data += ";3" + ";" + mc.ResultMinimumRadius.ToString(invariant) + ";" + mc.ResultMaximumRadius.ToString(invariant) + ";"
						+ (mc.ResultEdgePercantage / 1000.0f).ToString(invariant) + ";";
				} else {
					// The count 2 means radius and percentage, matching the two-field case on
					// parse.
					data += ";2" + ";" + mc.ResultRadius.ToString(invariant) + ";"
						+ (mc.ResultEdgePercantage / 1000.0f).ToString(invariant) + ";";
				}

				return data;
			}
		}

		/// <inheritdoc/>
		public override string TestAreaName {
			get { return string.Empty; }
		}

		/// <inheritdoc/>
		public override short FunctionTypeCode {
			get { return MeasureCircle.MeasureCircleTypeCode; }
		}
		#endregion // Properties
		
		/// <summary>
		/// Gets a string containing the name fo the given result and its value.
		/// </summary>
		/// <param name="number">The result number to get. <i>(between 0 and 1)</i></param>
		/// <returns>
		/// <inheritdoc/>
		/// </returns>
		public override string GetShortResult(int number) {
			MeasureCircle function = this.Function as MeasureCircle;
			string mmFormat = Resources.mm;

			// Result numbers follow the mode: 0 and 1 in min/max mode, only 0 otherwise; other
			// numbers give an empty string.
			if (function.DistanceType == DistanceMeasurementType.AllWithinTolerance) {
				if (number == 0) {
					return Resources.ResultNameMinRadius + ": " + this.getFormatedValue(function.Result, function.ResultMinimumRadius, function.TargetMinimumRadius, function.TargetMaximumRadius) + " " + mmFormat;
				} else if (number == 1) {
					return Resources.ResultNameMaxRadius + ": " + this.getFormatedValue(function.Result, function.ResultMaximumRadius, function.TargetMinimumRadius, function.TargetMaximumRadius) + " " + mmFormat;
				} else {
					return string.Empty;
				}
			} else {
				if (number == 0) {
					return Resources.ResultNameRadius + ": " + this.getFormatedValue(function.Result, function.ResultRadius, function.TargetMinimumRadius, function.TargetMaximumRadius) + " " + mmFormat;
				} else {
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Converts the given string array into a dictionary containing a name value pair of the results of
		/// this <see cref="Function"/>, parsed with <see cref="System.Globalization.CultureInfo.InvariantCulture"/>.
		/// </summary>
		/// <param name="line">The string array containing the results.</param>
		/// <returns>
		/// <inheritdoc/>
		/// </returns>
		public static IDictionary<string, string> GetFormattedResults(string[] line) {
			System.Globalization.CultureInfo invariant = new System.Globalization.CultureInfo("en-US");

			IDictionary<string, string> map = new Dictionary<string, string>();

			string name;
			string format;

			// The array holds only the value fields; its length picks the layout, 2 for single
			// radius and 3 for min/max.
			switch (line.Length) {
				case 2:
					//radius;percentage

					name = Resources.ResultNameRadius;
					format = Resources.ResultRadiusFormat;
					try {
						// Each field is parsed on its own, so one bad field shows a parse error
						// without hiding the others.
						map[name] = string.Format(format, float.Parse(line[0], invariant));
					} catch {
						map[name] = Resources.ParseError;
					}

					name = Resources.ResultEdgePercantage;
					try {
						// The fractional part is cut off by the int cast, for example "87.5" shows
						// as 87.
						map[name] = new PercentFormatter().Format((int)float.Parse(line[1], invariant), new object[0]);
					} catch {
						map[name] = Resources.ParseError;
					}
					break;
				case 3:
					//min-radius;max-radius;percentage

					name = Resources.ResultNameMinRadius;
					format = Resources.ResultRadiusFormat;
					try {
						map[name] = string.Format(format, float.Parse(line[0], invariant));
					} catch {
						map[name] = Resources.ParseError;
					}

					name = Resources.ResultNameMaxRadius;
					try {
						map[name] = string.Format(format, float.Parse(line[1], invariant));
					} catch {
						map[name] = Resources.ParseError;
					}

					name = Resources.ResultEdgePercantage;
					try {
						map[name] = new PercentFormatter().Format((int)float.Parse(line[2], invariant), new object[0]);
					} catch {
						map[name] = Resources.ParseError;
					}
					break;
				default:
					// Any other length gives a single entry under an empty name.
					map[string.Empty] = Resources.ParseError;
					break;
			}

			return map;
		}

		/// <summary>
		/// Gets the names of all process results.
		/// </summary>
		/// <returns>
		/// <inheritdoc/>
		/// </returns>
		public override Dictionary<int, string> GetProcessResults() {
			MeasureCircle function = this.Function as MeasureCircle;
			Dictionary<int, string> processChoices = new Dictionary<int, string>();
			// Keys start at 1 here, whereas PixelCount uses key 0 for its only process result.
			if (function.DistanceType == DistanceMeasurementType.AllWithinTolerance) {
				processChoices.Add(1, Resources.ResultNameMinRadius);
				processChoices.Add(2, Resources.ResultNameMaxRadius);
			} else {
				processChoices.Add(1, Resources.ResultNameRadius);
			}
			return processChoices;
		}
	}
}
