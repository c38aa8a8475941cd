using System;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;
using Foundation.IO;
using Foundation.IO.Ports;
using Properties=Foundation.Properties;

namespace Foundation.IO.Ports
{
   /// <summary>
   /// PortConfiguration encapsulates the <see cref="SerialPort"/> configuration parameters.
   /// <para>
   /// <para><b>Parameter format:</b></para>
   /// <para>&lt;BaudRate&gt;,&lt;DataBits&gt;,&lt;Parity&gt;,&lt;StopBits&gt;,&lt;Handshake&gt;</para>
   /// <para>The following list defines each individual parameter:</para>
   /// <para><b>Baud Rates:</b> 2400,4800,9600,19200,38400,57600,115200,230400,460800,500000,576000,921600,1000000,1152000</para>
   /// <para><b>Data Bits:</b> 5,6,7,8</para>
   /// <para><b>Parity:</b> (N) none, (E) even, (O) odd, (M) mark, (S) space</para>
   /// <para><b>Stop Bits:</b> (0) none, (1) one, (1.5) one point five, (2) two</para>
   /// <para><b>Handshake:</b> (N) none, (R) RTS, (B) RTS and XOn XOff, (X) XOn XOff</para>
   /// <para></para>
   /// <b>Examples:</b>
   /// <para></para>
   /// <code title="SerialPortTransport Example">
   ///   // note: this requires a very fast PC and short cable
   ///   StreamReader sr	= transport.Open("COM1", "500000,8,N,0,N");
   /// </code>
   /// </para>
   /// </summary>
   internal class PortConfiguration
   {
      /// <summary>
      /// The pattern is not anchored, so Match finds the first matching run anywhere in the text
      /// and ignores surrounding characters. "1.5" is listed before "[0-2]" so that the full value
      /// is captured instead of stopping at "1". The baud rate group accepts any digits, so a value
      /// too large for an int makes int.Parse throw an OverflowException.
      /// </summary>
      public static readonly string ParameterPattern = "([0-9]+),([5-8]),([NOEMS]),(1\\.5|[0-2]),([RBXN])";

      private int baudRate;
      private int dataBits;
      private StopBits stopBits;
      private Parity parity;
      private Handshake handshake;

      public PortConfiguration( string parameters )
      {
         if ( parameters == null )
         {
            throw new ArgumentNullException( "parameters" );
         }

         // A null argument is rejected before the regex, because Regex.Match throws on null input
         // and would report a less specific error.
         Regex pattern = new Regex( ParameterPattern );
         Match match = pattern.Match( parameters );
         if ( ! match.Success )
         {
            throw new ArgumentException( Properties.Resources.InvalidConnectionParameters, "parameters" );
         }

         GroupCollection groups = match.Groups;
         // The groups are parsed in pattern order: baud, data bits, parity, stop bits, handshake.
         // For "115200,8,N,1,N" this gives 115200, 8, Parity.None, StopBits.One and
         // Handshake.None.
         baudRate = int.Parse( groups[ 1 ].Value );
         dataBits = int.Parse( groups[ 2 ].Value );
         parity = getParity( groups[ 3 ].Value );
         stopBits = getStopBits( groups[ 4 ].Value );
         handshake = getHandshake( groups[ 5 ].Value );
      }

      /// <summary>
      /// Returns the StopBits structure based on text received.
      /// </summary>
      /// <param name="parameter">0, 1, 1.5 or 2.</param>
      /// <returns>The StopBits structure.</returns>
      private StopBits getStopBits( string parameter )
      {
         // None is the default for text matching no branch, but the pattern only lets "0", "1",
         // "1.5" or "2" reach this method.
         StopBits stopBits	= StopBits.None;
         // Equals compares the exact text, so "1.50" or " 1" would fall through to None. The
         // pattern keeps such text from reaching this method.
         if ( parameter.Equals( "0" ) )
         {
            stopBits	= StopBits.None;
         }
         else if ( parameter.Equals( "1" ) )
         {
            stopBits	= StopBits.One;
         }
         else if ( parameter.Equals( "1.5" ) )
         {
            stopBits	= StopBits.OnePointFive;
         }
         else if ( parameter.Equals( "2" ) )
         {
            stopBits	= StopBits.Two;
         }

         return stopBits;
      }

      /// <summary>
      /// Returns the Parity structure based on text received.
      /// </summary>
      /// <param name="parameter">i.e. N, E, O, M or S.</param>
      /// <returns>The Parity structure.</returns>
      private Parity getParity( string parameter )
      {
         // Matching is case-sensitive. The pattern only admits the upper-case letters N, O, E, M
         // and S, so lower-case input fails in the constructor instead of here.
         Parity parity	= Parity.None;
         if ( parameter.Equals( "N" ) )
         {
            parity	= Parity.None;
         }
         else if ( parameter.Equals( "E" ) )
         {
            parity	= Parity.Even;
         }
         else if ( parameter.Equals( "O" ) )
         {
            parity	= Parity.Odd;
         }
         else if ( parameter.Equals( "M" ) )
         {
            parity	= Parity.Mark;
         }
         else if ( parameter.Equals( "S" ) )
         {
            parity	= Parity.Space;
         }

         return parity;
      }

      /// <summary>
      /// Returns the Handshake structure based on text received.
      /// </summary>
      /// <param name="parameter">N, R, B or X.</param>
      /// <returns>The Handshake structure.</returns>
      private Handshake getHandshake( string parameter )
      {
         // R and B both enable RTS. B adds XOn/XOff software flow control on top of RTS.
         Handshake handshake	= Handshake.None;
         if ( parameter.Equals( "N" ) )
         {
            handshake	= Handshake.None;
         }
         else if ( parameter.Equals( "R" ) )
         {
            handshake	= Handshake.RequestToSend;
         }
         else if ( parameter.Equals( "B" ) )
         {
            handshake	= Handshake.RequestToSendXOnXOff;
         }
         else if ( parameter.Equals( "X" ) )
         {
            handshake	= Handshake.XOnXOff;
         }

         return handshake;
      }

      /// <summary>
      /// Configures a <see cref="SerialPort"/> with this configuration information.
      /// </summary>
      /// <param name="port">The port to configure.</param>
      public void ConfigurePort( SerialPort port )
      {
         if ( port == null )
         {
            throw new ArgumentNullException( "port" );
         }

         // Each setter on SerialPort validates its value. Unsupported combinations throw here or
         // when the port is opened, not when the text is parsed.
         port.BaudRate	= baudRate;
         port.DataBits	= dataBits;
         port.Parity		= parity;
         // SerialPort rejects StopBits.None, so "0" leaves the port's own stop bits setting in place.
         if ( stopBits != StopBits.None )
         {
            port.StopBits	= stopBits;
         }
         port.Handshake	= handshake;
      }
   }
}
