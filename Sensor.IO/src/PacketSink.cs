/*
 * Splits an outgoing packet into protocol blocks. BeginPacket allocates the first block and marks
 * it as the start. Write fills blocks; when one is full, it flags that block as followed, seals it
 * and passes it on through BlockCompleted, then continues in a new block. CompletePacket clears
 * the follow flag on the last block and sends it. One packet is open at a time, and all three
 * methods run under SyncRoot.
 */
using System;

using Foundation.IO;

using Sensor.Properties;

using System.Diagnostics;

using Foundation.IO.Protocols;

namespace Sensor.IO 
{
	public class PacketSink
	{
	  #region public members
        #region events and delegates
        public event BlockIOEventHandler BlockCompleted;
        #endregion events and delegates
	  
		#region constructor
	 	public PacketSink() 
		{
			currentBlock = null;
			syncRoot = new object();
		}// PacketSink
		#endregion constructor
	  
		#region properties
        
        public object SyncRoot
        {
            get { return syncRoot; }
        }

		public int Timeout
		{
			get { return this.timeout; }
			set { timeout = value; }
		} // Timeout

		#endregion

		#region public and protected methods

		public PacketDataStream BeginPacket()
		{
			lock (SyncRoot)
			{
				// Only one packet can be open, so a second BeginPacket before CompletePacket
				// throws.
				if (currentBlock != null)
				{
					throw new InvalidOperationException(Resources.ErrorCanNotStartNewPacketWithoutCompletingCurrent);
				}

                currentBlock = allocateBlock();

				markIsStart(currentBlock);
                return new PacketDataStream(this);
			} // lock
		} // BeginPacket

		public void CompletePacket()
		{
			lock ( SyncRoot )
			{
				if (currentBlock == null)
				{
					// Completing with no open packet does nothing, so a repeated completion has no
					// effect.
					return;
				}

				// Clearing BlockFollows on the last block marks the packet's end, so a packet that
				// fits in one block carries the start flag and no follow flag.
				markIsEnd(currentBlock);

				try
				{
                    completeBlock(currentBlock);
				} // try 
                catch (Exception ex)
				{
					PacketTrace.Source.TraceEvent(TraceEventType.Critical, (int)PacketTrace.EventID.CompletePacketFailed, "Could not complete outbound packet. Closing anyway. Error: {0}", ex);
                    throw;
				} // catch abort
				finally
				{
					// The open block is dropped even when sending fails, so a new packet can be
					// begun after the rethrown error.
					currentBlock = null;
				}
			} // lock sync root
		}// CompletePacket
        
        /// <summary>
        /// A count of zero still requires an open packet.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            StreamUtilities.CheckReadWriteArguments(buffer, offset, count);

            int bytesLeft = count;
            int bufferOffset = offset;
            
            lock (SyncRoot)
			{
				if (currentBlock == null)
				{
                    throw new InvalidOperationException(Resources.ErrorCanNotWriteOutsideOfPacket);
				}

				while (bytesLeft > 0)
				{
					// A new block is started only when more bytes remain to be written. A write
					// that fills a block exactly therefore leaves that block open, and
					// CompletePacket ends the packet with it instead of adding an empty block.
					if (currentBlock.Remaining == 0)
					{
						// end last segment, add another to the block
						markWantsSuccessor(currentBlock);

                        CaltatraBlock successor = allocateBlock();

                        completeBlock(currentBlock);
						
                        currentBlock = successor;
                    }// if buffer full

                    // Try to write off as much as possible
                    int copyLength = Math.Min(bytesLeft, (int)currentBlock.Remaining);

                    currentBlock.Write(buffer, bufferOffset, copyLength);

                    // and account for that
                    bufferOffset += copyLength;
                    bytesLeft -= copyLength;
                }// while bytes left
			}// lock (syncRoot)
		}// Write


		#endregion

		#region helper method

		private void completeBlock(CaltatraBlock block)
		{
            // Sealing happens before the event, so handlers receive the finished block; they run
            // under SyncRoot on the writing thread.
            block.Seal();
			fireBlockCompleted(block);
		}

		/// <summary>
		/// The flags are read, changed and written back, which keeps bits already set, such as the
		/// start flag on a first block.
		/// </summary>
		private void markWantsSuccessor([System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out] CaltatraBlock block )
		{
			Protocol.BlockFlags flags = Protocol.GetBlockFlags(block);
			flags |= Protocol.BlockFlags.BlockFollows;
			Protocol.SetBlockFlags(block, flags);
		}

		private void markIsStart([System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out] CaltatraBlock block)
		{
			Protocol.BlockFlags flags = Protocol.GetBlockFlags(block);
			flags |= Protocol.BlockFlags.StartBlock;
			Protocol.SetBlockFlags(block, flags);
		}

		private void markIsEnd([System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out] CaltatraBlock block)
		{
			Protocol.BlockFlags flags = Protocol.GetBlockFlags(block);
			flags &= ~Protocol.BlockFlags.BlockFollows;
			Protocol.SetBlockFlags(block, flags);
        }

	    private CaltatraBlock allocateBlock()
	    {
	        return Protocol.CreateBlock();
        }

        private void fireBlockCompleted(CaltatraBlock block)
        {
            if (BlockCompleted != null)
                BlockCompleted(this, new BlockIOEventArgs(block));
        }
		#endregion
		
		#endregion public members

		#region members
	    private CaltatraBlock currentBlock;
        private object syncRoot;
        private int timeout;
		
		#endregion members
	} // class PacketSink
} // namespace Sensor.IO
