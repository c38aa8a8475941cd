/*
 * Holds a program's raw bytes with its name, key, PLC id, version and a digest of the bytes, and
 * moves it to and from XML through XmlSerializer. Neither Read nor Write recomputes the digest. A
 * caller sets Bytes and calls CreateDigest before Write, then checks IsDigestValid after Read to
 * see whether the stored digest still matches the bytes. ComputeDigest is the only place the hash
 * is produced; the constructor, CreateDigest and IsDigestValid all rely on it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;

namespace Sensor.Model
{
    public class ProgramData
    {
        /// <summary>
        /// Passed by name to HashAlgorithm.Create, so any replacement must be a name that method
        /// recognizes.
        /// </summary>
        public static readonly string DefaultDigestAlgorithm = "System.Security.Cryptography.MD5";

        private byte[] bytes;
        private string name;
        /// <summary>
        /// Reached only through SetKey and GetKey. XmlSerializer writes only public read/write
        /// properties and fields, so the key is left out of the XML and is zero after Read.
        /// </summary>
        private short key;
        private int programVersion;
        private string digestAlgorithm;
        private byte[] digest;

        public static ProgramData Read(Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            var serializer = new XmlSerializer(typeof(ProgramData));
            var reader = new StreamReader(source);
            // Documents containing a DTD are rejected, and no external resources are resolved
            // while reading.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var xmlReader = XmlReader.Create(reader, settings))
            {
                // The as cast gives null instead of throwing when the deserialized object is not a
                // ProgramData.
                return serializer.Deserialize(xmlReader) as ProgramData;
            }
        }
        
        public static void Write(ProgramData program, Stream destination)
        {
            if (program == null)
            {
                throw new ArgumentNullException("program");
            }
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            var serializer = new XmlSerializer(typeof(ProgramData));
            var writer = new StreamWriter(destination);
            serializer.Serialize(writer, program);
            // Flushing pushes the buffered XML into destination; the writer is not disposed, so
            // the caller's stream stays open.
            writer.Flush();
        }

        public ProgramData()
        {            
            this.Name = string.Empty;
            this.Bytes = new byte[0];
            this.DigestAlgorithm = ProgramData.DefaultDigestAlgorithm;
            // Runs after Bytes and DigestAlgorithm are set, so a new instance carries the digest
            // of an empty array and IsDigestValid reports true.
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
        
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this.name = value;
            }
        }

        public void SetKey(short key)
        {
            this.key = key;
        }

        public short GetKey()
        {
            return this.key;
        }
        
        public short PlcID { get; set; }

        public int ProgramVersion
        {
            get
            {
                return this.programVersion;
            }
            set
            {
                this.programVersion = value;
            }
        }

        public string DigestAlgorithm
        {
            get
            {
                return this.digestAlgorithm;
            }
            set
            {
                this.digestAlgorithm = value;
            }
        }

        public byte[] Digest
        {
            get
            {
                return this.digest;
            }
            set
            {
                this.digest = value;
            }
        }

        public bool IsDigestValid
        {
            get 
            {
                // A null Digest counts as invalid instead of throwing; it can come from the setter
                // or from a document without one.
                if (this.Digest == null)
                {
                    return false;
                }
                byte[] computedDigest = this.ComputeDigest();
                // The length check runs before the byte loop, so a stored digest of 16 bytes
                // against a computed one of 20 fails here without comparing any bytes.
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
            // The hash always covers the current Bytes only, never the name, key, PLC id or
            // version.
            HashAlgorithm algorithm = HashAlgorithm.Create(this.DigestAlgorithm);
            algorithm.Initialize();
            return algorithm.ComputeHash(this.Bytes);
        }
    }
}
