using System;

namespace Sensor.Model
{
	/// <summary>
	/// Holds function reference for when functions are edited (including processing)
	/// </summary>
	public class FunctionEventArgs : EventArgs
	{
		/// <summary>
		/// Set once at construction; handlers cannot replace the function the event refers to.
		/// </summary>
		private Function function;

		/// <summary>
		/// Initializes a new instance of the <see cref="Sensor.FunctionEventArgs"/> class.
		/// </summary>
		/// <param name="function">Function.</param>
		public FunctionEventArgs(Function function)
		{
			this.function = function;
		}

		/// <summary>
		/// Gets the function.
		/// </summary>
		/// <value>The function.</value>
		public Function Function
		{
			get { return function; }
		}
	}
}
