using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;

using Foundation.IO;
using Foundation.IO.Ports;
using Foundation.Properties;

namespace Foundation.Net
{
   /// <summary>
   /// Communication <see cref="Transport"/> for UDP communications.
   /// </summary>
   public class UdpClientTransport : Transport
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="UdpClientTransport"/> class.
      /// </summary>
      public UdpClientTransport()
         :base(Resources.TransportName, String.Empty)
      {
      }

      /// <summary>
      /// Creates a channel to communicate with the specified device.
      /// The channel must be already open when returned to the caller.
      /// </summary>
      /// <param name="deviceToOpen">The <see cref="Device"/> the channel will communicate to.</param>
      /// <returns>A <see cref="Channel"/> to communicate with the specified device.</returns>
      /// <exception cref="InvalidOperationException">The device is already open.</exception>
      public override Channel CreateChannelTo(Device deviceToOpen)
      {
         // Each call builds and connects a new channel, so opening a device that is already open
         // is refused rather than creating a second socket to it.
         if (deviceToOpen.IsOpen)
            throw new System.InvalidOperationException();

         // The channel is connected, or set up for broadcast, inside its constructor, so it is
         // returned ready to use as the contract requires.
         return new UdpSocketChannel(deviceToOpen);
      }

      /// <summary>
      /// Does nothing; this transport does not enumerate devices.
      /// </summary>
      public override void RefreshDevices()
      {
      }
   }
}
