/*
 * Base for the per-type builders that ValueFactory keys by TypeCode. Each subclass fixes its code
 * through this constructor and returns a fresh default Value from BuildDefaultValue, which
 * ReadThrough then fills from a stream.
 */
using System;

namespace Sensor.IO.Properties
{
    /// <summary>
    /// Defines a class that is capable to construct Value objects and to provide the information
    /// about the type code to create instances for.
    /// </summary>
    public abstract class ValueBuilder
    {
        /// <summary>
        /// Set once in the constructor with no setter, so the key under which the factory stores a
        /// builder stays valid.
        /// </summary>
        private byte typeCode;

        /// <summary>
        /// Build the associated Value object by default 
        /// (e.g. for an empty property or when the construction of a Value from a binary stream fails).
        /// </summary>
        /// <returns>Default value of the concrete kind.</returns>
        public abstract Value BuildDefaultValue();

        /// <summary>
        /// Constructor to be used by derived classes.
        /// </summary>
        /// <param name="typeCode">Type code of the Value object.</param>
        protected ValueBuilder(byte typeCode)
        {
            this.typeCode = typeCode;
        }

        /// <summary>
        /// Type code of the value that this builder creates.
        /// </summary>
        public byte TypeCode
        {
            get { return typeCode; }
        }
    }
}
