using System.Configuration;

namespace Foundation.IO.Ports
{
    /// <summary>
    /// Instructions to load a single transport.
    /// </summary>
    internal sealed class TransportElement : ConfigurationElement
    {
        internal const string TypeProperty = "type";
        internal const string NameProperty = "name";
        internal const string AssemblyFileProperty = "assemblyFile";
        internal const string DefaultConnectionParametersProperty = "connectParams";

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [ConfigurationProperty(TypeProperty, IsKey=true, IsRequired = true)]
        public string Type
        {
            // Must name a type that exists in the assembly; it also serves as the collection key.
            get { return (string)this[TypeProperty]; }
            set { this[TypeProperty] = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [ConfigurationProperty(NameProperty, IsKey=true)]
        public string Name
        {
            // A missing or empty name leaves the transport's full type name in place.
            get { return (string)this[NameProperty]; }
            set { this[NameProperty] = value; }
        }


        /// <summary>
        /// Gets or sets the assembly file path.
        /// </summary>
        /// <value>The assembly file path.</value>
        [ConfigurationProperty(AssemblyFileProperty, IsRequired = false)]
        public string AssemblyFile
        {
            // Only the file-name part of this value is used; the manager always looks for it in
            // the plugin directory.
            get { return (string)this[AssemblyFileProperty]; }
            set { this[AssemblyFileProperty] = value; }
        }

        /// <summary>
        /// Gets or sets the default connection parameters used to open this transport.
        /// </summary>
        /// <value>The connection parameters.</value>
        [ConfigurationProperty(DefaultConnectionParametersProperty, IsRequired = false)]
        public string DefaultConnectionParameters
        {
            // A missing or empty value keeps the default set by the transport's constructor.
            get { return (string)this[DefaultConnectionParametersProperty]; }
            set { this[DefaultConnectionParametersProperty] = value; }
        }
    }
}
