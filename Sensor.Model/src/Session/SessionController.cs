using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Foundation.IO.Ports;
using Foundation.Threading;
using Sensor.Core;
using Sensor.IO;
using Sensor.Model;
using Sensor.Model.Functions;
using Sensor.Properties;

namespace Sensor.Session
{
    /// <summary>
    ///  Controls the session between the content manager and the sensor.
    ///  Manages the lifetime of the SensorGlobal instance.
    /// </summary>
    /// 
    /// <remarks>
    ///  Connecting to a sensor is drawn out into three phases:
    ///   1a. Obtain exclusive access to the sensor
    ///   1b. Open communications (message exchange) with the sensor;
    ///       and perform any operations that require the sensor to
    ///       be locked from action by another user.
    ///   2.  Perform initialization and authentication operations that
    ///       do not require the ability to lock from another user.
    ///   3.  Finish initialization on the main thread.
    /// 
    ///  The reason for all this is to ensure that a sensor will not
    ///  be able to login after being unexpectedly unplugged.
    /// </remarks>
    public class SessionController : Component
    {
        /// <summary>
        ///  Object used for locking code on the sensor.
        /// </summary>
        private readonly object syncRoot;

        /// <summary>
        ///  Mutex used to ensure that only one process gets control of
        ///  the sensor at a time.
        /// </summary>
        private readonly Mutex sensorLock;

        /// <summary>
        ///  How often the thread that holds sensorLock has taken it; MasterLock is cleared only
        ///  when the outermost lock is released.
        /// </summary>
        private int lockCount;

        /// <summary>
        ///  Information block about the sensor currently connected to.
        /// </summary>
        private SensorGlobal connectedSensor;

        /// <summary>
        ///  Synchronization context for posting events.
        /// </summary>
        private SynchronizationContext context;

        /// <summary>
        ///  Flag to indicate whether a live video session is currently active.
        /// </summary>
        private bool isLiveVideo;

        /// <summary>
        ///  The currently selected function or tracking,
        ///  or null if nothing is selected.
        /// </summary>
        /// 
        /// <remarks>
        ///  SelectedFunction is null if nothing is selected,
        ///  if the function is being removed, or if SelectedFunction is a Zero Tracking.
        /// </remarks>
        private Function selectedFunction;

        /// <summary>
        ///  ManualResetEvent used to stop the live video thread.
        /// </summary>
        private readonly ManualResetEvent liveVideoExitEvent;

        /// <summary>
        ///  Version of the GUI
        /// </summary>
        private string guiVersion;

        /// <summary>
        ///  Is a batch test running...
        ///  ( used to stop background tasks )
        /// </summary>
        private bool batchTestRunning;


        /// <summary>
        ///  Gets or sets the version of the Gui
        /// </summary>
        public string GuiVersion
        {
            get { return guiVersion; }
            set { guiVersion = value; }
        }

