using System.Diagnostics;

namespace Foundation
{
    // Provides the trace source used for general library tracing, such as loading transports.
    internal static class Trace
    {
        /// <summary>
        /// The trace source is created from this name, so the application configuration must use
        /// the same name to attach a switch or listeners.
        /// </summary>
        public static readonly string Name = "Foundation.IO";
        private static readonly TraceSource source = new TraceSource(Name);

        // returns the trace source for writing trace information
        public static TraceSource Source
        {
            get { return source; }
        }

        /// <summary>
        /// These values are passed as trace event ids, so renumbering them changes the ids that
        /// appear in existing logs.
        /// </summary>
        public enum SourceEvent
        {
            Unspecified = 0,
            TransportLoad = 1,
            TransportLoadSuccess = 2,
            TransportLoadFail = 3
        }
    }
}
