/*
 * Maps value type codes to builders in one static dictionary shared by the whole process.
 * LoadAvailableTypes must run before values are created or read, because until then the roster is
 * empty and ConstructDefaultValue throws InvalidTypeCodeException for every code. Value.Create,
 * Value.IsKnownType, Value.ReadThrough and UnknownTypeValue's constructor all consult this roster,
 * so changing it changes how streams are parsed.
 */
using System.Collections.Generic;
using Foundation;

namespace Sensor.IO.Properties
{
    /// <summary>
    /// Factory with list of all possible values. Creates Value objects based on its indicator.
    /// </summary>
    public static class ValueFactory
    {
        private static readonly IDictionary<byte, ValueBuilder> roster =
            new Dictionary<byte, ValueBuilder>();

        /// <summary>
        /// Loads the list of all available value builders. 
        /// </summary>
        /// <remarks>
        /// A <see cref="ValueFactory">factory</see> may need to create value objects to load known value builders.
        /// This function must therefore be explicitly called before first using the factory 
        /// to create values of any kind. This will clear all possibly existing value builders from the factory.
        /// </remarks>
        public static void LoadAvailableTypes()
        {
            // Clearing first lets repeated calls rebuild the roster instead of running into Add's
            // duplicate-code check.
            roster.Clear();

            Add(new StringValueBuilder());
            Add(new StringArrayValueBuilder());
            Add(new Int32ValueBuilder());
            Add(new Int32ArrayValueBuilder());
            Add(new PictureValueBuilder());
            Add(new OverlayValueBuilder());
            Add(new PatternValueBuilder());
            Add(new ByteArrayValueBuilder());
            Add(new PositionValueBuilder());
            Add(new GeometryElementValueBuilder());
            Add(new FloatValueBuilder());
            Add(new DoubleValueBuilder());
            Add(new Int64ValueBuilder());
            Add(new PointValueBuilder());
            Add(new LineValueBuilder());
            Add(new CircleValueBuilder());
            Add(new Int32TupleArrayValueBuilder());
            Add(new UserListValueBuilder());
        }

        /// <summary>
        /// Constructs a Value object for the specified type code.
        /// </summary>
        /// <param name="typeCode">Type code of the Value to be constructed.</param>
        /// <returns>New Value object.</returns>
        /// <exception cref="InvalidTypeCodeException">Throws if the type code is not registered in the factory. 
        /// <seealso cref="ValueFactory.Add"/></exception>
        public static Value ConstructDefaultValue(byte typeCode)
        {
            try
            {
                // A missing code surfaces as KeyNotFoundException and is rethrown as the
                // InvalidTypeCodeException that Value.ReadThrough catches.
                return roster[typeCode].BuildDefaultValue();
            }
            catch (KeyNotFoundException ex)
            {
                throw new InvalidTypeCodeException(ResourceUtils.FormatString(typeof(ValueFactory), Sensor.Properties.Resources.ErrorTypeCodeNotRegistered, typeCode), ex);
            }
        }


        /// <summary>
        /// Adds a ValueBuilder object to the factor's internal roaster.
        /// </summary>
        public static void Add(ValueBuilder builder)
        {
            if (builder == null)
            {
                throw new System.ArgumentNullException("bulder");
            }

            // For a code that is already registered, a builder that Equals the existing one is
            // ignored and anything else throws. The first registration for a code therefore stays
            // in place.
            if (roster.ContainsKey(builder.TypeCode))
            {
                if (!roster[builder.TypeCode].Equals(builder))
                {
                    throw new InvalidTypeCodeException(ResourceUtils.FormatString(typeof(ValueFactory), "ErrorTypeCodeAlreadyRegistered", builder.TypeCode));
                }
            }
            else
            {
                roster[builder.TypeCode] = builder;
            }
        }

        /// <summary>
        /// Provides the value builders registered in the factory.
        /// </summary>
        public static ICollection<ValueBuilder> AvailableTypes
        {
            // Returns a snapshot list, so later registrations or clears do not change a collection
            // that was already handed out.
            get { return new List<ValueBuilder>(roster.Values); }
        }

        /// <summary>
        /// Determines whether the specified type code is supported by the factory.
        /// </summary>
        /// <param name="typeCode">The type Code.</param>
        /// <returns></returns>
        public static bool IsTypeAvailable(byte typeCode)
        {
            return ValueFactory.roster.ContainsKey(typeCode);
        }
    }
}
