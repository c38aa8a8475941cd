/*
 * Writes CaltatraBlocks to a Channel and reports the outcome through events: BlockTransmitted
 * after a successful write, IOError with the exception otherwise. HandleBlock takes a sender and
 * BlockIOEventArgs, so it can serve as a handler for a block event and forwards each block to
 * TransmitBlock.
 */
using System;

using Foundation;
using Foundation.IO.Protocols;
using Sensor.Properties;
using Foundation.IO.Ports;

namespace Sensor.IO {
    public class BlockTransmitter {
        public BlockTransmitter() {
        }
        
        public event BlockIOEventHandler BlockTransmitted;
  
        public event IOErrorEventHandler IOError;
    
        public Channel Target {
            get {
                return this.target;
            }
            set {
                this.target = value;
            }
        }
        
        public void HandleBlock(Object sender, BlockIOEventArgs args) {
            if (args == null) {
                throw new ArgumentNullException("args");
            }
        
            this.TransmitBlock(args.Block);
        }
        
        protected void TransmitBlock(CaltatraBlock block) {
            // A null block throws here, outside the try, so it reaches the caller instead of
            // IOError.
            if (block == null) {
                throw new ArgumentNullException("block");
            }
            
            // Failures are not rethrown: they reach callers only through IOError and are lost if
            // nobody subscribes, and an exception from a BlockTransmitted handler is reported the
            // same way.
            try {
                block.WriteTo(this.Target);
                if (this.BlockTransmitted != null) {
                    this.BlockTransmitted(this, new BlockIOEventArgs(block));
                }
            }
            catch (Exception e) {
                if (this.IOError != null) {
                    this.IOError(this, new IOErrorEventArgs(e));
                }
            }
        }

        private Channel target;
    }
}
