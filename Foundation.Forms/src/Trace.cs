using System.Diagnostics;


namespace Foundation.Forms
{
/// <summary>
/// Standard interface for libraries' tracing
/// </summary>
/// <remarks>
/// To enable any trace output, configure the TraceSource named by "Name"
/// </remarks>
static class Trace
{
    /// <summary>
    /// The name of the trace source
    /// </summary>
    public static readonly string Name = "Foundation.Forms";

    /// <summary>
    /// Produces output only when a source with this Name is configured.
    /// </summary>
    private static readonly TraceSource source = new TraceSource(Name);

    public static TraceSource Source { get { return source; } }

    /// <summary>
    /// Used to indicate the event type for a trace output
    /// </summary>
    public enum SourceEvent
    {
        /// <summary>
        /// Unspecified is 0. The other values follow consecutively.
        /// </summary>
        Unspecified = 0,
        EnterFunction,
        LeaveFunction
    }
}
}
