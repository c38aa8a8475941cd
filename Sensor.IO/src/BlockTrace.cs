/*
 * Exposes one shared TraceSource named Sensor.IO.Block for tracing block traffic, with SourceEvent
 * ids separating transmitted, received and invalid blocks.
 */
using System.Diagnostics;

namespace Sensor.IO {
    public static class BlockTrace {
        public static readonly string Name = "Sensor.IO.Block";
    
        public enum SourceEvent {
            Transmit = 1,
            Receive = 2,
            ReceiveInvalid = 3,
            TransmitInvalid = 4,
        }
    
        public static TraceSource Source {
            get {
                return BlockTrace.source;
            }
        }
            
        private static readonly TraceSource source = new TraceSource(Name);
    }
}
