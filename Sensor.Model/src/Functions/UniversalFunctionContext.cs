using System;
using System.Collections.Generic;
using Sensor.Core;
using Sensor.Model;
using Sensor.Properties;
using Sensor.IO.Properties;

namespace Sensor.Model.Functions {
	/// <summary>
	/// This context provides contextual data for the <see cref="UniversalFunction"/> tool.
	/// </summary>
	public class UniversalFunctionContext : FunctionContext {
		/// <summary>
		/// Initializes a new instance of the <see cref="UniversalFunctionContext"/> class with the given <paramref name="function"/>.
		/// </summary>
		/// <param name="function">The function of this context.</param>
		public UniversalFunctionContext(UniversalFunction function) : base(function) {
		}
		
		/// <summary>
		/// Gets the corresponding <see cref="UniversalFunction"/>.
		/// </summary>
		public UniversalFunction UniversalFunction{
			get{ return this.Function as UniversalFunction;}
		}
		
		#region Properties
		/// <summary>
		/// Gets the dictionary with name value pair of the results.
		/// <para>One entry for each named result.</para>
		/// </summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public override IDictionary<string, string> FormattedResults{
			get{
				IDictionary<string, string> map = new Dictionary<string, string>();

				UniversalFunction function = this.Function as UniversalFunction;
				
				// Values are listed only for an ok result; otherwise the map holds only what the
				// error test adds.
				if(function.Result == tResult.ok){
					string format = Resources.URFResultsOkFormat;
					foreach(string name in function.ResultNameList){
						// IndexOf returns the first match, so duplicate names all show the value
						// of the first one.
						float value = (float)function.getResult(function.ResultNameList.IndexOf(name));
						map[name] = new FloatValue(value).ToString(format);
					}
				}
				
				
				this.ErrorTest(function.ResultType, ref map);
				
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
		public override string FileFormattedResults{
			get{
				UniversalFunction function = this.Function as UniversalFunction;

				// Unlike the other functions, no value count is written and no trailing separator;
				// each result is written as index;value.
				string resultString = function.TypeCode + ";" 
					+ function.Name + ";" 
					+ function.Result.ToString()
					+ ";" 
					+ function.CycleTime;
				foreach(string result in function.ResultNameList){
					// The value uses the invariant culture, so the decimal separator is the same
					// on all machines.
					resultString += ";"+ function.ResultNameList.IndexOf(result)+";" + Convert.ToString(function.getResult(function.ResultNameList.IndexOf(result)), System.Globalization.CultureInfo.InvariantCulture); 
				}
				
				return resultString;
			}
		}
		
		/// <inheritdoc/>
		public override string TestAreaName{
			get{ return string.Empty; }
		}
		
		/// <inheritdoc/>
		public override short FunctionTypeCode {
			get{ return UniversalFunction.UniversalFunctionTypeCode; }
		}
		#endregion // Properties
		
		/// <summary>
		/// Gets a string containing the name fo the given result and its value.
		/// </summary>
		/// <param name="number">The result number to get. <i>(between 0 and 4)</i></param>
		/// <returns>
		/// <inheritdoc/>
		/// </returns>
		public override string GetShortResult(int number) {
			UniversalFunction uf = this.Function as UniversalFunction;

			if(uf.Result == tResult.ok){
				// Numbers outside the name list fall through to the empty string.
				if(number >= 0 && number < uf.ResultNameList.Count){
					FloatValue value = new FloatValue((float)uf.getResult(number));
					return uf.ResultNameList[number] + ": " + value.ToString(Resources.URFResultsOkFormat);
				}
			}else{
				// For a result that is not ok, the result string is returned whatever number is
				// passed.
				return this.ResultString;
			}
			return string.Empty;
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
			// Always returns an empty map; no field of the line is read.
			IDictionary<string, string> map = new Dictionary<string, string>();

			return map;
		}
	}
}
