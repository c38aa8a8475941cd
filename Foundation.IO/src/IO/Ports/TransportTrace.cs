using System.Diagnostics;

namespace Foundation.IO.Ports
{
    // Most code that uses tracing provide a way to enable or disable tracing. We will
    // choose the .Net way of Tracing via configuration and this class provides tracing
    // methods.
    internal static class TransportTrace
    {
        /// <summary>
        /// A source configured with this name shows transport traffic; it is separate from the
        /// "Foundation.IO" source.
        /// </summary>
        public static readonly string Name = "Foundation.IO.Transport";
        private static readonly TraceSource source = new TraceSource(Name);

        // returns the trace source for writing trace information
        public static TraceSource Source
        {
            get { return source; }
        }

        public enum SourceEvent
        {
            /// <summary>
            /// Ids start at 1 and count up, and Transport's trace methods log them as event ids, so
            /// reordering these members changes the logged ids.
            /// </summary>
            Write = 1,
            Read,
            Open,
            Close,
            OpenFailed,
            CloseFailed,
            WriteFailed,
            WriteAttempt,
            ReadAttempt,
            ReadFailed
        }

    }
}
