/*
 * Reads length-prefixed CaltatraBlocks from a Channel on the thread that calls Run, until
 * ShouldShutDown is set. Each block starts with a two-byte big-endian length that counts the
 * header itself: Run collects the header, grows the buffer to that length, fills it and raises
 * BlockReceived with the whole buffer. Timeouts, malformed headers and read failures are reported
 * through IOError instead of being thrown. Target must be set before Run and cannot change while
 * running; another thread ends the loop by setting ShouldShutDown, which Run clears again on exit.
 */
using System;
using System.Threading;

using Foundation;
using Foundation.IO.Protocols;
using Foundation.IO.Ports;

using Sensor.Properties;

namespace Sensor.IO {
    internal class BlockReceiver {
        public static readonly int DefaultReadTimeout = 500;
    
        public BlockReceiver() {
            this.syncRoot = new object();
            this.shouldShutDown = false;
            this.isRunning = false;
        }

        public event IOErrorEventHandler IOError;

        public event BlockIOEventHandler BlockReceived;
        
        public object SyncRoot {
            get {
                return this.syncRoot;
            }
        }   
                
        public bool ShouldShutDown {
            get {
                return this.shouldShutDown;
            }
            set {
                this.shouldShutDown = value;
            }
        }   

        public Channel Target {
            get {
                return this.target;
            }
            set {
                if (this.IsRunning) {
                    throw new InvalidOperationException(ResourceUtils.GetString(this, "ErrorCanNotSwitchTargetsWhileRunning"));
                }
            
                this.target = value;
            }
        }

        public bool IsRunning {
            get {
                return this.isRunning;
            }
            set {
                this.isRunning = value;
            }
        }

        public void Run() {
            if (this.target == null) {
                throw new InvalidOperationException(ResourceUtils.GetString(this, "ErrorCanNotRunWithoutTarget"));
            }

            // The check and the set happen together under SyncRoot, so two threads calling Run at
            // once cannot both start the loop.
            lock (this.syncRoot) {
                if (this.IsRunning) {
                    throw new InvalidOperationException(ResourceUtils.GetString(this, "ErrorCanNotStartReceiverMultipleTimes"));
                }
                
                this.isRunning = true;
            }
        
            // The buffer first holds the header and is then resized to the block's full length,
            // keeping the header bytes, so bytesRead keeps counting from 2. Example: header 0x00
            // 0x0A gives length 10, eight more bytes are read, and all ten bytes form the block.
            byte[] bytes = new byte[2];
            int bytesRead = 0;
            int total = 0;
            bool isMeasuringLength = false;
            ByteOrderingBitConverter reader = new ByteOrderingBitConverter(ByteOrder.BigEndian);
            
            // timeOut counts consecutive timeouts while a block is partly read; lookingForHeading
            // marks that bytes are being discarded after a bad header.
            int timeOut = 0;
            bool lookingForHeading = false;
            
            while (!this.ShouldShutDown) {
                // Each pass sets the short read timeout again, restoring it after the 1000 ms
                // timeout used while discarding bytes.
                this.target.ReadTimeout = 100;
                
                try {

                    // reset
                    if (bytes.Length <= bytesRead) {                    
                        // A declared length of 0 or 1 leaves the buffer no larger than the two
                        // bytes already read; incoming bytes are then discarded one at a time, and
                        // only an exception from Read, such as the timeout, leaves the discard
                        // loop.
                        bytes = new byte[2];
                        bytesRead = 0;
                        total = 0;
                        isMeasuringLength = false;
                        
                        this.target.ReadTimeout = 1000;
                        lookingForHeading = true;
                    
                        while (true) {
                            byte[] temp = new byte[1];
                            this.target.Read(temp, 0, 1);
                        }
                    }

                    total = this.target.Read(bytes, bytesRead, bytes.Length - bytesRead);
                    // Any successful read restarts the count of consecutive timeouts.
                    timeOut = 0;

                    // A read of no bytes means that the peer has closed the connection: it is
                    // reported (unless this side is closing) and the loop ends instead of reading
                    // again.
                    if (total == 0) {
                        if (!this.ShouldShutDown && this.IOError != null) {
                            this.IOError(this, new IOErrorEventArgs(new System.IO.EndOfStreamException()));
                        }
                        break;
                    }
                    bytesRead += total;

                    // A header of two zero bytes read in one call is handled like a bad length:
                    // bytes are discarded until a read throws.
                    if ((total == 2) && (bytes[0] == 0) && (bytes[1] == 0)) {
                        bytesRead = 0;
                        total = 0;
                        isMeasuringLength = false;

                        this.target.ReadTimeout = 1000;
                        lookingForHeading = true;
                    
                        while (true) {
                            byte[] temp = new byte[1];
                            this.target.Read(temp, 0, 1);
                        }
                    }                
                
                    if (bytesRead == bytes.Length) {
                        if (!isMeasuringLength) {
                            UInt16 length = reader.ToUInt16(bytes, 0);
                            Array.Resize(ref bytes, length);
                            isMeasuringLength = true;
                        }
                        else {
                            // The whole buffer, header included, becomes the block, and handlers
                            // run on this thread before the next read starts.
                            CaltatraBlock block = new CaltatraBlock(bytes);
                            if (this.BlockReceived != null) {
                                this.BlockReceived(this, new BlockIOEventArgs(block));
                            }
                            block = null;
                            
                            // reset
                            bytesRead = 0;
                            // Shrinking back to two bytes makes the next read collect a new
                            // header.
                            Array.Resize(ref bytes, 2);
                            isMeasuringLength = false;
                        }
                    }
                }
                catch (TimeoutException) {
                
                    // The timeout that ends the discard loop clears the flag and reports IOError
                    // with no exception, after which normal reading resumes.
                    if (lookingForHeading) {
                        lookingForHeading = false;

                        if (this.IOError != null) {
                            this.IOError(this, new IOErrorEventArgs(null));
                        }
                    } else if (timeOut > 10) {
                        // A partial block is dropped once timeOut exceeds ten: eleven timeouts
                        // raise it to 11, and the twelfth discards the bytes and reports IOError
                        // with no exception.
                        bytes = new byte[2];
                        bytesRead = 0;
                        total = 0;
                        isMeasuringLength = false;
                        timeOut = 0;

                        if (this.IOError != null) {
                            this.IOError(this, new IOErrorEventArgs(null));
                        }
                    }
                    else if ((bytesRead != 0) && (bytesRead < bytes.Length)) {
                        // Only timeouts in the middle of a block count; waiting between blocks
                        // with nothing read never does.
                        timeOut++;
                    }
                    
                }
                catch (ThreadAbortException)  {
                    // do nothing.  we are done the thread is shutting down
                }
                catch (Exception e) {
                    // A failing read while this side closes the channel is the normal close, not
                    // an error.
                    if (!this.ShouldShutDown && this.IOError != null) {
                        this.IOError(this, new IOErrorEventArgs(e));
                    }
                }
            }
            
            // Clearing both flags lets the same receiver be run again after a shutdown.
            this.isRunning = false;
            this.ShouldShutDown = false;
        }
        
        private Channel target;
        private object syncRoot;
        private bool shouldShutDown;
        private bool isRunning;
    }
}
