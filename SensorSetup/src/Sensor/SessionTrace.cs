/*
 * Shares one TraceSource, created once at type initialization under the fixed name in Name, for
 * session tracing.
 */
namespace Sensor
{
    internal static class SessionTrace
    {
        public enum SourceEvent
        {
            Unspecified = 0
        }

        public static readonly string Name = "Sensor.Session";
        /// <summary>
        /// Must stay below Name, because static initializers run in textual order and Name would
        /// otherwise still be null here.
        /// </summary>
        private static readonly System.Diagnostics.TraceSource source = new System.Diagnostics.TraceSource(Name);
        public static System.Diagnostics.TraceSource Source => source;
    }
}
