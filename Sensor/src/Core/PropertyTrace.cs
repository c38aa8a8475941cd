using System.Diagnostics;

namespace Sensor.Core
{
    /// <summary>
    /// A list of identifiers for the log messages emitted by the components in Sensor.Core.Property namespace.
    /// </summary>
    public static class PropertyTrace
    {
        /// <summary>
        /// Identifies individual critical and non-critical situations occurring within Sensor.Core.Property 
        /// namespace.
        /// </summary>
        public enum SourceEvent
        {
            /// <summary>
            /// Unknown.
            /// </summary>
            Unspecified = 0x0,

            /// <summary>
            /// The value was read from the property while the value was invalid.
            /// </summary>
            ReadValueInvalid = 0x1,

            /// <summary>
            /// The value was assigned to the property while the value was invalid.
            /// </summary>
            WriteValueInvalid = 0x2,

            /// <summary>
            /// Add Child Domain.
            /// </summary>
            AddChildDomain = 0x3,

            /// <summary>
            /// Remove Child Domain.
            /// </summary>
            RemoveChildDomain = 0x4,

            /// <summary>
            /// A domain with the specified property map has been created.
            /// </summary>
            CreateChildDomain = 0x5,

            /// <summary>
            /// The root domain has been created.
            /// </summary>
            CreateRootDomain = 0x6,

            /// <summary>
            /// A property with the specified key and name has been declared in a domain.
            /// </summary>
            DeclareProperty = 0x7,

            /// <summary>
            /// A property with the same key or name has been declared at least twice in a single domain.
            /// </summary>
            RedeclareProperty = 0x8,

            /// <summary>
            /// The exception has occurred within a Property Domain.
            /// </summary>
            UnhandledException = 0x9,

            /// <summary>
            /// A domain failed to commit.
            /// </summary>
            CommitFailed = 0xA,

            /// <summary>
            /// A domain failed to update.
            /// </summary>
            UpdateFailed = 0xB,

            /// <summary>
            /// A property with the same name has a key different from the one reported by the device.
            /// </summary>
            PropertyKeyMismatch = 0xC,

            /// <summary>
            /// Value 0xD is not defined; the numeric values are logged as trace event ids, so
            /// existing members must keep their numbers.
            /// </summary>
            UnknownProperty = 0xE,
            UnknownRemoteRequest = 0xF,
            RemoteRequestRoutingError = 0x10,
            RemoteRequestUnknownChild = 0x11,
            HandleRemoteRequest = 0x12,

            /// <summary>
            /// The value of a property could not be serialized because its type was not recognized.
            /// </summary>
            UnknownPropertyValueType = 0x13,

            /// <summary>
            /// A geometry element could not be serialized/deserialized because its type was not recognized.
            /// </summary>
            UnknownGeometryElement = 0x14,

            /// <summary>
            /// The type of value intended to be assigned to a property is not the same as what the property was
            /// declared to accept.
            /// </summary>
            PropertyTypeMismatch = 0x15,

            /// <summary>
            /// A command was executed without a handler.
            /// </summary>
            ExecuteWithoutHandler = 0x16,

            BeginDomainInit = 0x17,
            EndDomainInit = 0x18,
            RemoveNotExistingChild = 0x19,

            DomainCommit = 0x1a,
            DomainUpdate = 0x1b
        }

        /// <summary>
        /// Gets the trace source instance for this component.
        /// </summary>
        public static TraceSource Source
        {
            get { return source; }
        }

        /// <summary>
        /// Gets the name of this component.
        /// </summary>
        public static readonly string Name = "Sensor.Core.Property";

        /// <summary>
        /// Initialized after Name because static fields run in textual order; moving this line
        /// above Name would create the source with a null name.
        /// </summary>
        private static readonly TraceSource source = new TraceSource(Name);
    }
}
