/*
 * Watches a SensorGlobal and reports, through the inherited DetectModification, whenever its
 * calibration program reports itself modified. Only the CalibrationProgram present at
 * StartWatching is subscribed. StopWatching detaches from whichever CalibrationProgram is set at
 * that moment, and a null calibration program is not watched.
 */
using System;
using Sensor.Core;

namespace Sensor.Model
{
    internal class SensorWatchDog : DomainPropertyWatchDog<SensorGlobal>
    {
        public override void StartWatching(SensorGlobal target)
        {
            base.StartWatching(target);
            if (base.Target.CalibrationProgram != null)
            {
                base.Target.CalibrationProgram.ModificationStateChanged += CalibrationProgramWasModified;
            }
        }

        public override void StopWatching()
        {
            base.StopWatching();
            if (base.Target.CalibrationProgram != null)
            {
                base.Target.CalibrationProgram.ModificationStateChanged -= CalibrationProgramWasModified;
            }
        }

        protected override void VerifyWatchTarget(SensorGlobal target)
        {
            base.VerifyWatchTarget(target);
            if (target is SensorGlobal) return;
            throw new ArgumentException("Target is not a Sensor.", "target");
        }

        protected virtual void CalibrationProgramWasModified(object sender, DomainModificationEventArgs args)
        {
            // Changes back to unmodified are ignored.
            if (args.Modified)
            {
                DetectModification(this, System.EventArgs.Empty);
            }
        }        
    }
}
