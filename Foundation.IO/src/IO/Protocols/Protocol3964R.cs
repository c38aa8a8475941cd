/*
 * Sends and receives byte payloads over a Channel using the 3964R handshake with STX, DLE, ETX and
 * NAK. Send opens a link by sending STX until DLE arrives, transmits the data with doubled DLE
 * bytes, then DLE ETX and an XOR check byte, and waits for DLE. Receive waits for STX, answers
 * DLE, reads and checks the frame, and replies DLE on success or NAK on failure. Each step sets
 * the channel timeouts it needs before use: m_ADT for handshake bytes and m_CDT for payload bytes.
 */
using System;

using Foundation.IO.Ports;

namespace Foundation.IO.Protocols
{
	public class Protocol3964R
	{
		private enum ControlCode
		{
			STX = 0x02,
			ETX = 0x03,
			DLE = 0x10,
			NAK = 0x15
		}

		private enum ConnectError
		{
			ConnectOk = 0,
			ConnectTimeout = 1,
			ConnectInvalidSign = 2
		}

		private enum ReadError
		{
			ReadOk = 0,		
			ReadTimeout = 1,
			ReadInvalidSign = 2,
			ReadBCCError = 3,
			ReadDataOverflow = 4
		}

		/// <summary>
		/// Shared by every step; the timeouts set on it are not restored afterwards.
		/// </summary>
		private Channel	m_Channel;

		private int	m_CDT;
		private int	m_ADT;
		private int	m_SAC;
		private int	m_TAC;

		/// <summary>
		/// m_SAC limits STX attempts per connection, and m_TAC limits whole-transfer attempts in
		/// Send and Receive.
		/// </summary>
		public Protocol3964R(Channel channel, int CDT, int ADT, int SAC, int TAC)
		{
			m_Channel = channel;

			m_CDT = CDT;
			m_ADT = ADT;
			m_SAC = SAC;
			m_TAC = TAC;
		}

		public void Send(byte[] data)
		{
			// A failed connection ends the retries at once; only payload or acknowledge failures
			// start another attempt.
			for(int i=0; i < m_TAC; i++)
			{
				if(!EstablishSendConnection())
					break;

				if((SendPayload(data))&&(CheckAcknowledge()))
					return;
			}
            
			// NAK goes out before the exception so the peer drops the transfer.
			SendAbort();
			throw new Exception("could not send data with 3964r");
		}

		private bool EstablishSendConnection()
		{
			bool	sendAgain = true;

			m_Channel.WriteTimeout = m_ADT;
			m_Channel.ReadTimeout = m_ADT;

			// The <= gives m_SAC + 1 tries.
			for(int i=0; i <= m_SAC; i++)
			{
				if(sendAgain)
					m_Channel.WriteByte((byte)ControlCode.STX);

				byte readByte;

				try
				{
					readByte = (byte)m_Channel.ReadByte();
				}
				catch(Exception e)
				{
					if(e is TimeoutException)
					{
						sendAgain = true;
						continue;
					}
					else
						throw;
				}

				if(readByte == (byte)ControlCode.DLE)
					return true;

				// The peer sent STX as well; no new STX is sent, and the next reply is awaited.
				if(readByte == (byte)ControlCode.STX)
				{
					sendAgain = false;
					continue;
				}

				sendAgain = true;
			}

			return false;
		}

		private bool SendPayload(byte[] data)
		{
			byte bcc = 0;

			m_Channel.WriteTimeout = m_CDT;

			try
			{
				for(int i=0; i < data.Length; i++)
				{
					// A DLE in the data is sent twice, and both copies go into the check byte.
					if(data[i] == (byte)ControlCode.DLE)
					{
						bcc ^= (byte)ControlCode.DLE;
						m_Channel.WriteByte((byte)ControlCode.DLE);
					}
					bcc ^= data[i];
					m_Channel.WriteByte(data[i]);
				}

				// For data 0x41 0x10 the bytes sent are 41 10 10 10 03, and the check byte is
				// 41^10^10^10^03 = 0x52.
				bcc ^= (byte)ControlCode.DLE;
				m_Channel.WriteByte((byte)ControlCode.DLE);
				bcc ^= (byte)ControlCode.ETX;
				m_Channel.WriteByte((byte)ControlCode.ETX);

				m_Channel.WriteByte(bcc);
			}
			catch(Exception e)
			{
				if(e is TimeoutException)
				{
					return false;
				}
				else
					throw;
			}

			return true;
		}

