using System;
using System.Collections.Generic;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Core
{
    /// <summary>
    /// A factory that creates geometry elements.
    /// </summary>
    public static class GeometryElementFactory
    {
        /// <summary>
        /// Maps each type code to the single builder registered for it; filled once by the static
        /// constructor before any lookup.
        /// </summary>
        private static readonly IDictionary<Int16, GeometryElementBuilder> roster;

        static GeometryElementFactory()
        {
            roster = new Dictionary<Int16, GeometryElementBuilder>();
            // Runs on first use of the factory, so the built-in types are always present before
            // ConstructElement or Add is called.
            LoadAvailableTypes();
        }

        private static void LoadAvailableTypes()
        {
            Add(new RectangleElementBuilder());
            Add(new EllipseElementBuilder());
            Add(new EllipseRingSegmentElementBuilder());
            Add(new PolygonElementBuilder());
            Add(new CaliperElementBuilder());
            Add(new AngleElementBuilder());
            Add(new PositionElementBuilder());
            Add(new RotationElementBuilder());
            Add(new MeasureCircleRingSegmentElementBuilder());
            Add(new LocateCornerElementBuilder());
            Add(new EmptyElementBuilder());
        }

        /// <summary>
        /// Constructs a <see cref="GeometryElement"/> instance for the specified
        /// type code. Element types must be registered using
        /// <see cref="Add(GeometryElementBuilder)"/> first.
        /// </summary>
        /// <param name="typeCode">The type of element to construct.</param>
        /// <returns>A new <see cref="GeometryElement"/> instance.</returns>
        /// <exception cref="InvalidTypeCodeException">the type code was unknown.</exception>
        public static GeometryElement ConstructElement(Int16 typeCode)
        {
            try
            {
                // A missing key throws KeyNotFoundException from the indexer, which is rewrapped
                // below so callers only see InvalidTypeCodeException.
                return roster[typeCode].BuildElement();
            }
            catch (KeyNotFoundException e)
            {
                throw new InvalidTypeCodeException(
                        String.Format(Resources.ErrorTypeCodeNotRegistered, typeCode), e);
            }
        }

        /// <summary>
        /// Registers a specific element type. Element types must be registered
        /// in order to be available to <see cref="ConstructElement(short)"/>.
        /// </summary>
        /// <param name="builder">The <see cref="GeometryElementBuilder"/>
        ///              to be registered.</param>
        /// <exception cref="ArgumentNullException">the builder was <see langword="null"/>.</exception>
        /// <exception cref="InvalidTypeCodeException">the type code is in use by a different type.</exception>
        public static void Add(GeometryElementBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }
            // Registering the same builder twice is tolerated; only a different builder claiming
            // an existing code is rejected.
            if (roster.ContainsKey(builder.TypeCode))
            {
                // Relies on the builder's Equals, so whether a second instance of the same builder
                // class counts as equal depends on GeometryElementBuilder.
                if (!(roster[builder.TypeCode].Equals(builder)))
                {
                    throw new InvalidTypeCodeException(
                            String.Format(Resources.ErrorTypeCodeAlreadyRegistered,
                                builder.TypeCode));
                }
            }
            else
            {
                // First registration wins; later equal builders never replace the stored one.
                roster[builder.TypeCode] = builder;
            }
        }

        /// <summary>
        /// Gets the builders of all available elements as a
        /// <see cref="ICollection{T}">ICollection</see>.
        /// </summary>
        /// <value>A new <see cref="ICollection{T}"/> instance each time.</value>
        /// <seealso cref="IsTypeAvailable"/>
        public static ICollection<GeometryElementBuilder> AvailableTypes
        {
            get
            {
                // Copies the values so callers cannot change the registry through the returned
                // collection.
                return new List<GeometryElementBuilder>(roster.Values);
            }
        }

        /// <summary>
        /// Gets whether the element type with the specified type code is
        /// available.
        /// </summary>
        /// <param name="typeCode">The type code to test for.</param>
        /// <returns><see langword="true"/> if the type is available, <see langword="false"/>
        /// otherwise.</returns>
        /// <seealso cref="AvailableTypes"/>
        public static bool IsTypeAvailable(Int16 typeCode)
        {
            return roster.ContainsKey(typeCode);
        }
    }
}
