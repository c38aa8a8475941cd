/*
 * Carries a dictionary of integer pairs to handlers of removed types. The constructor and setter
 * keep the given dictionary instance itself, and null is accepted. It does not derive from
 * EventArgs.
 */
using System.Collections.Generic;

namespace Sensor.Model
{
    public class TypesRemovedEventArgs
    { 
        private Dictionary<int, int> typeChanges;

        public Dictionary<int, int> TypeChanges
        {
            get
            {
                return this.typeChanges;
            }
            set
            {
                this.typeChanges = value;
            }
        }

        public TypesRemovedEventArgs(Dictionary<int, int> typeChanges)
        {
            this.typeChanges = typeChanges;
        }       
    }
}
