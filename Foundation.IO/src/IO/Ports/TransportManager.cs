using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace Foundation.IO.Ports
{
    /// <summary>
    /// Provides management of transports. Transports can be manually instantiated or
    /// automatically discovered.
    /// </summary>
    public class TransportManager : Component
    {
        private TransportCollection availableTransports;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransportManager"/> class.
        /// </summary>
        public TransportManager()
        {
            initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransportManager"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public TransportManager(IContainer container)
        {
            // Adding to the container first lets the container dispose this component.
            container.Add(this);
            initialize();
        }

        /// <summary>
        /// Does component, state, collection initialization.
        /// </summary>
        void initialize()
        {
            InitializeComponent();
            availableTransports = new TransportCollection();
        }

        #region Properties

        /// <summary>
        /// Gets the directory from which this instance automatically loads available
        /// transports.
        /// </summary>
        /// <value>The plugin directory.</value>
        public string PluginDirectory
        {
            // Reads the configuration afresh on each access; the default value is "Transports".
            get { return InputOutputSettings.GetSection(ConfigurationUserLevel.None).Transports.Directory; }
        }

        /// <summary>
        /// Gets or sets the available transports.
        /// </summary>
        /// <value>The available transports.</value>
        public TransportCollection AvailableTransports
        {
            get { return availableTransports; }
            set { availableTransports = value; }
        }

        #endregion Properties

        /// <summary>
        /// Searches for transports in the configured plugin directory.
        /// </summary>
        public virtual void LoadConfiguredTransports()
        {
            TransportElementCollection transports = InputOutputSettings.GetSection(ConfigurationUserLevel.None).Transports;

            // get the directory for the plugins. Make sure that relative paths are resolved
            // starting form the appbase
            string pluginDir = PluginDirectory;
            // A relative directory is resolved against the application base rather than the
            // current directory. For example, "Transports" ends up under the executable's folder.
            if (!Path.IsPathRooted(pluginDir))
                pluginDir = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, pluginDir);

            foreach (TransportElement transport in transports)
            {
                string filename = string.Empty;
                string typeName = transport.Type;
                
                try
                {
                    // make sure the assemblies are loaded from the plugin directory
                    string assemblyFilename = Path.GetFileName(transport.AssemblyFile);
                    filename = Path.Combine(pluginDir, assemblyFilename);
                    // GetAssemblyName reads the assembly identity from the file; the assembly
                    // itself is then loaded by that name.
                    System.Reflection.AssemblyName name = System.Reflection.AssemblyName.GetAssemblyName(filename);
                    LoadTransport(typeName, name, transport.Name, transport.DefaultConnectionParameters);
                }
                catch (Exception traceEx)
                {
                    // Each failure is traced and skipped, so one bad entry does not stop the
                    // remaining transports from loading.
                    Trace.Source.TraceEvent(TraceEventType.Error,
                        (int)Trace.SourceEvent.TransportLoadFail,
                        "Failed loading transport: {0} from: {1}: Error: {2}", 
                        typeName, 
                        filename,
                        traceEx);
                }
            }
        }

        /// <summary>
        /// Loads the specified transport into the available transport list.
        /// </summary>
        /// <param name="typeName">Name of the transport type.</param>
        /// <param name="assemblyRef">The assembly reference.</param>
        internal virtual void LoadTransport(string typeName, System.Reflection.AssemblyName assemblyRef, string name, string defaultConnectionParameters)
        {
            if (typeName == null) throw new ArgumentNullException("typeName");
            if (assemblyRef == null) throw new ArgumentNullException("assemblyRef");

            Trace.Source.TraceEvent(TraceEventType.Information,
                (int)Trace.SourceEvent.TransportLoad,
                "Attempting to load transport: {0}, {1}", typeName, assemblyRef);

            // get the transport type given by the configuration. throw if the configuration is invalid.
            Type type = System.Reflection.Assembly.Load(assemblyRef).GetType(typeName, true);

            // check that it is visible outside the assembly, then instantiate
            // if it is an assignable type
            if (!(type.IsVisible))
            {
                throw new InvalidOperationException(Properties.Resources.TransportLoadFailedTypeInvisible);
            }
            else if (type.IsSubclassOf(typeof(Transport)))
            {
                // instantiate an instance
                Transport t = (Transport)Activator.CreateInstance(type);
                if (name != null && !name.Equals(string.Empty))
                    t.Name = name;

                if (defaultConnectionParameters != null && !defaultConnectionParameters.Equals(string.Empty))
                    t.DefaultConnectionParameters = defaultConnectionParameters;

                // The transport is added only after its name and parameters are set, so the list
                // never holds a half-configured instance.
                AvailableTransports.Add(t);
                Trace.Source.TraceEvent(TraceEventType.Verbose,
                    (int)Trace.SourceEvent.TransportLoadSuccess,
                    "Successfully loaded transport: {0}, {1}", typeName, assemblyRef);
            }
            else
            {
                throw new ArgumentException(Properties.Resources.TransportLoadFailedTypeIsNoTransport, "typeName");
            }
        }

        /// <summary>
        /// Provides the <see cref="Transport"/> available this manager with the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        public Transport TransportWithType(Type type)
        {
            if (type == null) throw new ArgumentNullException("type");
            foreach (Transport transport in AvailableTransports)
            {
                // Only the exact type matches; subclasses are not returned.
                if (transport.GetType().Equals(type))
                    return transport;
            }
            throw new System.Collections.Generic.KeyNotFoundException(Properties.Resources.NoSuchTransport);
        }

        /// <summary>
        /// Provides the <see cref="Transport"/> available this manager with the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        public Transport TransportWithName(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            foreach (Transport transport in AvailableTransports)
            {
                // This is a case-sensitive comparison. The first match is returned, and a
                // KeyNotFoundException is thrown rather than returning null when nothing matches.
                if (transport.Name.Equals(name))
                    return transport;
            }
            throw new System.Collections.Generic.KeyNotFoundException(Properties.Resources.NoSuchTransport);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of the following method using the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #region Overridden members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Overridden members
    }
}
