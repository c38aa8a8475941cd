using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Foundation.IO;
using Foundation.IO.Protocols;
using Sensor;
using Sensor.Properties;

namespace Sensor.IO
{
	/// <summary>
	/// Reassembles packets from queued blocks: a packet starts at a block flagged StartBlock and
	/// continues while BlockFollows is set.
	/// </summary>
	public class PacketSource
	{
		public PacketSource()
		{
			blockQueue = new Queue<CaltatraBlock>(defaultBlockQueueCapacity);
			currentBlock = null;
			syncRoot = new object();
			queueWriteLock = new object();
			blockAvailableEvent = new ManualResetEvent(false);
			// -1 means WaitOne waits without limit for the next block.
			timeout = -1;
		}

		// Timeout for reading packets (depending on connection speed, generally in milliseconds)
		public int Timeout
		{
			get { return timeout; }
			set { timeout = value; }
		}

		public object SyncRoot
		{
			get { return syncRoot; }
		}

		protected internal object QueueWriteLock
		{
			get { return queueWriteLock; }
		}

		protected internal WaitHandle BlockAvailableWaitHandle
		{
			get { return blockAvailableEvent; }
		}

		// Starts reading current packet from one or more buffers.
		// This method can only be used if there is currently no packet 
		// reading in progress, e.g. if CompletePacket has been called
		// after the last receiving action.
		public PacketDataStream BeginPacket()
		{

			lock (this.SyncRoot) {

				if (currentBlock != null) {
					throw new InvalidOperationException(Resources.ErrorCanNotStartNewPacketWithoutCompletingCurrent);
				}

				// Lookahead to verify a start block is next.
				CaltatraBlock block = PeekAtBlockWithTimeout(this.Timeout);
				// A packet may only begin at a start block; a continuation block left at the front
				// is dropped and reported, one per call.
				if (!isStart(block)) {
					// Discard the out of order block.
					block = FetchBlockWithTimeout(0);

					PacketTrace.Source.TraceEvent(TraceEventType.Critical, (int)PacketTrace.SourceEvent.UnexpectedContinueFragment, "Discarded out of order inner packet block.");

					currentBlock = null;
					throw new IOException(Resources.ErrorUnexpectedInnerPacketBlock);
				}

				// Timeout 0 is enough because the peek just confirmed a block is queued.
				currentBlock = FetchBlockWithTimeout(0);

				return new PacketDataStream(this);
			}
		}

		// Reads block by block and fails only after having read all
		// bytes.
		public int Read([System.Runtime.InteropServices.Out] byte[] buffer, int offset, int count)
		{
			StreamUtilities.CheckReadWriteArguments(buffer, offset, count);

			int bytesLeftToRead = count;
			int currentOffset = offset;

			// This loop sums up multiple blocks if necessary
			// Note: This can be tricky because several thread could
			// be calling Read on the same packet object, so it needs to
			// be called from within a lock area

			lock (this.SyncRoot) {

				// Reading is only valid between BeginPacket and CompletePacket.
				if (currentBlock == null) {
					throw new InvalidOperationException(Resources.ErrorCanNotReadOutsideOfPacket);
				}

				// Copies across block boundaries until count bytes are read; for example 10
				// requested with 4 left in this block and 6 in the next returns 10.
				while (bytesLeftToRead > 0) {
					// Check to see if we need another block
					if (this.remainingReadable(currentBlock) == 0) {
						// Do we want more data?
						if (this.wantsSuccessor(currentBlock)) {
							// Yes, we need more data.

							// Look ahead to see if the next block
							// starts a new packet.
							// It must not happen that the next block is a new
							// packet while the previous packet is declaring that it
							// wants to have more data: This is an definite sign that a client
							// or server stopped sending data anywhere in the
							// middle of sending a packet.
							// Note that the peek operation can block if a timeout
							// is set because we have to wait for new data.
							CaltatraBlock nextBlock = null;
							lock (this.QueueWriteLock) {
								if (this.blockQueue.Count > 0) {
									nextBlock = blockQueue.Peek();
								}
							}
							// Don't block to wait for next block if some data has already been copied...
							if (nextBlock == null) {
								// Once some bytes are copied, returns a partial count rather than
								// waiting on the timeout for more blocks.
								if (currentOffset != offset) {
									break;
								}
								nextBlock = PeekAtBlockWithTimeout(timeout);
							}

							// A new start block while BlockFollows is set means the sender stopped
							// mid-packet; the start block stays queued for the next BeginPacket.
							if (isStart(nextBlock)) {
								if (offset != currentOffset) {
									// Some data was already read, so we can't throw and have to return what we got...
									// The next read will throw an EndOfStreamException...
									break;
								}
								currentBlock = null;
								// The current packet has an premature end.
								throw new EndOfStreamException(Resources.ErrorPrematureEndOfPacket);
							}
							// The start block was just peeked, so timeout 0 cannot wait.
							currentBlock = FetchBlockWithTimeout(0);
						}
						else {
							if (currentOffset != offset) {
								// Some data was already read, so we can't throw and have to return what we got...
								// The next read will throw an EndOfStreamException...
								break;
							}
							// Trying to read past the end of a packet with the non continue flag. Fail.
							throw new EndOfStreamException(Resources.ErrorCanNotReadPastEndOfPacket);
						}
					}

					int maxReadableBlockData = Math.Min(this.remainingReadable(currentBlock), bytesLeftToRead);
					// Copy max bytes from current block.
					try {
						int read = currentBlock.Read(buffer, currentOffset, maxReadableBlockData);

						currentOffset += read;
						bytesLeftToRead -= read;
					}
					catch (IOException exception) {
						throw new IOException(Resources.ErrorIOWhileReadingPacket, exception);
					}

				}
			}
			// Note: May return 0 if the EOF has been reached.
			return count - bytesLeftToRead;
		}

