using System;
using System.Collections.Generic;
using Foundation;
using Sensor.Model.Functions;
using Sensor.IO;
using Sensor.Properties;


namespace Sensor.Model
{
	/// <summary>
	/// Factory class for constructing functions from a reference
	/// Register builders for new function types with the <see cref="Add(FunctionBuilder)"/> method.
	/// The builders for the currently recognized types are registered in the static constructor.
	/// </summary>
	public static class FunctionFactory
	{
		static readonly IDictionary<short, FunctionBuilder> roster;

		/// <summary>
		/// Runs once on first use, so the built-in builders are always registered before any
		/// lookup.
		/// </summary>
		static FunctionFactory()
		{
			roster = new Dictionary<short, FunctionBuilder>();
			LoadAvailableTypes();
		}

		/// <summary>
		/// Loads the available types.
		/// </summary>
		public static void LoadAvailableTypes() {
			// Clears first so calling this again replaces any builders added since, rather than
			// failing on duplicates.
			roster.Clear ();
			Add(new PixelCountBuilder());
			Add(new CorrelationBuilder());
			Add(new GrayValueTestBuilder());
			Add(new BrightnessPercentageBuilder());
			Add(new CornerBuilder());
			Add(new LocateCircleBuilder());
			Add(new CaliperBuilder());
			Add(new EdgePositionBuilder());
			Add(new AngleBuilder());
			Add(new EdgeRotationBuilder());
			Add(new MeasureCircleBuilder());
			Add(new CalibrationCaliperBuilder());
			Add(new CalibrationEdgePositionBuilder());
			Add(new CalibrationCircleBuilder());
			Add(new ZeroTrackingBuilder());
		}

		/// <summary>
		/// Constructs a parser function from a function reference
		/// This is a factory method that entail all the knowledge about how to construct the registered function types.
		/// </summary>
		/// <returns>The function.</returns>
		/// <param name="reference">Reference.</param>
		/// <param name="parent">Parent.</param>
		/// <exception cref="System.ArgumentNullException">If <paramref name="reference"/> or <paramref name="parent"/> is <c>null</c></exception>
		/// <exception cref="Sensor.IO.InvalidTypeCodeException">if the function reference has an unknown type code</exception>
		/// <exception cref="ParserErrorException">If there is an error in the XML file or in an argument type</exception>
		/// <exception cref="LicenseException">If the function license is illegal</exception>
		public static Function ConstructFunction(FunctionReference reference, Program parent)
		{
			if (reference == null)
			{
				throw new ArgumentNullException("reference");
			}
			if (parent == null)
			{
				throw new ArgumentNullException("parent");
			}
			Function result = null;
			// Registered builders take precedence; universal function types from the sensor are
			// searched only when the type code is not in the roster.
			if (roster.ContainsKey(reference.TypeCode))
			{
				result = roster[reference.TypeCode].BuildFunction(reference.Key, reference.IsTrackingFunction, parent);
			} else {
				// Universal types are known only when the program's parent is a SensorGlobal;
				// otherwise an unregistered code always ends in InvalidTypeCodeException.
				SensorGlobal global = parent.Parent as SensorGlobal;
				if (global != null) {
					IList<int> utfList = global.UniversalFunctionsTypeList;
					// The type list and the name list are read at the same index, so they must
					// stay the same length and order.
					for (int i = 0; i < utfList.Count; i++) {
						if (utfList [i] == reference.TypeCode) {
							result = new UniversalFunctionBuilder ((short)utfList [i], global.UniversalFunctionsTypeNameList [i]).BuildFunction(reference.Key, reference.IsTrackingFunction, parent);
							break;
						}
					}
				}
			}
			// Also catches a registered builder that returns null.
			if (result == null) {
				throw new InvalidTypeCodeException(ResourceUtils.FormatString(typeof(FunctionFactory), Resources.ErrorTypeCodeNotRegistered, reference.TypeCode));
			}
			return result;
		}

		/// <summary>
		/// Registers a type for building functions
		/// </summary>
		/// <param name="builder">Builder for constructing functions of a given type</param>
		/// <exception cref="System.ArgumentNullException">If <paramref name="builder"/> is <c>null</c></exception>
		/// <exception cref="Sensor.IO.InvalidTypeCodeException">If there is already registered a builder for a different type with the same type code</exception>
		public static void Add(FunctionBuilder builder)
		{
			if (builder == null)
			{
				throw new ArgumentNullException("builder");
			}
			// Adding a builder equal to the one already registered is ignored; a different builder
			// with the same code throws.
			if (roster.ContainsKey(builder.TypeCode))
			{
				if (!roster[builder.TypeCode].Equals(builder))
				{
					throw new InvalidTypeCodeException(ResourceUtils.FormatString(typeof(FunctionFactory), "ErrorTypeCodeAlreadyRegistered", builder.TypeCode));
				}
			} else
			{
				roster[builder.TypeCode] = builder;
			}
		}

		/// <summary>
		/// Returns a collection of available function builders
		/// </summary>
		/// <value>The available types.</value>
		public static ICollection<FunctionBuilder> AvailableTypes
		{
			// Returns a copy, so callers cannot change the roster through it and it stays fixed
			// while the roster changes.
			get { return new List<FunctionBuilder>(roster.Values); }
		}

		/// <summary>
		/// Determines whether a function type code is available
		/// </summary>
		/// <returns><c>true</c> if new function type is available the specified typeCode; otherwise, <c>false</c>.</returns>
		/// <param name="typeCode">Type code.</param>
		public static bool IsTypeAvailable(short typeCode)
		{
			return roster.ContainsKey(typeCode);
		}

		/// <summary>
		/// Gets the function builder for given function type code
		/// </summary>
		/// <returns>Function builder</returns>
		/// <param name="typeCode">Type code.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">If <paramref name="typeCode"/> is not an legal type code</exception>
		public static FunctionBuilder BuilderForTypeCode(short typeCode)
		{
			if (!roster.ContainsKey(typeCode))
			{
				throw new ArgumentOutOfRangeException("typeCode", typeCode, "Illegal function type code: " + typeCode);
			}
			return roster[typeCode];
		}
	}

}
