using System;
using System.IO.Ports;
using Foundation.IO;
using Foundation.IO.Ports;

namespace Foundation.IO.Ports
{
   /// <summary>
   /// The SerialTransport class represents a <see href="http://en.wikipedia.org/wiki/Serial_port">serial port</see>
   /// transport instance. The class inherits the 
   /// <see cref="Transport"/> class.
   /// </summary>
   /// <example>
   /// <para><b>Default use case:</b> (most common)</para> 
   /// <code title="SerialPortTransport Example">
   ///   // note: Open is a long duration operation
   ///   SerialPortTransport serialTransport	= new SerialPortTransport();
   ///   StreamReader sr	= serialTransport.Open( serialTransport.Devices[ 0 ] );
   ///   string serialRecord = sr.ReadLine();
   ///   Console.WriteLine( serialRecord );
   /// </code>
   /// <para><b>Opening with connection parameters:</b> (least usual, for debugging)</para>
   /// <code title="SerialPortTransport Example">
   ///   // note: this requires a very fast PC and short cable
   ///   StreamReader sr	= serialTransport.Open( "COM1", "500000,8,N,0,N" );
   /// </code>
   /// </example>
   public class SerialPortTransport : Transport
   {
      #region Public Data

      /// <summary>Initial default serial port connection parameters.</summary>
      public static readonly string InitialDefaultConnectionParameters = "115200,8,N,1,N";

      #endregion // Public Data

      #region Construction

      /// <summary>
      /// Creates a new serial port transport instance.
      /// </summary>
      public SerialPortTransport() : base( Properties.Resources.TransportName,
                                                   InitialDefaultConnectionParameters )
      {
      }

      #endregion // Construction

      #region Transport overrides

      /// <summary>
      /// Creates a connection to a known serial port endpoint.
      /// </summary>
      /// <param name="deviceToOpen">Device to open.</param>
      /// <exception cref="InvalidOperationException">The device is already open.</exception>
      public override Channel CreateChannelTo( Device deviceToOpen )
      {
         // A device that is already open is refused, so that two channels never hold the same
         // port.
         if ( deviceToOpen.IsOpen )
         {
            throw new InvalidOperationException();
         }

         // The channel opens the port inside its constructor. Bad parameters or a busy port
         // therefore surface as exceptions from this call.
         return new SerialPortChannel( deviceToOpen );
      }

      /// <summary>
      /// Populates the Devices collection property with found devices.
      /// </summary>
      public override void RefreshDevices()
      {
         // This only adds ports that are not listed yet. Entries already in Devices are not
         // removed here.
         performColdStart();
      }

      /// <summary>
      /// Disposes of unmanaged resources.
      /// </summary>
      public override void Dispose()
      {
         base.Dispose();
      }

      #endregion // Transport overrides

      #region Private Methods

      /// <summary>
      /// Adds a device for each serial port name the host provides.
      /// </summary>
      private void performColdStart()
      {
         try
         {
            // Run through serial port names host provides.
            foreach ( string portName in SerialPort.GetPortNames() )
            {
               if ( DeviceDeviceWithID( portName ) != null )
               {
                  continue;
               }
               // Each device starts with the transport's default parameters, which the constructor
               // sets to "115200,8,N,1,N".
               Device aSerialPort = new Device( this, portName, DefaultConnectionParameters );
               Devices.Add( aSerialPort );
            }
         }
         catch ( Exception e )
         {
            // Enumeration errors are stored in Error instead of being thrown. Devices added before
            // the failure stay in the collection.
            Error = e;
         }
      }

      #endregion // Private Methods
   }
}
