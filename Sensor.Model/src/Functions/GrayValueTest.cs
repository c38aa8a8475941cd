using System;
using System.Collections.Generic;
using Foundation;
using Foundation.Threading;
using Sensor.Core;
using Sensor.IO;
using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
	/// <summary>
	/// Provides a gray value detecting test.
	/// </summary>
	public class GrayValueTest : Function
	{
		/// <summary>
		/// Stores the unique type code.
		/// </summary>
		public static readonly short GrayValueTestTypeCode = 3;
		/// <summary>
		/// Describes the classes this function belongs to.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.surfaceInspection };
		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="parent">The parent.</param>
		/// <param name="builder">The builder.</param>
		public GrayValueTest(short key, Program parent, FunctionBuilder builder)
			:
			base(key, parent, builder)
		{ }
		/// <summary>
		/// Gets the function context for this function.
		/// </summary>
		public override FunctionContext Context
		{
			get
			{
				return new GrayValueTestContext(this);
			}
		}
		/// <summary>
		/// Gets the measured gray value.
		/// </summary>
		public int GrayValue
		{
			get
			{
				return Properties["Sensor.Function.GrayValueTest.Result.GrayValue"].ValueAsInt32;
			}
		}
		/// <summary>
		/// Gets/sets the lower limit of the nominal gray value.
		/// </summary>
		public int GrayValueLower
		{
			get
			{
				return Properties["Sensor.Function.GrayValueTest.Nominal.GrayValue.Lower"].ValueAsInt32;
			}
			set
			{
				// The limits are written directly as Int32 values; nothing here checks that Lower
				// does not exceed Upper.
				Properties["Sensor.Function.GrayValueTest.Nominal.GrayValue.Lower"].ValueAsInt32 = value;
			}
		}
		/// <summary>
		/// Gets/sets the upper limit of the nominal gray value.
		/// </summary>
		public int GrayValueUpper
		{
			get
			{
				return Properties["Sensor.Function.GrayValueTest.Nominal.GrayValue.Upper"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.GrayValueTest.Nominal.GrayValue.Upper"].ValueAsInt32 = value;
			}
		}
		/// <summary>
		/// Declares all known properties.
		/// </summary>
		protected override void DeclareProperties()
		{
			base.DeclareProperties();
			// result
			DeclareProperty(new Core.Property((short)0x100, "Sensor.Function.GrayValueTest.Result.GrayValue", Int32Value.Int32TypeCode));
			// nominal
			DeclareProperty(new Core.Property((short)0x5110, "Sensor.Function.GrayValueTest.Nominal.GrayValue.Lower", Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property((short)0x5111, "Sensor.Function.GrayValueTest.Nominal.GrayValue.Upper", Int32Value.Int32TypeCode));
		}
	}

	/// <summary>
	/// A builder for the <see cref="GrayValueTest"/> class.
	/// </summary>
	public class GrayValueTestBuilder : FunctionBuilder
	{
		/// <summary>
		/// Creates a new instance of the <see cref="GrayValueTestBuilder"/> class.
		/// </summary>
		public GrayValueTestBuilder()
			:
			base(GrayValueTest.GrayValueTestTypeCode, Resources.FunctionTypeNameGrayValueTest, GrayValueTest.Classes, Resources.fGrayValueTest)
		{ }
		/// <summary>
		/// Builds a new <see cref="GrayValueTest"/> object and provides the specified unique key.
		/// </summary>
		/// <param name="key">The key of the new gray value test.</param>
		/// <param name="isTrackingFunction">Whether this is a tracking function</param>
		/// <param name="parent">The parent of the new gray value test.</param>
		/// <returns>The new gray value test.</returns>
		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			// The tracking flag is ignored; every gray value test is built the same way.
			return new GrayValueTest(key, parent, this);
		}
	}

	/// <summary>
	/// Provides the gray value test function context.
	/// </summary>
	public class GrayValueTestContext : FunctionContext
	{
		/// <summary>
		/// Creates a new instance of the <see cref="GrayValueTestContext"/> class.
		/// </summary>
		/// <param name="function">The parent function.</param>
		public GrayValueTestContext(GrayValueTest function)
			:
			base(function)
		{ }
		/// <summary>
		/// Gets a dictionary of formatted result names and values.
		/// The key is the localized result name and the value is the localized formatted result value.
		/// </summary>
		public override IDictionary<string, string> FormattedResults
		{
			get
			{
				IDictionary<string, string> result = new Dictionary<string, string>();
				// declare names
				string NameGrayValue = Resources.ResultNameGrayValue;
				// generate gray value
				var function = Function as GrayValueTest;
				// The gray value is shown as a plain integer with no unit or scaling.
				string GrayValue = function.GrayValue.ToString();
				// fill in dictionary
				result[NameGrayValue] = GrayValue;
				// error test
				ErrorTest(Function.ResultType, ref result);
				return result;
			}
		}
		/// <summary>
		/// Gets a semicolon separated list of values as they are displayed in the statistics file.
		/// </summary>
		public override string FileFormattedResults
		{
			get
			{
				var function = Function as GrayValueTest;
				// The literal 1 is the count of values that follow, matching the single value
				// expected by GetFormattedResults.
				return function.TypeCode + ";" + function.Name + ";" + function.Result + ";" +
					function.CycleTime + ";1;" +
					function.GrayValue + ";";
			}
		}
		/// <summary>
		/// Gets the localized name of the test area.
		/// </summary>
		public override string TestAreaName
		{
			get
			{
				return Resources.TestArea;
			}
		}
		/// <summary>
		/// Gets the unique type code of the GrayValueTest class.
		/// </summary>
		public override short FunctionTypeCode
		{
			get
			{
				return GrayValueTest.GrayValueTestTypeCode;
			}
		}
		/// <summary>
		/// Gets a short description of the <see cref="Function"/> result value at the specified index.
		/// </summary>
		/// <param name="number">The index of the result.</param>
		/// <returns>A localized short description.</returns>
		public override string GetShortResult(int number)
		{
			// just one result
			return Resources.ResultNameGrayValue + ": " + (Function as GrayValueTest).GrayValue.ToString();
		}
		/// <summary>
		/// Gets a dictionary of formatted result names and values.
		/// The key is the localized result name and the value is the localized formatted result value.
		/// </summary>
		/// <param name="line">The result data.</param>
		/// <returns>A dictionary of names and values.</returns>
		public static IDictionary<string, string> GetFormattedResults(string[] line)
		{
			var result = new Dictionary<string, string>();
			int numberOfResults = line.Length;
			// Exactly one value is expected; any other count yields a single ParseError entry
			// under an empty key.
			if (numberOfResults == 1)
			{
				string NameGrayValue = Resources.ResultNameGrayValue;
				// The logged text is shown as stored, without parsing, so a malformed value is
				// passed on unchanged.
				result[NameGrayValue] = line[0];
			}
			else
			{
				result[string.Empty] = Resources.ParseError;
			}
			return result;
		}
		/// <summary>
		/// Gets a dictionary of result names and indices to be used in result processing applications.
		/// The key is the localized results names and the value corresponds to the index inside the results array.
		/// </summary>
		/// <returns>A dictionary of names and indices.</returns>
		public override Dictionary<int, string> GetProcessResults()
		{
			// Index 0 is the only processed result, matching the single value in the statistics
			// line.
			return new Dictionary<int, string>() { { 0, Resources.ResultNameGrayValue } };
		}
	}
}
