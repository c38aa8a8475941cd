using System;
using System.Collections.Generic;
using System.Drawing;
using Foundation;
using Foundation.Threading;
using Sensor.Core;
using Sensor.IO;
using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
	/// <summary>
	/// Provides a pattern correlation tool.
	/// </summary>
	public class Correlation : Function
	{
		/// <summary>
		/// Stores the unique type code.
		/// </summary>
		public static readonly short CorrelationTypeCode = 4;
		/// <summary>
		/// Describes the classes this function belongs to.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.tracking, FunctionClass.objectVerification };
		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="parent">The parent.</param>
		/// <param name="builder">The builder.</param>
		public Correlation(short key, Program parent, FunctionBuilder builder)
			:
			base(key, parent, builder)
		{ }
		/// <summary>
		/// Initializes the <see cref="Correlation"/> object.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
		}
		/// <summary>
		/// Gets the function context for this function.
		/// </summary>
		public override FunctionContext Context
		{
			get
			{
				return new CorrelationContext(this);
			}
		}
		/// <summary>
		/// Gets/sets the parameter set parameter.
		/// </summary>
		public int ParameterSet
		{
			get
			{
				return Properties["Sensor.Function.Correlation.ParameterSet.Selected"].ValueAsInt32;
			}
			set
			{
				// ParameterSetCount is read from the device, so this check is only as current as
				// the last update of that property; a negative value is not rejected here.
				if (value >= ParameterSetCount)
					throw new System.ArgumentOutOfRangeException("value");
				Properties["Sensor.Function.Correlation.ParameterSet.Selected"].Value = new Int32Value(value);
			}
		}
		/// <summary>
		/// Gets the number of available parameter sets.
		/// </summary>
		public int ParameterSetCount
		{
			get
			{
				return Properties["Sensor.Function.Correlation.ParameterSet.Count"].ValueAsInt32;
			}
		}
		/// <summary>
		/// Gets/sets the rectangular area that is considered for pattern search.
		/// </summary>
		public override GeometryElement TeachArea
		{
			get
			{
				var value = Properties["Sensor.Function.Correlation.Geometry.TeachArea"].Value as GeometryElementValue;
				// The teach area property is declared as not transmitted (false flag in
				// DeclareProperties), so this reads the locally held geometry; a missing value
				// throws a NullReferenceException.
				return value.Value;
			}
			set
			{
				Properties["Sensor.Function.Correlation.Geometry.TeachArea"].Value = new GeometryElementValue(value);
			}
		}
		/// <summary>
		/// Gets/sets the rotation scan increment.
		/// </summary>
		public int AngleStep
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Angle.Step"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.Correlation.Angle.Step"].Value = new Int32Value(value);
			}
		}
		/// <summary>
		/// Gets/sets the lower angle limit.
		/// </summary>
		public int StartAngle
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Angle.Start"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.Correlation.Angle.Start"].Value = new Int32Value(value);
			}
		}
		/// <summary>
		/// Gets/sets the upper angle limit.
		/// </summary>
		public int EndAngle
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Angle.End"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.Correlation.Angle.End"].Value = new Int32Value(value);
			}
		}
		/// <summary>
		/// Gets/sets whether to consider periodicity.
		/// </summary>
		public bool IsPeriodic
		{
			get
			{
				// The device stores this flag as an Int32, so it is converted with ToBool on read
				// and ToInt32 on write.
				return BoolConverter.ToBool(Properties["Sensor.Function.Correlation.Angle.Periodic"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.Correlation.Angle.Periodic"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}
		/// <summary>
		/// Gets/sets the minimum required match.
		/// </summary>
		public int MinimumMatch
		{
			get
			{
				return Properties["Sensor.Function.Correlation.MinimumMatch"].ValueAsInt32;
			}
			set
			{
				Properties["Sensor.Function.Correlation.MinimumMatch"].Value = new Int32Value(value);
			}
		}
		/// <summary>
		/// Gets the match position.
		/// </summary>		
		public Position MatchedAt
		{
			get
			{
				// Position results come back as a PositionValue; if the property holds another
				// value type, the cast yields null and this line throws.
				return (Properties["Sensor.Function.Correlation.Result.Position"].Value as PositionValue).Value;
			}
		}
		/// <summary>
		/// Gets the match position in absolute coordinates, considering global sensor calibration.
		/// </summary>
		public Position AbsoluteMatchedAt
		{
			get
			{
				return (Properties["Sensor.Function.Correlation.Result.AbsolutePosition"].Value as PositionValue).Value;
			}
		}
		/// <summary>
		/// Gets the gray scale match.
		/// </summary>		
		public int Match
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Result.Match"].ValueAsInt32;
			}
		}
		/// <summary>
		/// Gets the pattern.
		/// </summary>		
		public PatternValue Pattern
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Pattern"].Value as PatternValue;
			}
		}
		/// <summary>
		/// Gets the lowest level search pattern.
		/// </summary>		
		public PatternValue LowestSearchPattern
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Search.Pattern.Lowest"].Value as PatternValue;
			}
		}
		/// <summary>
		/// Gets the highest level search pattern.
		/// </summary>		
		public PatternValue HighestSearchPattern
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Search.Pattern.Highest"].Value as PatternValue;
			}
		}
		/// <summary>
		/// Returns whether the correlation has a pattern.
		/// </summary>
		public bool HasPattern
		{
			get
			{
				// A pattern only counts as present when it exists and holds at least one segment;
				// an empty pattern is treated as no pattern.
				return Pattern != null && Pattern.Segments.Count > 0;
			}
		}
		/// <summary>
		/// Returns whether the correlation has a lowest level search pattern.
		/// </summary>
		public bool HasLowestSearchPattern
		{
			get
			{
				return LowestSearchPattern != null && LowestSearchPattern.Segments.Count > 0;
			}
		}
		/// <summary>
		/// Returns whether the correlation has a highest level search pattern.
		/// </summary>
		public bool HasHighestSearchPattern
		{
			get
			{
				return HighestSearchPattern != null && HighestSearchPattern.Segments.Count > 0;
			}
		}
		/// <summary>
		/// Gets the world coordinates X value.
		/// </summary>
		public float WorldPositionX
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Result.WorldPosition.X"].ValueAsFloat;
			}
		}
		/// <summary>
		/// Gets the world coordinates Y value.
		/// </summary>
		public float WorldPositionY
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Result.WorldPosition.Y"].ValueAsFloat;
			}
		}
		/// <summary>
		/// Gets the world coordinates rotation value.
		/// </summary>
		public float WorldPositionRotation
		{
			get
			{
				return Properties["Sensor.Function.Correlation.Result.WorldPosition.Angle"].ValueAsFloat;
			}
		}

		/// <summary>
		/// Creates a pattern.
		/// </summary>
		/// <returns>The response of the teach request.</returns>
		public TeachResponse Teach()
		{
			var request = new TeachRequest(ID);
			// The request is sent before the pattern properties are flagged, so the following
			// Update fetches the newly taught pattern and both search pyramid levels.
			var response = PerformRequest(request);
			// Marks that a teach happened without a subsequent test cycle.
			teachWithoutTest = true;
			Properties["Sensor.Function.Correlation.Pattern"].NeedsUpdate = true;
			Properties["Sensor.Function.Correlation.Search.Pattern.Lowest"].NeedsUpdate = true;
			Properties["Sensor.Function.Correlation.Search.Pattern.Highest"].NeedsUpdate = true;
			// Without this Update the cached pattern properties would keep showing the pre-teach
			// state until the next regular refresh.
			Update();
			// If the device answered with another response type, the caller receives null.
			return response as TeachResponse;
		}
		/// <summary>
		/// Gets/sets whether an additional search at full resolution should take place in optimization mode.
		/// </summary>
		public bool RematchFullResolution
		{
			get
			{
				return BoolConverter.ToBool(Properties["Sensor.Function.Correlation.RematchFullResolution"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.Correlation.RematchFullResolution"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}
		/// <summary>
		/// Gets/sets whether the matching algorithm shall consider static parts of the pattern.
		/// </summary>
		public bool MatchPatternParts
		{
			get
			{
				return BoolConverter.ToBool(Properties["Sensor.Function.Correlation.MatchPatternParts"].ValueAsInt32);
			}
			set
			{
				Properties["Sensor.Function.Correlation.MatchPatternParts"].Value = new Int32Value(BoolConverter.ToInt32(value));
			}
		}

		/// <summary>
		/// Provides custom logic for updating earlier sensor versions.
		/// </summary>
		protected override void UpdateProperties()
		{
			// this is needed to emulate function properties in earlier versions
			if (Version < 512)
			{
				// checks whether the periodic parameter was set previously
				if (!IsPeriodic)
				{
					// For settings below version 512 the periodic flag is forced on, and only when
					// it is not already set, so this runs once per function.
					IsPeriodic = true;
					IsModified = true;
					// The function is committed before its program, because the program commit
					// carries the changed child settings.
					Commit();
					// updating program due to changes on child function
					Parent.IsModified = true;
					// The parent program must be marked modified as well, otherwise its commit
					// would skip the child change.
					Parent.Commit();
				}
			}
		}
		/// <summary>
		/// Declares all known properties.
		/// </summary>
		protected override void DeclareProperties()
		{
			base.DeclareProperties();
			// result
			DeclareProperty(new Sensor.Core.Property((short)256, "Sensor.Function.Correlation.Result.Match", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)257, "Sensor.Function.Correlation.Result.Position", PositionValue.PositionTypeCode));
			DeclareProperty(new Sensor.Core.Property((short)259, "Sensor.Function.Correlation.Result.WorldPosition.X", FloatValue.FloatTypeCode));
			DeclareProperty(new Sensor.Core.Property((short)260, "Sensor.Function.Correlation.Result.WorldPosition.Y", FloatValue.FloatTypeCode));
			DeclareProperty(new Sensor.Core.Property((short)261, "Sensor.Function.Correlation.Result.WorldPosition.Angle", FloatValue.FloatTypeCode));
			DeclareProperty(new Sensor.Core.Property((short)266, "Sensor.Function.Correlation.Result.AbsolutePosition", PositionValue.PositionTypeCode));

			// Keys from 0x0200 are read-only device data such as the parameter set count and the
			// search pyramid patterns.
			DeclareProperty(new Sensor.Core.Property((short)0x0200, "Sensor.Function.Correlation.ParameterSet.Count", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x0210, "Sensor.Function.Correlation.Search.Pattern.Lowest", PatternValue.PatternTypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x0211, "Sensor.Function.Correlation.Search.Pattern.Highest", PatternValue.PatternTypeCode));

			// nominal
			DeclareProperty(new Sensor.Core.Property((short)0x5100, "Sensor.Function.Correlation.Mode", Int32Value.Int32TypeCode));
			// Keys from 0x5100 are nominal parameters that the user can change.
			DeclareProperty(new Sensor.Core.Property((short)0x5101, "Sensor.Function.Correlation.Direction", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5105, "Sensor.Function.Correlation.MinimumMatch", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5106, "Sensor.Function.Correlation.MinimumMatch.Multiplier", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5110, "Sensor.Function.Correlation.Level.Lowest", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5111, "Sensor.Function.Correlation.Level.Highest", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5120, "Sensor.Function.Correlation.Angle.Start", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5121, "Sensor.Function.Correlation.Angle.End", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5122, "Sensor.Function.Correlation.Angle.Step", Int32Value.Int32TypeCode));
			// Several parameters come in pairs with a Multiplier key, declared at the next key.
			DeclareProperty(new Sensor.Core.Property((short)0x5123, "Sensor.Function.Correlation.Angle.Step.Multiplier", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5124, "Sensor.Function.Correlation.Angle.Periodic", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5125, "Sensor.Function.Correlation.RematchFullResolution", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5126, "Sensor.Function.Correlation.MatchPatternParts", Int32Value.Int32TypeCode));

			DeclareProperty(new Sensor.Core.Property((short)0x5130, "Sensor.Function.Correlation.Overlap.Region", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5131, "Sensor.Function.Correlation.Overlap.Region.Multiplier", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5132, "Sensor.Function.Correlation.Overlap.Angle.Distance", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5133, "Sensor.Function.Correlation.Overlap.Angle.Distance.Multiplier", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5140, "Sensor.Function.Correlation.Recorrelate.Count", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5141, "Sensor.Function.Correlation.Recorrelate.Count.Multiplier", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5142, "Sensor.Function.Correlation.Recorrelate.Perimeter", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5143, "Sensor.Function.Correlation.Recorrelate.RotationRegion", Int32Value.Int32TypeCode));
			DeclareProperty(new Sensor.Core.Property((short)0x5145, "Sensor.Function.Correlation.ParameterSet.Selected", Int32Value.Int32TypeCode));

			// settings
			DeclareProperty(new Sensor.Core.Property((short)0x5150, "Sensor.Function.Correlation.Pattern", PatternValue.PatternTypeCode));
			// The final false argument keeps the teach area out of the normal property exchange,
			// in contrast to every other declaration here.
			DeclareProperty(new Sensor.Core.Property((short)0x5151, "Sensor.Function.Correlation.Geometry.TeachArea", GeometryElementValue.GeometryElementTypeCode, false));
		}
	}

	/// <summary>
	/// A builder for the <see cref="Correlation"/> class.
	/// </summary>
	public class CorrelationBuilder : FunctionBuilder
	{
		/// <summary>
		/// Creates a new instance of the <see cref="CorrelationBuilder"/> class.
		/// </summary>
		public CorrelationBuilder()
			:
			base(Correlation.CorrelationTypeCode, Resources.FunctionTypeNameCorrelation, Correlation.Classes, Resources.fCorrelation)
		{ }
		/// <summary>
		/// Builds a new <see cref="Correlation"/> object and provides the specified unique key.
		/// </summary>
		/// <param name="key">The key of the new correlation.</param>
		/// <param name="isTrackingFunction">Whether this is a tracking function</param>
		/// <param name="parent">The parent of the new correlation.</param>
		/// <returns>The new correlation.</returns>
		public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
		{
			// The tracking flag is ignored; every correlation is built the same way.
			return new Correlation(key, parent, this);
		}
	}

	/// <summary>
	/// Provides the correlation function context.
	/// </summary>
	public class CorrelationContext : FunctionContext
	{
		/// <summary>
		/// Creates a new instance of the <see cref="CorrelationContext"/> class.
		/// </summary>
		/// <param name="function">The parent function.</param>
		public CorrelationContext(Correlation function)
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
				string NameResultPositionX = Resources.ResultNamePositionX;
				string NameResultPositionY = Resources.ResultNamePositionY;
				string positionFormat = Resources.PositionFormat;
				// generate position values
				var function = Function as Correlation;
				// Each coordinate shows the pixel value and the world value together through one
				// format string, e.g. X plus WorldPositionX.
				string PositionX = string.Format(positionFormat, function.MatchedAt.X, function.WorldPositionX);
				string PositionY = string.Format(positionFormat, function.MatchedAt.Y, function.WorldPositionY);
				// fill in dictionary
				result[NameResultPositionX] = PositionX;
				result[NameResultPositionY] = PositionY;
				// also add rotation result
				string ResultRotation = Resources.Rotation;
				// Rotation is stored in hundredths of a degree; integer division truncates, e.g.
				// 4567 becomes 45 degrees.
				string valueRotation = (function.MatchedAt.Rotation / 100).ToString("N0") + Resources.DegreeChar;
				result[ResultRotation] = valueRotation;
				// also add match result
				string ResultMatch = Resources.ResultNameMatch;
				// Match is stored in thousandths, and integer division drops the remainder, e.g.
				// 87654 is passed as 87.
				string valueMatch = new PercentFormatter().Format((Function as Correlation).Match / 1000);
				result[ResultMatch] = valueMatch;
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
				// Invariant en-US formatting keeps a dot as decimal separator, so the
				// semicolon-separated file parses the same on every locale.
				System.IFormatProvider invariant = new System.Globalization.CultureInfo("en-US");
				var function = Function as Correlation;
				// The literal 6 is the count of values that follow: X, Y, world X, world Y,
				// rotation and match; GetFormattedResults expects exactly this many.
				return function.TypeCode + ";" + function.Name + ";" + function.Result + ";" +
					function.CycleTime + ";6;" +
					function.MatchedAt.X + ";" + function.MatchedAt.Y + ";" +
					function.WorldPositionX.ToString(invariant) + ";" + function.WorldPositionY.ToString(invariant) + ";" +
					(function.MatchedAt.Rotation / 100f).ToString(invariant) + ";" + (function.Match / 1000f).ToString(invariant) + ";";
			}
		}
		/// <summary>
		/// Gets the localized name of the test area.
		/// </summary>
		public override string TestAreaName
		{
			get
			{
				return Resources.SearchArea;
			}
		}
		/// <summary>
		/// Gets the unique type code of the Correlation class.
		/// </summary>
		public override short FunctionTypeCode
		{
			get
			{
				return Correlation.CorrelationTypeCode;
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
			return Resources.ResultNameMatch + ": " + new PercentFormatter().Format((Function as Correlation).Match / 1000);
		}
		/// <summary>
		/// Gets a dictionary of formatted result names and values.
		/// The key is the localized result name and the value is the localized formatted result value.
		/// </summary>
		/// <param name="line">The result data.</param>
		/// <returns>A dictionary of names and values.</returns>
		public static IDictionary<string, string> GetFormattedResults(string[] line)
		{
			System.IFormatProvider invariant = new System.Globalization.CultureInfo("en-US");
			var result = new Dictionary<string, string>();
			int numberOfResults = line.Length;
			// Only a line with exactly six values is parsed; any other count yields a single
			// ParseError entry under an empty key.
			if (numberOfResults == 6)
			{
				string NameResultPositionX = Resources.ResultNamePositionX;
				string NameResultPositionY = Resources.ResultNamePositionY;
				string positionFormat = Resources.PositionFormat;
				try
				{
					// Values 0 and 1 are pixel positions passed through as text; 2 and 3 are the
					// world positions written with invariant formatting.
					result[NameResultPositionX] = string.Format(positionFormat, line[0], float.Parse(line[2], invariant));
				}
				catch
				{
					// Each field fails on its own, so one bad value does not hide the others.
					result[NameResultPositionX] = Resources.ParseError;
				}
				try
				{
					result[NameResultPositionY] = string.Format(positionFormat, line[1], float.Parse(line[3], invariant));
				}
				catch
				{
					result[NameResultPositionY] = Resources.ParseError;
				}
				// also add rotation result
				string ResultRotation = Resources.Rotation;
				try
				{
					// need to convert float value to 2 digit int
					result[ResultRotation] = new DegreeFormatter().Format((int)(float.Parse(line[4], invariant) * 100f));
				}
				catch
				{
					result[ResultRotation] = Resources.ParseError;
				}
				// also add match result
				string ResultMatch = Resources.ResultNameMatch;
				try
				{
					// The match is truncated to its integer part, e.g. 87.654 is shown as 87.
					result[ResultMatch] = new PercentFormatter().Format((int)float.Parse(line[5], invariant));
				}
				catch
				{
					result[ResultMatch] = Resources.ParseError;
				}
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
			// The indices define the order of values for result processing: match, X, Y, rotation.
			return new Dictionary<int, string>() {
				{0, Resources.ResultNameMatch}, 
				{1, Resources.ResultNamePositionX}, 
				{2, Resources.ResultNamePositionY}, 
				{3, Resources.Rotation}
			};
		}
	}
}
