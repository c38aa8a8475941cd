using System.Configuration;

namespace Foundation.IO
{
    /// <summary>
    /// Provides access to the input/output settings.
    /// </summary>
    internal sealed class InputOutputSettings : ConfigurationSection
    {
        /// <summary>
        /// The collection name to the transport load instructions.
        /// </summary>
        internal const string TransportCollectionName = "transports";

        /// <summary>
        /// The section name.
        /// </summary>
        internal const string SectionName = "foundation.io";

        /// <summary>
        /// Gets the transport load instructions.
        /// </summary>
        /// <value>The transport load instructions.</value>
        [ConfigurationProperty(TransportCollectionName, IsDefaultCollection = false)]
        public Ports.TransportElementCollection Transports
        {
            get { return (Ports.TransportElementCollection)this[TransportCollectionName]; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InputOutputSettings"/> class.
        /// </summary>
        private InputOutputSettings()
        {
            // Lets the section be defined in machine or application configuration, but not in
            // per-user configuration files.
            this.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition.MachineToApplication;
        }

        /// <summary>
        /// Gets the <see cref="InputOutputSettings"/> from the configuration file.
        /// </summary>
        /// <param name="configLevel">The level.</param>
        /// <returns>The settings object.</returns>
        public static InputOutputSettings GetSection(ConfigurationUserLevel configLevel)
        {
            // The configuration file is opened again on every call; nothing is cached between
            // calls.
            Configuration config = ConfigurationManager.OpenExeConfiguration(configLevel);

            InputOutputSettings settings = (InputOutputSettings)config.GetSection(SectionName);

            // When the file has no such section, a default section is added in memory. Callers
            // then always get a non-null object with an empty transports collection and the
            // default directory.
            if (settings == null)
            {
                settings = new InputOutputSettings();
                config.Sections.Add(SectionName, settings);
            }

            return settings;
        }
    }
}
