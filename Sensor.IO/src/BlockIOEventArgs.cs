/*
 * Event data carrying one CaltatraBlock, used both when a block has been received and after a
 * block has been transmitted.
 */
using System;

using Foundation.IO.Protocols;

namespace Sensor.IO {
    public class BlockIOEventArgs : EventArgs {
        public BlockIOEventArgs(CaltatraBlock block) {
            this.block = block;
        }      
    
        public CaltatraBlock Block {
            get {
                return this.block;
            }
        }
        
        private CaltatraBlock block;
    }
}
