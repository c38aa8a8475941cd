/*
 * Carries the exception behind an I/O failure to IOError handlers, such as those PacketIO attaches
 * to its block receiver and transmitter.
 */
using System;
using Foundation;
using Foundation.IO;

namespace Sensor.IO {

	/// <summary>
	/// The reason is stored as given, and a null reason is not rejected.
	/// </summary>
	public class IOErrorEventArgs : EventArgs {
        #region public members
        private Exception reason;
        #endregion

        #region protected members

        public IOErrorEventArgs( Exception reason )
		{ 
			this.reason = reason;
		}

		#endregion

        #region properties
        public Exception Reason
		{
			get { return reason; }
		}
        #endregion

    }// IOErrorEventArgs
}// IO