        /// <summary>
        ///  Is a batch test running
        /// </summary>
        public bool BatchTestRunning
        {
            get { return batchTestRunning; }
            set
            {
                // Starting is raised before the flag is set, and Stopped after it is cleared.
                // Handlers of either event therefore read BatchTestRunning as false. Assigning the
                // current value raises nothing.
                if (batchTestRunning != value)
                {
                    if (value)
                    {
                        OnBatchTestStarting(EventArgs.Empty);
                    }
                    batchTestRunning = value;
                    if (!batchTestRunning)
                    {
                        OnBatchTestStopped(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        ///  Indicates that a sensor connection is about to open.
        /// </summary>
        public event EventHandler Connecting;

        /// <summary>
        ///  Indicates that a sensor connection requested authentication.
        /// </summary>
        public event EventHandler Authenticate;

        /// <summary>
        ///  Indicates that the sensor connection is open.
        ///  The device is exclusively locked to this session.
        /// </summary>
        public event AsyncCompletedEventHandler ConnectCompletedLockedSensor;

        /// <summary>
        ///  Indicates that the sensor connection is open.
        ///  There is no lock on the device.
        /// </summary>
        public event AsyncCompletedEventHandler ConnectCompletedUnlockedSensor;

        /// <summary>
        ///  Indicates that a sensor connection is about to close.
        /// </summary>
        public event EventHandler Disconnecting;

        /// <summary>
        ///  Indicates that the sensor connection is closed.
        /// </summary>
        public event AsyncCompletedEventHandler DisconnectCompleted;

        /// <summary>
        ///  Indicates that the MM will temporarily stop culling messages from the sensor
        ///  in order to conduct a lengthy live-video session.
        /// </summary>
        public event EventHandler EnterLiveVideo;

        /// <summary>
        ///  Indicates that the MM will resume culling messages.
        /// </summary>
        public event EventHandler LeaveLiveVideo;

        /// <summary>
        ///  Indicates a new live video frame is available.
        /// </summary>
        public event EventHandler LiveVideoFrame;

        /// <summary>
        ///  Indicates that the selected function is about to change.
        /// </summary>
        public event FunctionEventHandler SelectedFunctionChanging;
        
        /// <summary>
        ///  Indicates that the selected function has been changed.
        /// </summary>
        public event FunctionEventHandler SelectedFunctionChanged;

        /// <summary>
        ///  Indicates that an IO error occurred.
        /// </summary>
        public event IOErrorEventHandler IOError;

        /// <summary>
        ///  Indicates that batch test started.
        /// </summary>
        public event EventHandler BatchTestStarting;

        /// <summary>
        ///  Indicates that batch test stopped.
        /// </summary>
        public event EventHandler BatchTestStopped;

        /// <summary>
        ///  Called to raise the BatchTestStarting event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnBatchTestStarting(EventArgs args)
        {
            if (BatchTestStarting != null)
            {
                context.Send(delegate(object state)
                                 {
                                     BatchTestStarting(this, (EventArgs)state);
                                 }, args);
            }
        }

        /// <summary>
        ///  Called to raise the BatchTestStopped event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnBatchTestStopped(EventArgs args)
        {
            if (BatchTestStopped != null)
            {
                context.Send(delegate(object state)
                                 {
                                     BatchTestStopped(this, (EventArgs)state);
                                 }, args);
            }
        }

        /// <summary>
        ///  Called to raise the SelectedFunctionChanging event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnSelectedFunctionChanging(FunctionEventArgs args)
        {
            if (SelectedFunctionChanging != null)
            {
                context.Send(delegate(object state)
                                 {
                                     SelectedFunctionChanging(this, (FunctionEventArgs)state);
                                 }, args);
            }
        }

        /// <summary>
        ///  Called to raise the SelectedFunctionChanged event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnSelectedFunctionChanged(FunctionEventArgs args)
        {
            if (SelectedFunctionChanged != null)
            {
                context.Send(delegate(object state)
                                 {
                                     SelectedFunctionChanged(this, (FunctionEventArgs)state);
                                 }, args);
            }
        }


        /// <summary>
        ///  SessionController constructor.
        /// </summary>
        public SessionController() : this(null)
        {
        }

        /// <summary>
        ///  SessionController constructor.
        /// </summary>
        /// <param name="container">The IContainer to which this object should be added.</param>
        public SessionController(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }

            syncRoot = new object();
            sensorLock = new Mutex();
            isLiveVideo = false;
            liveVideoExitEvent = new ManualResetEvent(false);
            InitializeComponent();

            // The subscription has to follow InitializeComponent, which creates ioController.
            ioController.IOError += ioController_IOError;

            // get the SynchronizationContext we can use later
            context = CustomizedThread.SynchronizationContext;
        }

        /// <summary>
        ///  Relays an IOError event.
        /// </summary>
        private void ioController_IOError(object sender, IOErrorEventArgs args)
        {
            if (IOError != null)
            {
                context.Send(delegate(object state)
                                 {
                                     IOError(sender, (IOErrorEventArgs)state);
                                 }, args);
            }
        }

        /// <summary>
        ///  Object used for locking code on the sensor.
        ///  Not locked by the SessionController, available for others to lock.
        /// </summary>
        public object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        ///  SensorGlobal instance for the connected sensor.
        /// </summary>
        public SensorGlobal ConnectedSensor
        {
            get { return connectedSensor; }
        }

        /// <summary>
        ///  Whether we are currently online with a sensor.
        /// </summary>
        public bool IsOnline
        {
            // connectedSensor is set only after Open succeeds. It is cleared again on a failed
            // initialization or on disconnect.
            get { return ConnectedSensor != null; }
        }


        /// <summary>
        ///  The currently selected function or tracking on the sensor,
        ///  or null if there's nothing currently selected.
        /// </summary>
        /// 
        /// <remarks>
        ///  SelectedFunction is null if nothing is selected,
        ///  if the function is being removed, or if SelectedFunction is a Zero Tracking.
        /// </remarks>
        public Function SelectedFunction
        {
            get { return selectedFunction; }
            set
            {
                Function newSelectedFunction = value;

                // Selecting a Zero Tracking is treated as selecting nothing. If something was
                // selected, the selection is cleared and both events are raised.
                if (newSelectedFunction != null &&
                    newSelectedFunction.TypeCode == ZeroTracking.ZeroTrackingTypeCode)
                {
                    // want can't select Zero tracking
                    newSelectedFunction = null;
                }

                if (selectedFunction != newSelectedFunction)
                {
                    // Changing carries the old selection and Changed carries the new one, which
                    // may be null. Both are raised only when the value actually differs.
                    OnSelectedFunctionChanging(new FunctionEventArgs(selectedFunction));
                    selectedFunction = newSelectedFunction;
                    OnSelectedFunctionChanged(new FunctionEventArgs(selectedFunction));
                }
            }
        }

        /// <summary>
        ///  Indicates whether a function on the sensor is currently selected.
        /// </summary>
        /// 
        /// <remarks>
        ///  SelectedFunction is null if nothing is selected,
        ///  if the function is being removed, or if SelectedFunction is a Zero Tracking.
        /// </remarks>
        public bool HasSelection
        {
            get { return SelectedFunction != null; }
        }

        /// <summary>
        ///  Indicates whether a tracking function on the sensor is currently selected.
        ///  This property is false when HasSelection is false.
        /// </summary>
        /// 
        /// <remarks>
        ///  SelectedFunction is null if nothing is selected,
        ///  if the function is being removed, or if SelectedFunction is a Zero Tracking.
        /// </remarks>
        public bool IsTrackingFunctionSelected
        {
            // The && keeps IsTracking from being read when nothing is selected.
            get { return HasSelection && SelectedFunction.IsTracking; }
        }


        /// <summary>
        ///  Initiates a connection using the specified port.
        /// </summary>
        /// <param name="targetDevice">The port to connect.</param>
        /// 
        /// <remarks>
        ///  See the remarks for SessionController for details about
        ///  what happens when connecting to a sensor.
        /// </remarks>
        public void ConnectAsync(Device targetDevice)
        {
            // Connect runs on a pool thread that first takes the shared synchronization context
            // and preferred cultures. This lets its events reach the context's thread and its
            // messages use the preferred culture.
            ThreadPool.QueueUserWorkItem(delegate(object state)
                                             {
                                                 CustomizedThread.ApplySynchronizationContext();
                                                 CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);
                                                 Connect((Device)state);
                                             }, targetDevice);
        }

        /// <summary>
        ///  Lock the sensor resource from other processes.
        ///  This method is normally used to manually lock the sensor, because
        ///  for normal sensor content management, you'll use Connect/Disconnect.
        /// </summary>
        private void LockSensor(object sender, EventArgs args)
        {
            LockSensor();
        }

        public void LockSensor()
        {
            // A Mutex is owned by the thread that acquires it. WaitOne blocks with no timeout
            // until no other thread holds it. The owning thread may call it again, and every call
            // must be matched by UnlockSensor on that same thread, or ReleaseMutex throws.
            sensorLock.WaitOne();
            lockCount++;
            ioController.MasterLock = true;
        }

        /// <summary>
        ///  Unlock the sensor resource to other processes.
        ///  This method is normally used to manually lock the sensor, because
        ///  for normal sensor content management, you'll use Connect/Disconnect.
        /// </summary>
        private void UnlockSensor(object sender, EventArgs args)
        {
            UnlockSensor();
        }

        public void UnlockSensor()
        {
            // MasterLock is cleared before the mutex is released, the reverse of LockSensor.
            if (--lockCount == 0)
                ioController.MasterLock = false;
            sensorLock.ReleaseMutex();
        }

        /// <summary>
        ///  Initiates a connection to the sensor.
        /// </summary>
        /// <param name="targetDevice">device connect to</param>
        /// 
        /// <remarks>
        ///  See the remarks for SessionController for details about
        ///  what happens when connecting to a sensor.
        /// </remarks>
        public void Connect(Device targetDevice)
        {
            lock (SyncRoot)
            {
                bool success;

                // The sensor stays locked from here until the UnlockSensor call after
                // ConnectCompletedLockedSensor. Opening, version check, authentication and both
                // initialization phases all run under the lock.
                LockSensor();


                OnConnecting(EventArgs.Empty);

                Exception error = null;

                // open ioController, that should create a SensorGlobal
                //  every time a message is received from the sensor
                try
                {
                    ioController.Target = targetDevice;
                    ioController.Open();
                    success = true;
                }
                catch (Exception e)
                {
                    Trace.TraceError(e.ToString());
                    // A failed Open leaves the controller closed with no target. connectedSensor
                    // stays null, so IsOnline remains false.
                    ioController.Close();
                    ioController.Target = null;
                    error = e;
                    success = false;
                }

                // create global
                if (success)
                {
                    // These handlers are wired before Initialize so that anything Initialize
                    // raises through Execute, Lock or Unlock is already handled.
                    connectedSensor = new SensorGlobal();
                    connectedSensor.Execute += ExecuteRequest;
                    ioController.RemoteRequest += ExecuteRemoteRequest;
                    connectedSensor.Lock += LockSensor;
                    connectedSensor.Unlock += UnlockSensor;
                    try
                    {
                        connectedSensor.Initialize();

                        GUIVersionTest();

                        // authenticate the user
                        if (connectedSensor.CurrentUserLevel < (int)UserEntry.UserLevelType.ReadOnly)
                        {
                            OnAuthenticate(EventArgs.Empty);
                            if (connectedSensor.CurrentUserLevel < (int)UserEntry.UserLevelType.ReadOnly)
                            {
                                throw new Exception(Resources.NotAuthenticatedError);
                            }
                        }

                        connectedSensor.Initialize2();
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError(e.ToString());
                        ioController.Close();
                        ioController.Target = null;
                        // Every handler attached above is detached again. ioController is reused
                        // across connections, so a handler left on RemoteRequest would call
                        // ExecuteRemoteRequest with ConnectedSensor null on the next message.
                        connectedSensor.Execute -= ExecuteRequest;
                        ioController.RemoteRequest -= ExecuteRemoteRequest;
                        connectedSensor.Lock -= LockSensor;
                        connectedSensor.Unlock -= UnlockSensor;
                        connectedSensor = null;
                        // A NullReferenceException from this block is reported as a failure to
                        // open communications instead of being passed on as is.
                        if (e is NullReferenceException)
                        {
                            error = new Exception(Resources.CommunicationsOpenFailed);
                        }
                        else
                        {
                            error = e;
                        }
                    }
                }

                // This is raised on success and on failure, with error set or null, and always
                // while the sensor is still locked. ConnectCompletedUnlockedSensor follows only
                // after the lock is released.
                OnConnectCompletedLockedSensor(new AsyncCompletedEventArgs(error, false, null));

                UnlockSensor();

                OnConnectCompletedUnlockedSensor(new AsyncCompletedEventArgs(error, false, null));
            }
        }

        protected void GUIVersionTest()
        {

            if (ConnectedSensor == null)
            {
                return;
            }
            if (guiVersion == null)
            {
                return;
            }

            string[] versionNumbers = guiVersion.Split('.');

            int versionNum = int.Parse(versionNumbers[0]) * 16777216 + int.Parse(versionNumbers[1]) * 65536 + int.Parse(versionNumbers[2]) * 256 + int.Parse(versionNumbers[3]);
            if (ConnectedSensor.RequiredGuiVersion > versionNum)
                throw new Exception(System.String.Format(Resources.GUIVersionError,((ConnectedSensor.RequiredGuiVersion & 0xff000000) / 16777216) + "." + ((ConnectedSensor.RequiredGuiVersion & 0xff0000) / 65536) +
                    "." + ((ConnectedSensor.RequiredGuiVersion&0xff00)/256) + "." + (ConnectedSensor.RequiredGuiVersion & 0xff)));

        }


        /// <summary>
        ///  Disconnects from the sensor if currently online.
        /// </summary>
        public void DisconnectAsync()
        {
            // Live video is stopped on the calling thread before the disconnect is queued.
            // Disconnect also checks this state itself.
            if (IsLiveVideo)
            {
                SetLiveVideo(false);
            }

            // Disconnect runs on a pool thread set up the same way as in ConnectAsync.
            ThreadPool.QueueUserWorkItem(delegate
                                             {
                                                 CustomizedThread.ApplySynchronizationContext();
                                                 CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);
                                                 Disconnect();
                                             }, null);
        }

        /// <summary>
        ///  Disconnects from the sensor if currently online.
        /// </summary>
        public void Disconnect()
        {
            lock (SyncRoot)
            {
                bool sensorWasOnline = false;

                // disconnect from sensor
                if (ConnectedSensor != null)
                {
                    // Live video is stopped first so the worker no longer touches ConnectedSensor,
                    // which is set to null further down.
                    if (IsLiveVideo)
                    {
                        SetLiveVideo(false);
                    }

                    // reset selected function
                    SelectedFunction = null;

                    // OnDisconnecting dereferences ConnectedSensor to detach the program handlers,
                    // so it must run while the sensor is still set.
                    OnDisconnecting(EventArgs.Empty);

                    sensorWasOnline = true;
                }
                // The controller is closed and its target cleared even when no sensor was online.
                ioController.Close();
                ioController.Target = null;

                // Handlers are detached and DisconnectCompleted is raised only when a sensor was
                // online. A Disconnect while offline raises no events.
                if (sensorWasOnline)
                {
                    connectedSensor.Execute -= ExecuteRequest;
                    ioController.RemoteRequest -= ExecuteRemoteRequest;
                    connectedSensor.Lock -= LockSensor;
                    connectedSensor.Unlock -= UnlockSensor;
                    connectedSensor = null;
                    OnDisconnectCompleted(new AsyncCompletedEventArgs(null, false, null));
                }
            }
        }

        /// <summary>
        ///  The current value of the Live Video state:
        ///  true if active, false if not.
        /// </summary>
        public bool IsLiveVideo
        {
            get { return isLiveVideo; }
        }


        /// <summary>
        ///  Starts or stops a live video session.
        /// </summary>
        /// <param name="enable">
        ///  true to start, false to stop.
        /// </param>
        /// <exception cref="InvalidOperationException">
        ///  If the sensor is not online.
        /// </exception>
        public virtual void SetLiveVideo(bool enable)
        {
            if (!IsOnline)
            {
                throw new InvalidOperationException(Resources.OfflineLiveVideoChangeInvalid);
            }


            // Setting the current state again is a no-op and raises no events.
            if (isLiveVideo == enable)
            {
                return;
            }

            if (enable)
            {
                // Enabling while the previous worker has not yet completed throws instead of
                // starting a second loop.
                if (liveVideoWorker.IsBusy)
                {
                    throw new Exception(Resources.OfflineLiveVideoChangeInvalid);
                }

                // The sensor stays locked for the whole live video session and is released in the
                // disable branch.
                LockSensor();
                isLiveVideo = true;
                OnEnterLiveVideo(EventArgs.Empty);

                liveVideoWorker.RunWorkerAsync();
            }
            else
            {
                liveVideoWorker.CancelAsync();
                // This blocks until RunLiveVideo has left its loop. The event is reset afterwards
                // so the next session waits again. The sensor is unlocked only after the worker no
                // longer uses it.
                liveVideoExitEvent.WaitOne();
                liveVideoExitEvent.Reset();

                UnlockSensor();
                isLiveVideo = false;
                OnLeaveLiveVideo(EventArgs.Empty);
            }
        }


        /// <summary>
        ///  Called to raise the Connecting event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnConnecting(EventArgs args)
        {
            if (Connecting != null)
            {
                context.Send(delegate(object state)
                                 {
                                     Connecting(this, (EventArgs)state);
                                 }, args);
            }
        }


        /// <summary>
        ///  Called to raise the Authenticate event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnAuthenticate(EventArgs args)
        {
            if (Authenticate != null)
            {
                context.Send(delegate(object state)
                                 {
                                     Authenticate(this, (EventArgs)state);
                                 }, args);
            }
        }

        /// <summary>
        ///  Called to raise the ConnectCompleted event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnConnectCompletedLockedSensor(AsyncCompletedEventArgs args)
        {
            /*
             * Do this even if args.Cancelled or args.Error is set.
             * In this situation, there may be observers that have attached
             * to the ConnectCompleted event (e.g., to indicate that the
             * connection has failed) and the observers will need
             * to remove their events. So we always have SessionController
             * wire up our events before we raise the ConnectCompleted.
             * Removing is always safe because the value for ConnectedSensor
             * doesn't change until the observer removes its events.
             */
            if (ConnectedSensor != null)
            {
                // Program handlers are attached before the completion event is raised. On a failed
                // connect ConnectedSensor is null and nothing is attached.
                ConnectedSensor.ActiveProgram.FunctionRemoving += functionOrTrackingWillBeRemoved;
                ConnectedSensor.ActiveProgram.TrackingChanging += functionOrTrackingWillBeRemoved;
                ConnectedSensor.ActiveProgramChanging += activeProgramChanging;
                ConnectedSensor.ActiveProgramChanged += activeProgramChanged;
            }

            if (ConnectCompletedLockedSensor != null)
            {
                context.Send(delegate(object state)
                                 {
                                     ConnectCompletedLockedSensor(this,
                                                                  (AsyncCompletedEventArgs)state);
                                 },
                             args);
            }
        }

        /// <summary>
        ///  Called to raise the ConnectCompleted event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnConnectCompletedUnlockedSensor(AsyncCompletedEventArgs args)
        {
            if (ConnectCompletedUnlockedSensor != null)
            {
                context.Send(delegate(object state)
                                 {
                                     ConnectCompletedUnlockedSensor(this,
                                                                    (AsyncCompletedEventArgs)
                                                                    state);
                                 },
                             args);
            }
        }


        /// <summary>
        ///  Called to raise the Disconnecting event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnDisconnecting(EventArgs args)
        {
            if (Disconnecting != null)
            {
                context.Send(delegate(object state)
                                 {
                                     Disconnecting(this, (EventArgs)state);
                                 }, args);
            }

            ConnectedSensor.ActiveProgramChanging -= activeProgramChanging;
            ConnectedSensor.ActiveProgramChanged -= activeProgramChanged;
            ConnectedSensor.ActiveProgram.FunctionRemoving -= functionOrTrackingWillBeRemoved;
            ConnectedSensor.ActiveProgram.TrackingChanging -= functionOrTrackingWillBeRemoved;
        }

        /// <summary>
        ///  Called to raise the DisconnectCompleted event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnDisconnectCompleted(AsyncCompletedEventArgs args)
        {
            if (DisconnectCompleted != null)
            {
                context.Send(delegate(object state)
                                 {
                                     DisconnectCompleted(this,
                                                         (AsyncCompletedEventArgs)state);
                                 },
                             args);
            }
        }


        /// <summary>
        ///  Called when the sensor has sent a message that's not a response
        ///  to our query: i.e., a notification of some event that the IO controller
        ///  needs to observe.
        /// </summary>
        /// <param name="sender">The object raising the request.</param>
        /// <param name="args">Provides the request.</param>
        protected virtual void ExecuteRemoteRequest(object sender, RequestEventArgs args)
        {
            // no "context.Send()" here because we want these notifications to happen
            // before any events raised by Execute()
            ConnectedSensor.HandleRemoteRequest(sender, args);
        }

        /// <summary>
        ///  Called when an action needs to be executed on the sensor.
        ///  Right now this just passes through to the IO controller.
        /// </summary>
        /// <param name="sender">The object raising the request.</param>
        /// <param name="args">Provides the request.</param>
        protected virtual void ExecuteRequest(object sender, RequestEventArgs args)
        {
            // A closed controller is answered with FatalErrorResponse(513) rather than an
            // exception, so callers always receive a response.
            if (!ioController.IsOpen)
            {
                args.Response = new FatalErrorResponse(513);
                return;
            }

            try
            {
                args.Response = ioController.Execute(args.Request);
            }
            catch (Exception e)
            {
                // The exception is kept in args.Error as well as turned into a fatal response, so
                // callers can tell a thrown failure from a closed controller.
                args.Error = e;
                args.Response = new FatalErrorResponse(513, args.Request);
            }
        }


        /// <summary>
        ///  Called to raise the LiveVideoFrame event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnLiveVideoFrame(EventArgs args)
        {
            if (LiveVideoFrame != null)
            {
                // Post is used rather than Send so the capture loop does not wait for handlers to
                // finish painting. Frames may therefore queue up on the context's thread.
                context.Post(delegate(object state)
                                 {
                                     LiveVideoFrame(this, (EventArgs)state);
                                 }, args);
            }
        }


        /// <summary>
        ///  Called to raise the EnterLiveVideo event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnEnterLiveVideo(EventArgs args)
        {
            if (EnterLiveVideo != null)
            {
                context.Send(delegate(object state)
                                 {
                                     EnterLiveVideo(this, (EventArgs)state);
                                 }, args);
            }
        }

        /// <summary>
        ///  Called to raise the LeaveLiveVideo event.
        /// </summary>
        /// <param name="args">arguments to pass via the event</param>
        protected virtual void OnLeaveLiveVideo(EventArgs args)
        {
            if (LeaveLiveVideo != null)
            {
                context.Send(delegate(object state)
                                 {
                                     LeaveLiveVideo(this, (EventArgs)state);
                                 }, args);
            }
        }


        /// <summary>
        ///  The worker routine for the Live Video streaming.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="args">Information about the event.</param>
        protected virtual void RunLiveVideo(object sender,
                                            DoWorkEventArgs args)
        {
            // Cancellation is checked only between frames, so a stop request waits for the current
            // capture and update to finish.
            try
            {
                while (!liveVideoWorker.CancellationPending)
                {
                    ConnectedSensor.CaptureImage();
                    ConnectedSensor.Update();
                    OnLiveVideoFrame(EventArgs.Empty);
                }
            }
            finally
            {
                // Set however the loop ends, a failed capture included: SetLiveVideo(false) waits
                // on it without a timeout.
                liveVideoExitEvent.Set();
            }
        }

        private void liveVideoStopped(object sender,
                                      RunWorkerCompletedEventArgs e)
        {
        }


        #region program management

        private void activeProgramChanging(object sender, ProgramEventArgs args)
        {
            SelectedFunction = null;
            // Handlers move from the program in these arguments to the one passed to
            // activeProgramChanged, so removals are watched only on the active program. The
            // selection is cleared because it belongs to the program being replaced.
            args.Program.FunctionRemoving -= functionOrTrackingWillBeRemoved;
            args.Program.TrackingChanging -= functionOrTrackingWillBeRemoved;
        }

        private void activeProgramChanged(object sender, ProgramEventArgs args)
        {
            args.Program.FunctionRemoving += functionOrTrackingWillBeRemoved;
            args.Program.TrackingChanging += functionOrTrackingWillBeRemoved;
        }

        private void functionOrTrackingWillBeRemoved(object sender, FunctionEventArgs args)
        {
            // Only removal of the selected function clears the selection; other removals leave it
            // as it is.
            if (args.Function == SelectedFunction)
            {
                SelectedFunction = null;
            }
        }

        #endregion program management


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // ioController was created inside components, so it is disposed here along with
                // the container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.liveVideoWorker = new BackgroundWorker();
            this.ioController = new CommunicationsController(this.components);
            this.liveVideoWorker.WorkerSupportsCancellation = true;
            this.liveVideoWorker.DoWork += new DoWorkEventHandler(this.RunLiveVideo);
            this.liveVideoWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.liveVideoStopped);
            this.ioController.ReadTimeout = 100;
            this.ioController.Target = null;
            this.ioController.WriteTimeout = 3000;
        }

        private System.ComponentModel.IContainer components;
        private CommunicationsController ioController;
        private BackgroundWorker liveVideoWorker;

        #endregion
    }
}