		private bool CheckAcknowledge()
		{
			m_Channel.ReadTimeout = m_ADT;

			byte readByte = 0;

			try
			{
				readByte = (byte)m_Channel.ReadByte();
			}
			catch(Exception e)
			{
				if(e is TimeoutException)
				{
					return false;
				}
				else
					throw;
			}

			if(readByte == (byte)ControlCode.DLE)
				return true;

			return false;
		}

		public byte[] Receive()
		{
			for(int i=0; i < m_TAC; i++)
			{
				ConnectError connectError = EstablishReceiveConnection();

				if(connectError == ConnectError.ConnectTimeout)
					return null;

				if(connectError == ConnectError.ConnectOk)
					SendAcknowledge();

				// After an invalid start byte the payload is still read, and only then rejected,
				// so the line is drained before NAK.
				byte[] payload = ReadPayload();

				if((connectError != ConnectError.ConnectOk)||(payload == null))
					SendAbort();
				else
				{
					SendAcknowledge();
					return payload;
				}
			}
			
			return null;
		}

		private ConnectError EstablishReceiveConnection()
		{
			int readByte = 0;

			m_Channel.ReadTimeout = m_ADT;

			try
			{
				readByte = m_Channel.ReadByte();
			}
			catch(Exception e)
			{
				if(e is TimeoutException)
				{
					return ConnectError.ConnectTimeout;
				}
				else
					throw;
			}

			switch(readByte)
			{
				case (int)ControlCode.STX:
					return ConnectError.ConnectOk;

				case (int)ControlCode.NAK:
					return ConnectError.ConnectTimeout;

				default:
					return ConnectError.ConnectInvalidSign;
			}
		}
		
		private void SendAcknowledge()
		{
			m_Channel.WriteTimeout = m_ADT;
			m_Channel.WriteByte((byte)ControlCode.DLE);
		}

		private void SendAbort()
		{
			m_Channel.WriteTimeout = m_ADT;

			try
			{
				m_Channel.WriteByte((byte)ControlCode.NAK);
			}
			catch(Exception e)
			{
				if(e is TimeoutException)
				{
					return;
				}
				else
					throw;
			}
		}

		private byte[] ReadPayload()
		{
			byte bcc = 0;
			ReadError readError = ReadError.ReadOk;
			
			m_Channel.ReadTimeout = m_CDT;

			System.Collections.Generic.List<byte> readBuffer = new System.Collections.Generic.List<byte>();
			try
			{
			    // More than 65535 bytes without DLE ETX ends the read with null.
			    while (readBuffer.Count < UInt16.MaxValue)
			    {

			        byte readByte = (byte) m_Channel.ReadByte();
			        bcc ^= readByte;

			        if (readByte == (byte) ControlCode.DLE)
			        {
			            readByte = (byte) m_Channel.ReadByte();
			            bcc ^= readByte;

			            if (readByte == (byte) ControlCode.ETX)
			            {
			                // The received check byte is not XORed in; it is compared with the XOR
			                // of all bytes before it, DLE ETX included.
			                readByte = (byte) m_Channel.ReadByte();

			                if (readError != ReadError.ReadOk)
			                {
			                    return null;
			                }
			                else
			                {
			                    if (readByte != bcc)
			                        return null;

			                    return readBuffer.ToArray();
			                }
			            }
			            else
			            {
			                // DLE DLE stands for one data DLE.
			                if (readByte == (byte) ControlCode.DLE)
			                {
			                    readBuffer.Add(readByte);
			                }
			                else
			                {
			                    // Reading goes on until DLE ETX, and then the frame is rejected.
			                    readError = ReadError.ReadInvalidSign;
			                }
			            }
			        }
			        else
			        {
			            readBuffer.Add(readByte);
			        }
			    }
			}
			catch(Exception e)
			{
				if(e is TimeoutException)
				{
					return null;
				}
				else
					throw;
			}
			return null;
		}
	}
}
