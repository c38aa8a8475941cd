using System;
using System.Collections.Generic;
using Sensor.Core;
using Sensor.Properties;

namespace Sensor.Model.Functions {
	/// <summary>
	/// This context provides contextual data for the <see cref="PixelCount"/> tool.
	/// </summary>
	public class PixelCountContext : FunctionContext {
		/// <summary>
		/// Initializes a new instance of the <see cref="PixelCountContext"/> class with the given <paramref name="function"/>.
		/// </summary>
		/// <param name="function">The function of this context.</param>
		public PixelCountContext(PixelCount function)
			: base(function) {
		}

		#region Properties
		/// <summary>
		/// Gets the dictionary with name value pair of the results.
		/// <para>Pixel-Count, World-Area</para>
		/// </summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public override IDictionary<string, string> FormattedResults {
			get {
				IDictionary<string, string> map = new Dictionary<string, string>();

				string resName = Resources.ResultNameCount;

				PixelCount function = this.Function as PixelCount;
				string format = Resources.ResultCountFormat;
				// The format receives the count as argument 0 and the world area as argument 1.
				map[resName] = string.Format(format, function.CountedPixels, function.WorldArea);


				// Error entries are added after the value entry.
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
				System.Globalization.CultureInfo invariant = new System.Globalization.CultureInfo("en-US");

				PixelCount pixelCount = this.Function as PixelCount;
				// Layout: type code;name;result;cycle time;2;count;area; where 2 is the value
				// count.
				return pixelCount.TypeCode + ";" + pixelCount.Name + ";" + pixelCount.Result.ToString()
					+ ";" + pixelCount.CycleTime + ";2;"
					+ pixelCount.CountedPixels + ";" + pixelCount.WorldArea.ToString(invariant) + ";";
			}
		}

		/// <inheritdoc/>
		public override string TestAreaName {
			get { return Resources.TestArea; }
		}

		/// <inheritdoc/>
		public override short FunctionTypeCode {
			get { return PixelCount.PixelCountTypeCode; }
		}
		#endregion // Properties

		/// <summary>
		/// Gets a string containing the name fo the given result and its value.
		/// </summary>
		/// <param name="number">The result number to get. <i>(between 0 and 0)</i></param>
		/// <returns>
		/// <inheritdoc/>
		/// </returns>
		public override string GetShortResult(int number) {
			// number is ignored; there is only one short result.
			return Resources.ResultNameCount + ": " + (this.Function as PixelCount).CountedPixels.ToString();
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

			int result = line.Length;
			// Only two value fields are accepted: count and area.
			if (result == 2) {
				string name = Resources.ResultNameCount;
				string format = Resources.ResultCountFormat;
				try {
					// The count is passed as raw text and only the area is parsed, so a bad count
					// field does not raise a parse error.
					map[name] = string.Format(format, line[0], float.Parse(line[1], invariant));
				} catch {
					map[name] = Resources.ParseError;
				}
			} else {
				map[string.Empty] = Resources.ParseError;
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
			return new Dictionary<int, string>() { { 0, Resources.ResultNameCount } };
		}
	}
}
