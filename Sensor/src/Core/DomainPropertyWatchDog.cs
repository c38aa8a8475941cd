/*
 * Watches the Changed events of one initialized domain's properties and raises
 * ModificationDetected when a watched property changes while the domain is not yet marked
 * modified. StartWatching validates the target, then subscribes to each property that will be
 * saved and is relevant. StopWatching runs the same filter again to unsubscribe and clears the
 * target, after which another domain can be watched.
 */
using System;
using System.Collections.Generic;
using Sensor.IO;

namespace Sensor.Core
{
   public class DomainPropertyWatchDog<T> where T : Domain
   {
      T target;

      public event EventHandler ModificationDetected;

      public virtual void StartWatching(T target)
      {
         VerifyWatchTarget(target);
         this.target = target;
         foreach (Property property in WillWatchProperties(target))
         {
            property.Changed += DetectModification;
         }
      }

      public virtual void StopWatching()
      {
         if (this.Target != null)
         {
            // The filter is evaluated again here, so the properties unsubscribed are those that
            // pass WillWatchProperty at stop time.
            foreach (Property property in WillWatchProperties(this.Target))
            {
               property.Changed -= DetectModification;
            }
         }
         this.target = null;
      }

      public T Target
      {
         get { return target; }
      }

      /// <summary>
      /// Checks run in a fixed order: already watching, null, not initialized, then disposed. A
      /// second StartWatching without StopWatching therefore fails before the new target is
      /// examined.
      /// </summary>
      protected virtual void VerifyWatchTarget(T target)
      {
         if (this.Target != null)
         {
            throw new InvalidOperationException("Already watching a domain.");
         }

         if (target == null)
         {
            throw new ArgumentNullException("target");
         }

         if (!target.IsInitialized)
         {
            throw new ArgumentException("Target domain is not initialized.", "target");
         }

         if (target.IsDisposed)
         {
            throw new ArgumentException("Target domain has already been disposed.", "target");
         }
      }

      protected virtual Boolean WillWatchProperty(Property item)
      {
         return (item.WillBeSaved && item.IsRelevant);
      }

      protected virtual ICollection<Property> WillWatchProperties(T domain)
      {
         List<Property> properties = new List<Property>(domain.Properties.Count);

         foreach (Property property in domain.Properties)
         {
            if (this.WillWatchProperty(property))
            {
               properties.Add(property);
            }
         }

         return properties;
      }

      /// <summary>
      /// Suppresses the event once the target reports IsModified. A burst of changes raises
      /// ModificationDetected only until the domain is flagged as modified.
      /// </summary>
      protected virtual void DetectModification(object sender, EventArgs args)
      {
         if (!Target.IsModified)
         {
            OnModificationDetected(EventArgs.Empty);
         }
      }

      protected virtual void OnModificationDetected(EventArgs args)
      {
         if (ModificationDetected != null)
         {
            ModificationDetected(this, args);
         }
      }
   }
}
