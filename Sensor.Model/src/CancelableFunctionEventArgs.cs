using System.ComponentModel;

namespace Sensor.Model
{
	/// <summary>
	/// Holds the function of a change that a handler may cancel.
	/// </summary>
	public class CancelableFunctionEventArgs : CancelEventArgs
	{
		private Function function;

		public CancelableFunctionEventArgs(Function function)
		{
			this.function = function;
		}

		public Function Function
		{
			get { return function; }
		}
	}
}
