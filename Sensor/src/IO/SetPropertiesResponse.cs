/*
 * Response to set-properties. Its payload is a 16-bit count followed by pairs of a property key
 * and a per-property status code, kept in Results. Matches checks whether a reply belongs to a
 * given request by comparing the property keys of both, after first requiring status NoError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sensor.Core;
using Sensor.IO.Properties;

namespace Sensor.IO
{
    public class SetPropertiesResponse : Response
    {
        /// <summary>
        /// Per-property codes carried as the value of each result pair.
        /// </summary>
        public enum PropertyStatus : short
        {
            Success           = 0x0000,     
            InvalidNumber     = 0x1000,
            NoWritePermission = 0x1001,
            InvalidType       = 0x1002,
            StringTooLong     = 0x1003,
            UnkownWindowType  = 0x1004,
            AccessDenied      = 0x1005
        }

        /// <summary>
        /// Pairs of property key and its PropertyStatus value, in the order they were read.
        /// </summary>
        private IList<KeyValuePair<short, short>> resultMap; //property / error map

        public SetPropertiesResponse()
            : this(0)
        {
        }

        public SetPropertiesResponse(short status)
            : base(status, SetPropertiesRequest.SetPropertiesCommand)
        {
            resultMap = new List<KeyValuePair<short, short>>();
        }

        public IList<KeyValuePair<short, short>> Results
        {
            get { return resultMap;  }
            set
            {
                // Null is refused so that ReadData, WriteData and Matches can always enumerate the
                // list.
                if (value == null) { throw new ArgumentNullException("value"); }
                resultMap = value;
            }
        }

        protected override void ReadData(System.IO.BinaryReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }

            short count = reader.ReadInt16();
            // A negative count is rejected; a count of zero leaves the result list empty.
            if (count < 0)
            {
                throw new InvalidDataException(Sensor.Properties.Resources.ErrorPropertyCountCanNotBeNegative);
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    short key = reader.ReadInt16();
                    short val = reader.ReadInt16();
                    
                    resultMap.Add(new KeyValuePair<short,short>(key, val));
                }
            }
        }

        protected override void WriteData(System.IO.BinaryWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }

            // The count is cast to short, so more than 32767 results would not round-trip.
            writer.Write((short) resultMap.Count);

            foreach (var kv in resultMap)
            {
                writer.Write(kv.Key);
                writer.Write(kv.Value);
            }
        }

        public bool Matches(SetPropertiesRequest request)
        {
            if (request == null) { throw new ArgumentNullException("request"); }

            // A reply with any status other than NoError never matches, because its results were
            // never read.
            if (!IsDataValid) { return false; }

            // Only keys are compared: the per-property status codes and the request's values are
            // ignored, and duplicate keys are kept in both lists.
            List<short> lreq = new List<short>();
            List<short> lres = new List<short>();

            foreach (KeyValuePair<short,Value> kvreq in request.PropertyValues)
            {
                lreq.Add(kvreq.Key);
            }

            foreach (KeyValuePair<short, short> kvres in this.Results)
            {
                lres.Add(kvres.Key);
            }

            // The comparison rule itself is in KeyCollectionComparison.MatchKeys.
            return KeyCollectionComparison.MatchKeys(lreq, lres);
        }
    }
}
