using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;

namespace Sensor.Forms
{
    /// <summary>
    /// A device update file: the update image for one system type, the software version it
    /// installs, the lowest installed version it may be applied to, and a digest of the image.
    /// Stored as XML like the program files (ProgramData).
    /// </summary>
    public class DeviceUpdateData
    {
        public static readonly string DefaultDigestAlgorithm = "System.Security.Cryptography.MD5";

        private byte[] bytes;

        public static DeviceUpdateData Read(Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            var serializer = new XmlSerializer(typeof(DeviceUpdateData));
            var reader = new StreamReader(source);
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var xmlReader = XmlReader.Create(reader, settings))
            {
                return serializer.Deserialize(xmlReader) as DeviceUpdateData;
            }
        }

        public static void Write(DeviceUpdateData update, Stream destination)
        {
            if (update == null)
            {
                throw new ArgumentNullException("update");
            }
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            var serializer = new XmlSerializer(typeof(DeviceUpdateData));
            var writer = new StreamWriter(destination);
            serializer.Serialize(writer, update);
            writer.Flush();
        }

        public DeviceUpdateData()
        {
            this.Bytes = new byte[0];
            this.DigestAlgorithm = DeviceUpdateData.DefaultDigestAlgorithm;
            this.Digest = this.ComputeDigest();
        }

        public byte[] Bytes
        {
            get
            {
                return this.bytes;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this.bytes = value;
            }
        }

        /// <summary>
        /// The system type of the devices the update is meant for (SensorGlobal.DeviceSystemType).
        /// </summary>
        public int SystemType { get; set; }

        /// <summary>
        /// The software version the update installs, packed like SensorGlobal.SensorSoftwareVersion.
        /// </summary>
        public int UpdateVersion { get; set; }

        /// <summary>
        /// The lowest installed software version the update may be applied to.
        /// </summary>
        public int MinimalVersion { get; set; }

        public string DigestAlgorithm { get; set; }

        public byte[] Digest { get; set; }

        public bool IsDigestValid
        {
            get
            {
                if (this.Digest == null)
                {
                    return false;
                }
                byte[] computedDigest = this.ComputeDigest();
                if (this.Digest.Length != computedDigest.Length)
                {
                    return false;
                }
                for (int i = 0; i < computedDigest.Length; i++)
                {
                    if (this.Digest[i] != computedDigest[i])
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void CreateDigest()
        {
            this.Digest = ComputeDigest();
        }

        protected virtual byte[] ComputeDigest()
        {
            HashAlgorithm algorithm = HashAlgorithm.Create(this.DigestAlgorithm);
            algorithm.Initialize();
            return algorithm.ComputeHash(this.Bytes);
        }
    }
}
