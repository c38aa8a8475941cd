/*
 * Watches a Program and reports a modification in four cases: a function is added or removed, a
 * function reports itself modified, or the tracking function changes. StartWatching subscribes to
 * the program's events and to every existing function. Later additions and removals keep those
 * subscriptions in step, and StopWatching detaches the same set. Every path ends in the inherited
 * DetectModification, with this watchdog as sender.
 */
using System;
using Sensor.Core;

namespace Sensor.Model
{    
    internal class ProgramWatchDog : DomainPropertyWatchDog<Program>
    {        
        /// <summary>
        /// The tracking function subscribed through TrackingHasChanged, kept so its handler can be
        /// detached when tracking moves elsewhere.
        /// </summary>
        private Function tracking;

        public override void StartWatching(Program target)
        {
            // The base call runs first so base.Target is set before any handler is attached to it.
            base.StartWatching(target);
            base.Target.FunctionAdded += FunctionWasAdded;
            base.Target.FunctionRemoved += FunctionWasRemoved;
            base.Target.TrackingChanged += TrackingHasChanged;
            this.tracking = base.Target.TrackingFunction;            
            foreach (var source in base.Target.AllFunctions)
            {
                source.ModificationStateChanged += FunctionWasModified;
            }
        }

        public override void StopWatching()
        {
            base.StopWatching();
            base.Target.FunctionAdded -= FunctionWasAdded;
            base.Target.FunctionRemoved -= FunctionWasRemoved;
            base.Target.TrackingChanged -= TrackingHasChanged;
            this.tracking = null;
            foreach (var source in base.Target.AllFunctions)
            {
                source.ModificationStateChanged -= FunctionWasModified;
            }
        }        

        protected override void VerifyWatchTarget(Program target)
        {
            base.VerifyWatchTarget(target);
            // Since target is statically a Program, this check fails only for null, which then
            // raises ArgumentException.
            if (target is Program) return;
            throw new ArgumentException("Target is not a Program.", "target");
        }

        protected virtual void FunctionWasAdded(object sender, FunctionEventArgs args)
        {
            args.Function.ModificationStateChanged += FunctionWasModified;
            DetectModification(this, EventArgs.Empty);
        }

        protected virtual void FunctionWasRemoved(object sender, FunctionEventArgs args)
        {
            args.Function.ModificationStateChanged -= FunctionWasModified;
            DetectModification(this, EventArgs.Empty);
        }

        protected virtual void FunctionWasModified(object sender, DomainModificationEventArgs args)
        {
            // A function turning unmodified is ignored; only a change to modified is reported.
            if (args.Modified)
            {
                DetectModification(this, System.EventArgs.Empty);
            }
        }

        protected virtual void TrackingHasChanged(object sender, FunctionEventArgs args)
        {
            // Detaches the previous tracking function before attaching the new one, so a function
            // no longer tracked stops raising detection; a null new function just clears the
            // field.
            if (this.tracking != null)
            {
                this.tracking.ModificationStateChanged -= FunctionWasModified;
            }            
            if (args.Function != null)
            {
                args.Function.ModificationStateChanged += FunctionWasModified;                
            }
            this.tracking = args.Function;
            DetectModification(this, EventArgs.Empty);
        }
    }
}
