/*
 * Request that writes property values. Its payload is a 16-bit count followed by that many pairs,
 * each a 16-bit property key and a Value that serializes itself.
 */
using Sensor.IO.Properties;
using System;
using System.Collections.Generic;
using System.IO;

namespace Sensor.IO
{
    public class SetPropertiesRequest : Request
    {
        public static readonly short SetPropertiesCommand = 1;
        
        /// <summary>
        /// Kept as a list of pairs rather than a dictionary, so a key may appear more than once and
        /// the order is kept on the wire.
        /// </summary>
        private List<KeyValuePair<short, Value>> propertyValues;

        public SetPropertiesRequest(DomainID domain)
            : base(domain, SetPropertiesRequest.SetPropertiesCommand)
        {
            propertyValues = new List<KeyValuePair<short, Value>>();
        }

        public List<KeyValuePair<short, Value>> PropertyValues {
            get { return propertyValues; }
        }

        #region FileIO members
        protected override void ReadData(BinaryReader reader)
        {
            short count = reader.ReadInt16();
            // A negative count, meaning the Int16 has its high bit set, is rejected as invalid
            // data.
            if (count < 0)
            {
                throw new InvalidDataException(Foundation.ResourceUtils.FormatString(this, "ErrorPropertyCountCanNotBeNegative", count));
            
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    short key = reader.ReadInt16();
                    Value val = Value.ReadThrough(reader);

                    // Entries are appended to the existing list rather than replacing it.
                    this.propertyValues.Add(new KeyValuePair<short, Value>(key, val));
                }
            }
        }

        protected override void WriteData(BinaryWriter writer)
        {
            //numProps
            writer.Write((short)this.propertyValues.Count);
            
            // The count is cast to short, so the list must hold at most 32767 entries; 32768
            // entries would be written as -32768, which ReadData rejects.
            foreach (var kv in this.propertyValues)
            {
                writer.Write(kv.Key);
                kv.Value.WriteThrough(writer);
            }
        }
        #endregion
    }
}
