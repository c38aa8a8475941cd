/*
 * Reply to command 2 with one result per property: the key, a 16-bit status and, only when the
 * status is 0, a Value. Each result is stored as the nested pair key → (status, value), and the
 * value is null for any other status. WriteData writes the same layout back. Matches checks that
 * the reply is valid and then compares its keys with those of a GetPropertiesRequest using
 * KeyCollectionComparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Foundation;
using Sensor.Core;
using Sensor.IO.Properties;

namespace Sensor.IO
{
    public class GetPropertiesResponse : Response
    {
        public enum PropertyStatusCode : short
        {
            Success = 0x0000,
            // The name under which the model asks whether the device answered a key.
            Supported = Success,
            /// <summary>
            /// Property errors start at 0x1000 and each later name takes the next value, so
            /// AccessDenied is 0x1005.
            /// </summary>
            InvalidNumber = 0x1000,
            NoWritePermission,
            InvalidType,
            StringTooLong,
            UnkownWindowType,
            AccessDenied
        }

        /// <summary>
        /// The outer key is the property key, and the inner pair holds the status and the value,
        /// which may be null.
        /// </summary>
        private System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<short,
                System.Collections.Generic.KeyValuePair<short, Value>>>
            propertyResultValues;

        public GetPropertiesResponse()
            : this(0) {}

        public GetPropertiesResponse(short status)
            : base(status, GetPropertiesRequest.GetPropertiesCommand) {
            // The list starts empty, and ReadData appends to it.
            this.propertyResultValues = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<
                short,
                System.Collections.Generic.KeyValuePair<short, Value>>>();
        }

        public System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<short, System.Collections.Generic.KeyValuePair
                <short, Value>>> PropertyResultValues =>
            this.propertyResultValues;

        protected override void ReadData(BinaryReader reader) {
            var numberOfPropertyResults = reader.ReadInt16();
            // A negative count stops the read with an InvalidDataException built from the resource
            // text.
            if (numberOfPropertyResults < 0) {
                throw new InvalidDataException(ResourceUtils.FormatString(this, "ErrorPropertyCountCanNotBeNegative",
                    new object[] { numberOfPropertyResults }));
            }

            for (var i = 0; i < numberOfPropertyResults; i++) {
                // Find the key of the property
                var key = reader.ReadInt16();

                // Read the status of the property
                var status = reader.ReadInt16();

                // If there is a valid value associated with the property, read it
                Value val = null;
                // Status 0 equals PropertyStatusCode.Success. Any other status carries no value
                // bytes, so the next result starts right after it.
                if (status == 0) {
                    val = Value.ReadThrough(reader);
                }

                // Add the fully formulated property to the list
                this.propertyResultValues.Add(
                    new System.Collections.Generic.KeyValuePair<short, System.Collections.Generic.KeyValuePair<short, Value>>(
                        key, new System.Collections.Generic.KeyValuePair<short, Value>(status, val)));
            }
        }

        protected override void WriteData(BinaryWriter writer) {
            // The count is written as 16 bits to match the ReadInt16 in ReadData.
            writer.Write((short) this.propertyResultValues.Count);
            foreach (var t in this.propertyResultValues) {
                writer.Write(t.Key);

                var status = t.Value.Key;
                writer.Write(status);

                // If this is a valid status have a value that needs to be written
                if (status == 0) {
                    // This mirrors the reader: only status 0 has a value, so an entry with status
                    // 0 needs a non-null Value here.
                    t.Value.Value.WriteThrough(writer);
                }
            }
        }

        public bool Matches(GetPropertiesRequest request) {
            if (request == null) {
                // A null request throws before validity is checked.
                throw new ArgumentNullException(nameof(request));
            }

            // A reply whose IsDataValid is false never matches.
            if (!this.IsDataValid) {
                return false;
            }

            // Keys from both sides are copied into plain lists in their stored order before they
            // are handed to MatchKeys.
            var requestKeys = new System.Collections.Generic.List<short>();
            var responseKeys = new System.Collections.Generic.List<short>();
            foreach (var key in request.Keys) {
                requestKeys.Add(key);
            }

            foreach (var extractedPropertyKey in this.PropertyResultValues) {
                responseKeys.Add(extractedPropertyKey.Key);
            }

            return KeyCollectionComparison.MatchKeys(requestKeys, responseKeys);
        }
    }
}