		// Marks the current packet as consumed. This means there might be
		// unconsumed data.
		public void CompletePacket()
		{

			lock (this.SyncRoot) {

				if (currentBlock == null) return;

				// If the packet was not read completely, the pending data is discarded.
				if (wantsSuccessor(currentBlock) || remainingReadable(currentBlock) != 0) {
					byte[] buffer = new byte[defaultDiscardBufferSize];
					int discardedBytes = 0;

					try {
						// Ends only by EndOfStreamException from Read; a TimeoutException or
						// IOException propagates and leaves currentBlock set.
						while (true) {
							// This method is aware of the Continue flag
							discardedBytes += Read(buffer, 0, buffer.Length);
						}
					}
					catch (EndOfStreamException) {
						// OK we reached then end.
						PacketTrace.Source.TraceEvent(TraceEventType.Warning, (int)PacketTrace.SourceEvent.DiscardInputPacketData, "Discarded {0} Byte of packet data.", discardedBytes);
					}
				}

				currentBlock = null;

			}
		}

		// Event handler to receive blocks from the device.
		public void HandleBlock(object sender, BlockIOEventArgs args)
		{
			// Runs on the receiving thread; takes only QueueWriteLock so it is not held up by a
			// reader waiting under SyncRoot.
			if (args == null) {
				throw new ArgumentNullException("args");
			}

			if (args.Block == null) {
				throw new ArgumentException(Resources.ErrorNoBlockToProcessOnReceive, "args");
			}

			// Append block. This may block if the queue gets full,
			// but that should not occur since the queue limit is pretty high...

			lock (this.QueueWriteLock) {

				// Seek to user data start position.
				Protocol.SeekToStartOfUserData(args.Block);
				// Append to queue
				blockQueue.Enqueue(args.Block);
				// Signal that we got another block pending.
				blockAvailableEvent.Set();
			}
		}

		private bool wantsSuccessor(CaltatraBlock block)
		{
			return (Protocol.GetBlockFlags(block) & Protocol.BlockFlags.BlockFollows) != 0;
		}

		private bool isStart(CaltatraBlock block)
		{
			return (Protocol.GetBlockFlags(block) & Protocol.BlockFlags.StartBlock) != 0;
		}

		private int remainingReadable(CaltatraBlock block)
		{
			// Blocks are queued positioned at user data, so this is the unread user payload.
			return (int)(block.Length - block.Position);
		}

		// Blocks for the timeout if no block is available...
		protected CaltatraBlock PeekAtBlockWithTimeout(int timeout)
		{

			CaltatraBlock block = null;

			lock (this.SyncRoot) {
				// A set event means the queue is non-empty because only FetchBlockWithTimeout
				// resets it once the queue drains; a miss throws TimeoutException.
				if (this.blockAvailableEvent.WaitOne(timeout, false)) {
					// Preview block status information.
					lock (this.QueueWriteLock) {
						block = blockQueue.Peek();
					}
				}
				else {
					ThrowTimeout(timeout);
				}
			}
			return block;
		}

		// Blocks for the timeout if no block is available...
		protected CaltatraBlock FetchBlockWithTimeout(int timeout)
		{

			CaltatraBlock block = null;

			lock (this.SyncRoot) {
				if (this.blockAvailableEvent.WaitOne(timeout, false)) {
					// Dequeue block
					lock (this.QueueWriteLock) {
						block = blockQueue.Dequeue();
						// Maybe trigger flag, if no more blocks are available.
						if (blockQueue.Count == 0) {
							this.blockAvailableEvent.Reset();
						}
					}
				}
				else {
					ThrowTimeout(timeout);
				}
			}
			return block;
		}

		protected void ThrowTimeout(int elapsedTimeout)
		{
			// The message names the timeout and the block of the packet read so far (none when
			// waiting for a packet to start).
			throw new TimeoutException(string.Format(Resources.ErrorNoInputBlockWithinTimeout, elapsedTimeout, currentBlock));
		}

		private int timeout;
		private ManualResetEvent blockAvailableEvent;

		private CaltatraBlock currentBlock;
		private Queue<CaltatraBlock> blockQueue;
		private object syncRoot;
		private object queueWriteLock;

		private static readonly int defaultBlockQueueCapacity = 128;
		private static readonly int defaultDiscardBufferSize = 64 * 1024;
	}
}
