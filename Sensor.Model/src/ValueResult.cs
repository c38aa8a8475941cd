/*
 * A mutable name and value pair, where the value may be any object or null, and the parameterless
 * constructor gives an empty name with a null result. The Serializable attribute lets binary
 * serialization copy the private fields. That succeeds only if the object held in Result is itself
 * serializable.
 */
using System;

namespace Sensor.Model
{
    [Serializable]
    public class ValueResult
    {        
        private string name;
        private object result;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueResult"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public ValueResult(string name, object value)
        {
            this.name = name;
            this.result = value;
        }

        public ValueResult() : this(string.Empty, null) {}

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public object Result
        {
            get
            {
                return this.result;
            }
            set
            {
                this.result = value;
            }
        }
    }
}
