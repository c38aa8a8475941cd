/*
 * A Windows Forms base control that listens to a session controller and a UI controller and passes
 * their events on to protected virtual hooks, which derived controls override. Assigning
 * SessionController detaches the old controller and then attaches the new one. It then replays the
 * current state at once, running either the connect path or the disconnect path. On connect it
 * also subscribes to the connected sensor's program-change and user-level events and removes those
 * subscriptions on disconnect. By default the control's Enabled state follows the connection, and
 * a flag records whether live video is on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sensor.Session;
using Sensor.Model;
using Foundation.Forms;

namespace Sensor.Forms
{
    public class SessionUserControl : UserControl, ISessionController, IUiController
    {
        public SessionUserControl()
        {
            // Enabled starts tied to the connection; a derived constructor can set this to false
            // to manage Enabled itself.
            this.ChangeEnableWithConncetion = true;
        }

        #region SessionController

        public SessionController SessionController
        {
            get { return this.sessionController; }
            set
            {
                // Assigning the same instance again does nothing, which avoids duplicate
                // subscriptions and repeated hook calls.
                if (this.sessionController == value)
                    return;
                if (this.sessionController != null)
                {
                    SessionControllerRemoving();
                    this.sessionController.EnterLiveVideo -= new EventHandler(sessionController_EnterLiveVideo);
                    this.sessionController.LeaveLiveVideo -= new EventHandler(sessionController_LeaveLiveVideo);
                    this.sessionController.ConnectCompletedLockedSensor -= new AsyncCompletedEventHandler(sessionController_SensorConnected);
                    this.sessionController.Disconnecting -= new EventHandler(sessionController_SensorDisconnecting);
                    this.sessionController.DisconnectCompleted -= new AsyncCompletedEventHandler(sessionController_SensorDisconnected);
                    // If the old controller is still online, the sensor handlers attached in
                    // SensorConnectedToDo are detached here and the disconnecting hooks run,
                    // because no Disconnecting event can reach this control once its handlers are
                    // removed above.
                    if (this.sessionController.IsOnline)
                        SensorDisconnectingToDo();
                }
                this.sessionController = value;
                if (this.sessionController != null)
                {
                    SessionControllerAdded();
                    this.sessionController.EnterLiveVideo += new EventHandler(sessionController_EnterLiveVideo);
                    this.sessionController.LeaveLiveVideo += new EventHandler(sessionController_LeaveLiveVideo);
                    this.sessionController.ConnectCompletedLockedSensor += new AsyncCompletedEventHandler(sessionController_SensorConnected);
                    this.sessionController.Disconnecting += new EventHandler(sessionController_SensorDisconnecting);
                    this.sessionController.DisconnectCompleted += new AsyncCompletedEventHandler(sessionController_SensorDisconnected);
                    // Replays the current state: an online controller runs SensorConnected and
                    // ActiveProgramChanged immediately, while an offline or null controller runs
                    // SensorDisconnected and, by default, disables the control.
                    if (this.sessionController.IsOnline)
                        SensorConnectedToDo();
                    else
                        SensorDisconnectedToDo();
                }
                else
                    SensorDisconnectedToDo();
            }
        }

        SessionController sessionController;

        void sessionController_SensorConnected(object sender, AsyncCompletedEventArgs e)
        {
            SensorConnectedToDo();
        }

        void SensorConnectedToDo()
        {
            // Being online does not by itself ensure a ConnectedSensor; with none, no
            // subscriptions are made, no hooks run and Enabled is left unchanged.
            if (this.sessionController.ConnectedSensor == null)
                return;
            // The wrappers are kept in fields so that SensorDisconnectingToDo can detach through
            // the same objects.
            this.activeProgramChangingInvoker = new EventInvoker<ProgramEventHandler>(
                this, new ProgramEventHandler(sessionController_ActiveProgramChanging));
            this.sessionController.ConnectedSensor.ActiveProgramChanging +=
                activeProgramChangingInvoker.ToEventHandler();
            this.activeProgramChangedInvoker = new EventInvoker<ProgramEventHandler>(
                this, new ProgramEventHandler(sessionController_ActiveProgramChanged));
            this.sessionController.ConnectedSensor.ActiveProgramChanged +=
                activeProgramChangedInvoker.ToEventHandler();
            this.sessionController.ConnectedSensor.CurrentUserLevelChanged += new EventHandler(ConnectedSensor_CurrentUserLevelChanged);
            SensorConnected();
            // Called right after connecting so derived controls can load the initial program
            // without waiting for a change event.
            ActiveProgramChanged();
            if (ChangeEnableWithConncetion)
                this.Enabled = true;
        }

        void sessionController_SensorDisconnecting(object sender, EventArgs e)
        {
            SensorDisconnectingToDo();
        }

        void SensorDisconnectingToDo()
        {
            // Mirrors the guard in SensorConnectedToDo, so a sensor that was never subscribed is
            // not unsubscribed.
            if (this.sessionController.ConnectedSensor == null)
                return;
            this.sessionController.ConnectedSensor.ActiveProgramChanging -=
                this.activeProgramChangingInvoker.ToEventHandler();
            this.sessionController.ConnectedSensor.ActiveProgramChanged -=
                activeProgramChangedInvoker.ToEventHandler();
            this.sessionController.ConnectedSensor.CurrentUserLevelChanged -= new EventHandler(ConnectedSensor_CurrentUserLevelChanged);
            // ActiveProgramChanging runs before SensorDisconnecting, so derived controls get the
            // same hook on disconnect as they get before a program switch.
            ActiveProgramChanging();
            SensorDisconnecting();
        }

        void sessionController_SensorDisconnected(object sender, AsyncCompletedEventArgs e)
        {
            SensorDisconnectedToDo();
        }

        void SensorDisconnectedToDo()
        {
            // The hook runs while the control is still enabled; Enabled is cleared afterwards.
            SensorDisconnected();
            if (ChangeEnableWithConncetion)
                this.Enabled = false;
        }

        void sessionController_ActiveProgramChanging(object sender, EventArgs e)
        {
            ActiveProgramChanging();
        }

        void sessionController_ActiveProgramChanged(object sender, EventArgs e)
        {
            ActiveProgramChanged();
        }

        void sessionController_EnterLiveVideo(object sender, EventArgs e)
        {
            // The flag is set before the hook, so LiveVideoStarted overrides already see
            // LiveVideoEnabled as true.
            this.liveVideoEnabled = true;
            LiveVideoStarted();
        }

        void sessionController_LeaveLiveVideo(object sender, EventArgs e)
        {
            this.liveVideoEnabled = false;
            LiveVideoStopped();
        }

        /// <summary>
        /// Runs while the old controller is still assigned and its events are still attached.
        /// </summary>
        protected virtual void SessionControllerRemoving()
        {
        }

        /// <summary>
        /// Runs after the new controller is stored, but before its events are attached and its
        /// state is replayed.
        /// </summary>
        protected virtual void SessionControllerAdded()
        {
        }

        protected virtual void SensorConnected()
        {
        }

        protected virtual void SensorDisconnecting()
        {
        }

        protected virtual void SensorDisconnected()
        {
        }

        /// <summary>
        /// Reached both from the sensor's ActiveProgramChanging event and during disconnect
        /// handling.
        /// </summary>
        protected virtual void ActiveProgramChanging()
        {
        }

        protected virtual void ActiveProgramChanged()
        {
        }

        #endregion

        #region IUiController

        /// <summary>
        /// Only CurrentViewChanged is relayed, and assigning a controller does not replay any hook.
        /// </summary>
        public UiController UiController
        {
            get { return this.uiController; }
            set
            {
                if (this.uiController == value)
                    return;
                if (this.uiController != null)
                    this.uiController.CurrentViewChanged -= new EventHandler(uiController_CurrentViewChanged);
                this.uiController = value;
                if (this.uiController != null)
                    this.uiController.CurrentViewChanged += new EventHandler(uiController_CurrentViewChanged);
            }
        }

        UiController uiController;

        void uiController_CurrentViewChanged(object sender, EventArgs e)
        {
            CurrentViewChanged();
        }

        void ConnectedSensor_CurrentUserLevelChanged(object sender, EventArgs e)
        {
            CurrentUserLevelChanged();
        }

        /// <summary>
        /// Raised only while the sensor's event is attached, which lasts from connect handling
        /// until disconnecting handling.
        /// </summary>
        protected virtual void CurrentUserLevelChanged()
        {
        }

        protected virtual void CurrentViewChanged()
        {
        }

        #endregion

        /// <summary>
        /// When true, Enabled becomes true after a connect that has a sensor, and false after a
        /// disconnect or when the session controller is set to null.
        /// </summary>
        protected bool ChangeEnableWithConncetion
        {
            get;
            set;
        }

        #region LiveVideo

        /// <summary>
        /// Set only by the live-video events; it starts false and is not reset when the session
        /// controller changes.
        /// </summary>
        protected bool LiveVideoEnabled
        {
            get { return this.liveVideoEnabled; }
        }

        bool liveVideoEnabled;

        protected virtual void LiveVideoStarted()
        {
        }

        protected virtual void LiveVideoStopped()
        {
        }

        #endregion

        /// <summary>
        /// Null until the first connect that has a sensor; a later connect replaces both wrappers.
        /// </summary>
        EventInvoker<ProgramEventHandler> activeProgramChangingInvoker;
        EventInvoker<ProgramEventHandler> activeProgramChangedInvoker;
    }
}
