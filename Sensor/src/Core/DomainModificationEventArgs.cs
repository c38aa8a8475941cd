/*
 * Event data for ModificationStateChanged that carries a writable modified flag; the parameterless
 * constructor sets the flag to true.
 */
using System;

namespace Sensor.Core
{
   public class DomainModificationEventArgs : EventArgs
   {
      private Boolean modified;

      public DomainModificationEventArgs()
         : this(true)
      {
      }

      public DomainModificationEventArgs(Boolean modified)
      {
         this.modified = modified;
      }

      public Boolean Modified
      {
         get { return modified; }
         set { modified = value; }
      }
   }
}
