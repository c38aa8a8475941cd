using System.ComponentModel;

namespace Sensor.Model
{
    /// <summary>
    /// Holds the program of a change that a handler may cancel.
    /// </summary>
    public class CancelableProgramEventArgs : CancelEventArgs
    {
        private Program program;

        public CancelableProgramEventArgs(Program program)
        {
            this.program = program;
        }

        public Program Program
        {
            get { return this.program; }
        }
    }
}
