/*
 * Event data carrying one Program, fixed at construction and read-only; null is accepted and
 * passed through unchanged.
 */
using System;

namespace Sensor.Model
{  
    public class ProgramEventArgs : EventArgs
    {
        private Program program;
        
        public ProgramEventArgs(Program program)
        {
            this.program = program;
        }

        public Program Program
        {
            get 
            {
                return this.program;
            }
        }
    }
}
