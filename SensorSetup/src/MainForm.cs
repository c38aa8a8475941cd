/*
 * Builds and runs the main window of a sensor setup tool. It restores user settings and window
 * placement, creates the dockable tool windows once, and switches between saved layouts called
 * views; a view decides which windows, tool strips and menu entries are shown and usable.
 * Connection events from the connect tool strip and the session controller drive most of the rest.
 * On connect the form subscribes to the active program's and tracking function's cycle and
 * pre-build events, and it detaches them again on program change or disconnect. Menu and button
 * enabling is recomputed from shared state whenever that state changes: the active view's type,
 * live-video mode and the connected sensor's user level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Threading;
using Microsoft.Win32;
using System.Globalization;
using WeifenLuo.WinFormsUI.Docking;

using Foundation;
using Foundation.IO;
using Foundation.IO.Ports;
using Foundation.Forms;
using Sensor.Core;
using Sensor.Model;
using Sensor.Model.Functions;
using Sensor.IO;
using Sensor.Session;
using Sensor.Forms;
using Sensor.Forms.Views;

namespace Sensor
{
    /// <summary>
    /// Owns every dock window and tool strip. The sessionController component is the common source
    /// of connection, selection and live-video state for all of them.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// User-level thresholds, compared with &gt;= against the connected sensor's
        /// CurrentUserLevel. A user at 100 or above passes all three checks, one at 30 passes the
        /// lower two, and one below 20 passes none.
        /// </summary>
        private const int UserLevelLimitedAdmin = 20;
        private const int UserLevelActive = 30;
        private const int UserLevelAdmin = 100;

        /// <summary>
        /// One instance of each dockable window, created in the constructor and reused across every
        /// view switch. GetContentFromPersistString hands these same objects back to the dock panel
        /// whenever a layout is loaded.
        /// </summary>
        private Sensor.Forms.Views.ViewerForm viewerForm;
        private Sensor.Forms.Views.TrackingForm trackingForm;
        private Sensor.Forms.Views.ResultsForm resultsForm;
        private Sensor.Forms.Views.IOForm ioForm;
        private Sensor.Forms.Views.FunctionsForm functionsForm;
        private Sensor.Forms.Views.CameraForm cameraForm;
        private Sensor.Forms.Views.MonitoringForm monitoringForm;
        private Sensor.Forms.Views.BatchTestForm batchTestForm;
        private Sensor.Forms.Views.CalibrationForm calibrationForm;

        /// <summary>
        /// Modal progress dialog shown while a single test or full test started from this client
        /// runs. The cycle-complete handlers close it, and its Created state keeps it from being
        /// opened a second time.
        /// </summary>
        private ProgressBar2kForm bar = new ProgressBar2kForm();

        /// <summary>
        /// Maps a view name to the path of its .svx file. addView fills it, and setActiveView
        /// reloads the view from that path on each switch. Names must be unique because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private Dictionary<string, string> viewList = new Dictionary<string, string>();
        /// <summary>
        /// Name of the first view loaded, used as the fallback at startup and after a view is
        /// deleted. forceView holds the name given with --view= on the command line and is empty
        /// otherwise.
        /// </summary>
        private string defaultView = string.Empty;
        private string forceView = string.Empty;

        /// <summary>
        /// Kept in fields so that SensorDisconnecting unsubscribes through the same invoker
        /// instances that SensorConnected subscribed with.
        /// </summary>
        private EventInvoker<ProgramEventHandler> activeProgramChangingInvoker;
        private EventInvoker<ProgramEventHandler> activeProgramChangedInvoker;
        /// <summary>
        /// The view whose layout is currently shown. Most update methods read its ViewType,
        /// EditAllowed and ToolStripList, so it must be set before they run.
        /// </summary>
        private Sensor.Forms.Views.View activeView;
        private string viewDirectory;

        /// <summary>
        /// Strips whose grip style follows the view's edit permission in updateForms, and whose Tag
        /// is reset before each tool strip rebuild.
        /// </summary>
        private List<ToolStrip> toolStripList = new List<ToolStrip>();

        /// <summary>
        /// Callback handed to DockPanel.LoadFromXml so that each stored persist string is turned
        /// back into one of the existing dock forms.
        /// </summary>
        private DeserializeDockContent deserializeDockContent;
        private List<Sensor.Forms.Views.SensorDockContent> dockForms = new List<Sensor.Forms.Views.SensorDockContent>();
        /// <summary>
        /// CaptureEnabled value saved when entering a calibration view, or when connecting while
        /// one is active. It is written back to the sensor when leaving calibration.
        /// </summary>
        private bool nonCalibrationCaptureEnable;

        private System.ComponentModel.IContainer components = null;
        private ToolTip toolTip;
        private SessionController sessionController;
        private DockPanel dockPanel;
        private MenuStrip menuStrip;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem helpMenuToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripPanel topToolStripPanel;
        private ToolStrip testAllToolStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem setAsStartupToolStripMenuItem;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ConnectToolStrip connectToolStrip;
        private ToolStripButton testAllToolStripButton;
        private ToolStrip captureImageToolStrip;
        private ToolStripButton liveVideoToolStripButton;
        private ToolStripMenuItem windowsToolStripMenuItem;
        private ToolStripMenuItem cameraToolStripMenuItem;
        private ToolStripMenuItem trackingToolStripMenuItem;
        private ToolStripMenuItem functionsToolStripMenuItem;
        private ToolStripMenuItem inputOutputToolStripMenuItem;
        private ToolStripMenuItem cameraImageToolStripMenuItem;
        private ToolStripMenuItem resultsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem addViewToolStripMenuItem;
        private ToolStripMenuItem deleteViewToolStripMenuItem;
        private ToolStripMenuItem saveViewToolStripMenuItem;
        private ToolStripMenuItem saveViewAsToolStripMenuItem;
        private ContextMenuStrip toolStripContextMenuStrip;
        private ToolStripMenuItem captureImageContextToolStripMenuItem;
        private ToolStripMenuItem testAllContextToolStripMenuItem;
        private ToolStripMenuItem connectContextToolStripMenuItem;
        private ToolStripMenuItem openFromDeviceToolStripMenuItem;
        private ToolStripMenuItem saveToDeviceToolStripMenuItem;
        private ToolStripMenuItem saveAsToDeviceToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem monitoringToolStripMenuItem;
        private AutoSaveResultsAndImages autoSaveResultsAndImages;
        private CommandController commandController;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private ToolStripMenuItem processCommunicationToolStripMenuItem;
        private ToolStripMenuItem saveDeviceSettingsToolStripMenuItem;
        private ToolStripButton disableImageCapturingToolStripButton;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem showContextToolStripMenuItem;
        private ToolStripMenuItem iconAndTextContextToolStripMenuItem;
        private ToolStripMenuItem iconContextToolStripMenuItem;
        private ToolStripMenuItem textContextToolStripMenuItem;
        private ToolStripMenuItem manageProgramsToolStripMenuItem;
        private ToolStripMenuItem outputModeToolStripMenuItem;
        private ToolStripMenuItem defectTypeToolStripMenuItem;
        private ToolStripMenuItem positionAnalogToolStripMenuItem;
        private ToolStripMenuItem keypadToolStripMenuItem;
        private ToolStripMenuItem enableKeypadToolStripMenuItem;
        private ToolStripMenuItem disableKeypadToolStripMenuItem;
        private ToolStripMenuItem digitalIOSettingsToolStripMenuItem;
        private ToolStripMenuItem batchTestToolStripMenuItem;
        private ToolStripMenuItem deviceInformationToolStripMenuItem;
        private ToolStripMenuItem quitToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem imageToolStripMenuItem;
        private ToolStripMenuItem loadImageToolStripMenuItem;
        private ToolStripMenuItem saveImageToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem captureImageToolStripMenuItem;
        private ToolStripMenuItem liveVideoToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem disableImageCapturingToolStripMenuItem;
        private ImageController imageController;
        private ToolStripButton captureImageToolStripButton;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStrip imageToolStrip;
        private ToolStripButton loadImageToolStripButton;
        private ToolStripButton saveImageToolStripButton;
        private ToolStripMenuItem ImageContextToolStripMenuItem;
        private ToolStripMenuItem calibrationToolStripMenuItem;
        private ToolStripMenuItem menuToolStripMenuItem;
        private ToolStripMenuItem networkSettingsToolStripMenuItem;
        private ToolStripMenuItem networkDevicesToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private DeviceController deviceController;
        private UnconnectedRequestController unconnectedRequestController;
        private ToolStripMenuItem changeLoginPasswordToolStripMenuItem;
        private ToolStripMenuItem loginAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem statusBarToolStripMenuItem;
        private StatusStrip statusBar;
        private ToolStripStatusLabel userLevelToolStripStatusLabel;
        private ToolStripSeparator loginToolStripSeparator;
        private ToolStripSeparator toolsToolStripSeparator;
        private ToolStripMenuItem updateDeviceToolStripMenuItem;
        private ToolStripMenuItem resetToFactorySettingsToolStripMenuItem;
        private ToolStripStatusLabel testRunningToolStripStatusLabel;
        private ToolStripStatusLabel programSavedToolStripStatusLabel;
        private ToolStripStatusLabel settingsSavedToolStripStatusLabel;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator viewToolStripSeparator;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem saveUpdateLogToolStripMenuItem;
        private UiController uiController;

        public MainForm() : this(new string[0]) { }

        /// <summary>
        /// Order matters here. The user settings file is checked and upgraded before any setting is
        /// read, and the UI culture is set before InitializeComponent so that localized resources
        /// load in that culture. parseArgs runs after InitializeComponent because it touches the
        /// View menu item. Dock forms are created and wired to the shared controllers before views
        /// are loaded. connectToolStrip.start comes last, after the device list and controllers are
        /// assigned.
        /// </summary>
        public MainForm(string[] args)
        {
            TestSettingsUserFile();
            UpgradeConfig();

            // An empty work directory falls back to the brand folder inside the user's Personal
            // (Documents) folder.
            if (String.IsNullOrEmpty(Properties.Settings.Default.WorkDirectory))
                Properties.Settings.Default.WorkDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), BrandingService.BrandFolder);
                
            CultureInfo ci = Properties.Settings.Default.UICulture;
            // The invariant culture counts as "not set", so the system UI culture stays in effect.
            if (ci != null && !ci.Equals(CultureInfo.InvariantCulture))
            {
                Thread.CurrentThread.CurrentUICulture = ci;
                Foundation.Threading.CustomizedThread.PreferredUICulture = ci;
            }

            // Hands the constructing thread's synchronization context and the message-box registry
            // prefix to the Foundation helpers before any component that might use them is
            // created.
            Foundation.Threading.CustomizedThread.SynchronizationContext = SynchronizationContext.Current;
            Foundation.Forms.MessageBoxCheck.RegistryKeyPrefix = BrandingService.MessageBoxCheckRegistryKeyPrefix;
            
            InitializeComponent();
            sessionController.GuiVersion = ProductVersion;
            parseArgs(args);
            // User-defined views live under ApplicationData, then the brand folder, then the
            // product name, then Views. CreateDirectory does nothing when the folder already
            // exists, so LoadViewList and the save dialogs can rely on it being there.
            viewDirectory = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), BrandingService.BrandFolder), ProductName), "Views");
            Directory.CreateDirectory(viewDirectory);

            viewerForm = new ViewerForm();
            trackingForm = new TrackingForm();
            resultsForm = new ResultsForm();
            ioForm = new IOForm();
            functionsForm = new FunctionsForm();
            cameraForm = new CameraForm();
            monitoringForm = new MonitoringForm();
            batchTestForm = new BatchTestForm();
            calibrationForm = new CalibrationForm();

            // dockForms lists every dock window. The loops below, loadDockPanelView, updateForms
            // and GetContentFromPersistString all work through this list.
            dockForms.Add(viewerForm);
            dockForms.Add(trackingForm);
            dockForms.Add(resultsForm);
            dockForms.Add(ioForm);
            dockForms.Add(functionsForm);
            dockForms.Add(cameraForm);
            dockForms.Add(monitoringForm);
            dockForms.Add(batchTestForm);
            dockForms.Add(calibrationForm);

            // store references to all forms within the according menu items for later processing within the event handler "windowToolStripMenuItem_Click"
            cameraToolStripMenuItem.Tag = cameraForm;
            trackingToolStripMenuItem.Tag = trackingForm;
            functionsToolStripMenuItem.Tag = functionsForm;
            inputOutputToolStripMenuItem.Tag = ioForm;
            cameraImageToolStripMenuItem.Tag = viewerForm;
            resultsToolStripMenuItem.Tag = resultsForm;
            monitoringToolStripMenuItem.Tag = monitoringForm;
            batchTestToolStripMenuItem.Tag = batchTestForm;
            calibrationToolStripMenuItem.Tag = calibrationForm;

            // the same for the toolStrips
            menuToolStripMenuItem.Tag = menuStrip;
            captureImageContextToolStripMenuItem.Tag = captureImageToolStrip;
            testAllContextToolStripMenuItem.Tag = testAllToolStrip;
            connectContextToolStripMenuItem.Tag = connectToolStrip;
            ImageContextToolStripMenuItem.Tag = imageToolStrip;

            // store all toolStrips within a list for faster handling
            toolStripList.Add(captureImageToolStrip);
            toolStripList.Add(testAllToolStrip);
            toolStripList.Add(connectToolStrip);
            toolStripList.Add(imageToolStrip);
            toolStripList.Add(menuStrip);

            // Every dock window gets the same session and UI controllers, so selection and view
            // type are shared between them.
            foreach (Sensor.Forms.Views.SensorDockContent dockForm in dockForms)
            {
                dockForm.SessionController = sessionController;
                dockForm.UiController = uiController;
            }
            // Cross-links between windows: captured camera images refresh the viewer, the results
            // window draws into the viewer's control, and batch test results go to the results
            // control.
            cameraForm.cameraParameterEditor.Captured += UpdateImageDisplay;
            resultsForm.resultControl.ViewControl = viewerForm.viewControl;
            monitoringForm.CommandController = commandController;
            batchTestForm.batchTestControl.ResultControl = resultsForm.resultControl;
            functionsForm.TrackingForm = trackingForm;
            imageController.ViewControl = viewerForm.viewControl;

            // Each window is shown once as auto-hide at the bottom and then hidden again. This
            // attaches it to dockPanel, so later layout loads and the Windows menu find it with a
            // dock state. DockStateChanged keeps the Windows menu check marks in step.
            foreach (DockContent dockForm in this.dockForms)
            {
                dockForm.Show(dockPanel, DockState.DockBottomAutoHide);
                dockForm.Hide();
                dockForm.DockStateChanged += subForm_DockStateChanged;
            }

            Icon = BrandingService.ApplicationIcon;
            // Runs while offline, so the title is just the product name (plus the version if
            // enabled) and the status bar shows the not-connected text.
            updateUiTitleAndStatusBar();

            Thread.CurrentThread.Name = ProductName;
            // SystemEvents is static, so this subscription is removed again in QuitRequested when
            // closing goes ahead.
            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;

            // set delegates to form methods
            sessionController.IOError += sessionController_IOError;

            // Both editors route their Testing event through testCorrelationTest. That handler can
            // cancel a test of a correlation function that has no taught pattern.
            trackingForm.trackingControl.Testing += testCorrelationTest;
            functionsForm.functionListEditor.Testing += testCorrelationTest;

            // load specific views
            LoadViewList();

            // set autosave path
            autoSaveResultsAndImages.WorkDirectory = Properties.Settings.Default.WorkDirectory;
            viewerForm.viewControl.ShownResultTypeNumber = Properties.Settings.Default.ShownResultType;
            // Of all later setting changes, only WorkDirectory is forwarded, and it goes to the
            // auto-save component.
            Properties.Settings.Default.PropertyChanged += Default_PropertyChanged;

            deserializeDockContent = GetContentFromPersistString;

            Properties.Settings settings = Properties.Settings.Default;
            // Result history is kept in a History folder next to the Views folder.
            string historyDirectory = Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), BrandingService.BrandFolder), ProductName), "History");
            resultsForm.resultControl.Workdir = historyDirectory;
            resultsForm.resultControl.MaxResults = Properties.Settings.Default.DisplayedResultCount;
            resultsForm.resultControl.MaxImages = Properties.Settings.Default.DisplayedImageCount;

            // Network devices are stored in settings as one string and parsed here. saveSettings
            // writes DeviceString back under the same key.
            deviceController.NetworkDevices = NetworkDeviceCollection.ReadDeviceString(Properties.Settings.Default.NetworkDevices);
            connectToolStrip.LastConfigDevice = Properties.Settings.Default.LastDevice;
            connectToolStrip.DeviceController = deviceController;
            connectToolStrip.CommandController = commandController;
            connectToolStrip.UnconnectedRequestController = unconnectedRequestController;

            // Started last, once the device list and all controllers are assigned.
            connectToolStrip.start();
        }

        /// <summary>
        /// Restores window size, position and state from settings, clamped to the combined working
        /// area of all screens. It then selects the starting view and ends the process if no view
        /// could be loaded.
        /// </summary>
        private void FormLoading(object sender, EventArgs e)
        {
        	// calculate visible Screen area (Bildschirm 1 + Bildschirm 2)
			int maxXLocation = 0;
			int maxYLocation = 0;
			
			// maxXLocation and maxYLocation become the furthest right and bottom edges of any
			// screen's working area. For example, two 1920-wide screens side by side at X 0 and X
			// 1920 give maxXLocation 3840.
			foreach(Screen aScreen in Screen.AllScreens)
			{
				if (aScreen.WorkingArea.X + aScreen.WorkingArea.Width > maxXLocation)
					maxXLocation = aScreen.WorkingArea.X + aScreen.WorkingArea.Width;
				if (aScreen.WorkingArea.Y + aScreen.WorkingArea.Height > maxYLocation)
					maxYLocation = aScreen.WorkingArea.Y + aScreen.WorkingArea.Height;
			}
			
            Sensor.Properties.Settings settings = Sensor.Properties.Settings.Default;
            // A stored size larger than that bounding box is shrunk to it. For example, a saved
            // width of 4000 with maxXLocation 3840 gives Width 3840.
            if (settings.WindowSize.Width > maxXLocation)
				Width = maxXLocation;
			else
				Width = settings.WindowSize.Width;
			
			if (settings.WindowSize.Height > maxYLocation)
				Height = maxYLocation;
			else
				Height = settings.WindowSize.Height;
			
			// fix invalid tmp-x-y-values
			int widthFix = settings.WindowLocation.X;
			int heightFix = settings.WindowLocation.Y;

			// A saved position is reset to 0 on an axis when it is negative or would push the
			// right or bottom edge past the bounding box. For example, X 3000 with width 1000
			// gives 4000, which exceeds 3840, so X becomes 0.
			if((Width + widthFix > maxXLocation) || (widthFix < 0))
				widthFix = 0;
			if((Height + heightFix > maxYLocation) || (heightFix < 0))
				heightFix = 0;

			SetDesktopLocation(widthFix, heightFix);
			
            // A form that starts minimized is restored to Normal instead of the saved state.
            if (WindowState != FormWindowState.Minimized)
                WindowState = settings.WindowState;
            else
                WindowState = FormWindowState.Normal;

            // setup last displayed window (or first available view when not available)
            string lastViewName = Sensor.Properties.Settings.Default.LastView;

            // Start view priority: a --view= name if that view exists, then the last saved view,
            // then the first view loaded. With no views at all the program cannot run, so it exits
            // with code 1 after the error message.
            if(forceView != string.Empty && viewList.ContainsKey(forceView))
                setActiveView(forceView);
            else if (viewList.ContainsKey(lastViewName))
                setActiveView(lastViewName);
            else
            {
                if (defaultView != "")
                    setActiveView(defaultView);
                else
                {
                    ErrorBox.Show(this, Properties.Resources.ProgramPartMissingError);
                    Environment.Exit(1);
                }
            }

            statusBarToolStripMenuItem.Checked = Sensor.Properties.Settings.Default.ViewStatusBar;
            statusBar.Visible = Sensor.Properties.Settings.Default.ViewStatusBar;

            // The form starts offline: menus and tool strips are set for the chosen view with no
            // sensor, and the viewer shows the logo.
            deactivateControls();
        }

        /// <summary>
        /// Reads command-line switches; a later --view= overrides an earlier one. "--view=Name"
        /// keeps the text after the seven-character prefix, so "--view=Monitoring" forces
        /// "Monitoring"; FormLoading ignores a name that matches no view. "--disableViewMenu" hides
        /// the View menu, which also stops updateViewMenu and saveSettings from touching view
        /// state.
        /// </summary>
        private void parseArgs(string[] args)
        {
            foreach (string s in args)
            {
                if (s.StartsWith("--view="))
                {
                    forceView = s.Substring(7);
                }
                else if (s == "--disableViewMenu")
                {
                    viewToolStripMenuItem.Visible = false;
                }
            }
        }

        /// <summary>
        /// Builds the window title from program and sensor state, then sets the status labels.
        /// Online, with a modified program "P1" and an unmodified sensor named "Cam", the title is
        /// "*P1 - Cam - " followed by the product name. A sensor with an empty name shows the
        /// NotAssigned text instead of its name. Offline only the product name and the optional
        /// version remain.
        /// </summary>
        private void updateUiTitleAndStatusBar()
        {
            string title = "";
            
            if (sessionController.IsOnline)
            {
                if (sessionController.ConnectedSensor.ActiveProgram.IsModified)
                    title += "*";

                title += sessionController.ConnectedSensor.ActiveProgram.Name + " - ";

                if (sessionController.ConnectedSensor.IsModified)
                    title += "*";

                if (sessionController.ConnectedSensor.Name == "")
                    title += Properties.Resources.NotAssigned + " - ";
                else
                    title += sessionController.ConnectedSensor.Name + " - ";
            }

            Text = title + ProductName;

            if (Properties.Settings.Default.ShowVersion)
                Text += " " + ProductVersion;

            if (sessionController.IsOnline)
            {
                // The user label is shown only for sensors that support user levels. When the user
                // name equals the level name only one of them is shown; otherwise the level name
                // follows in parentheses.
                userLevelToolStripStatusLabel.Visible = sessionController.ConnectedSensor.UserLevelSupported;
                if (sessionController.ConnectedSensor.UserLevelSupported)
                {
                    string userName = sessionController.ConnectedSensor.CurrentUser.UserName;
                    String userLevelName = UserEntry.GetUserLevelName(sessionController.ConnectedSensor.CurrentUserLevel);
                    if (userName == userLevelName)
                        userLevelToolStripStatusLabel.Text = String.Format(Properties.Resources.StatusBarUser, userName);
                    else
                        userLevelToolStripStatusLabel.Text = String.Format(Properties.Resources.StatusBarUser, userName + "( " + userLevelName + " )");
                }

                settingsSavedToolStripStatusLabel.Visible = true;
                testRunningToolStripStatusLabel.Visible = true;

                // Red and green icons show the unsaved or saved state of the active program and,
                // below, of the sensor settings.
                if (sessionController.ConnectedSensor.ActiveProgram.IsModified)
                {
                    programSavedToolStripStatusLabel.Image = Sensor.Properties.Resources.Red;
                    programSavedToolStripStatusLabel.Text = Properties.Resources.StatusBarProgramNotSaved;
                }
                else
                {
                    programSavedToolStripStatusLabel.Image = Sensor.Properties.Resources.Green;
                    programSavedToolStripStatusLabel.Text = Properties.Resources.StatusBarProgramSaved;
                }

                if (sessionController.ConnectedSensor.IsModified)
                {
                    settingsSavedToolStripStatusLabel.Image = Sensor.Properties.Resources.Red;
                    settingsSavedToolStripStatusLabel.Text = Properties.Resources.StatusBarSettingsNotSaved;
                }
                else
                {
                    settingsSavedToolStripStatusLabel.Image = Sensor.Properties.Resources.Green;
                    settingsSavedToolStripStatusLabel.Text = Properties.Resources.StatusBarSettingsSaved;
                }
            }
            else
            {
                // Offline, the program label carries the not-connected text and the other status
                // labels are hidden.
                userLevelToolStripStatusLabel.Visible = false;
                settingsSavedToolStripStatusLabel.Visible = false;
                programSavedToolStripStatusLabel.Image = null;
                programSavedToolStripStatusLabel.Text = Properties.Resources.NotConnected;
                testRunningToolStripStatusLabel.Visible = false;
            }
        }

        /// <summary>
        /// Switches the test label between the running (blue) and idle (gray) icon and text. Called
        /// from the program and function cycle start and complete handlers.
        /// </summary>
        private void updateTestRunning(bool running)
        {
            if (running)
            {
                testRunningToolStripStatusLabel.Image = Sensor.Properties.Resources.Blue;
                testRunningToolStripStatusLabel.Text = Properties.Resources.TestRunning;
            }
            else
            {
                testRunningToolStripStatusLabel.Image = Sensor.Properties.Resources.Gray;
                testRunningToolStripStatusLabel.Text = Properties.Resources.TestNotRunning;
            }
        }

        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WorkDirectory") autoSaveResultsAndImages.WorkDirectory = Properties.Settings.Default.WorkDirectory;
        }

        /// <summary>
        /// Reports the result of the last device update stored on the sensor; called at the end of
        /// each connect. OK means there is nothing to report. LastUpdateOK gives an information
        /// box, and known failure codes share or get their own message. Any other code is shown
        /// with its value.
        /// </summary>
        private void checkUpdateErrorCode()
        {
            SensorGlobal.UpdateErrorCodes code = sessionController.ConnectedSensor.DeviceUpdateErrorCode;
            if (code == SensorGlobal.UpdateErrorCodes.OK) return;
            switch (code)
            {
                case SensorGlobal.UpdateErrorCodes.LastUpdateOK:
                    InformationBox.Show(this, Properties.Resources.DeviceUpdateOK);
                    break;
                case SensorGlobal.UpdateErrorCodes.CouldNotOpenFile:
                case SensorGlobal.UpdateErrorCodes.WrongImageFormat:
                case SensorGlobal.UpdateErrorCodes.OSPartNotValid:
                case SensorGlobal.UpdateErrorCodes.PackageFormatUnknown:
                    ErrorBox.Show(this, String.Format(Properties.Resources.DeviceUpdateInvalidErrorCode, code));
                    break;
                case SensorGlobal.UpdateErrorCodes.SystemTypeMismatch:
                    ErrorBox.Show(this, Properties.Resources.DeviceUpdateSystemTypeError);
                    break;
                case SensorGlobal.UpdateErrorCodes.VersionMismatch:
                    ErrorBox.Show(this, Properties.Resources.DeviceUpdateVersionError);
                    break;
                case SensorGlobal.UpdateErrorCodes.UpdateVersionToOld:
                    ErrorBox.Show(this, Properties.Resources.DeviceUpdateMinimalVersionError);
                    break;
                default:
                    ErrorBox.Show(this, String.Format(Properties.Resources.DeviceUpdateErrorCode, code));
                    break;
            }
            // Only admin-level users reset the stored code to OK and commit it. For lower levels
            // the same message appears again on the next connect.
            if (sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin)
            {
                sessionController.ConnectedSensor.DeviceUpdateErrorCode = SensorGlobal.UpdateErrorCodes.OK;
                sessionController.ConnectedSensor.Commit();
            }
        }

        /// <summary>
        /// Chooses the width handed to setDocSize from the current view type. Monitoring and
        /// calibration views only resize when the active view's English name matches exactly; other
        /// view types leave the panel proportions alone. OS major version 5 gets a wider value for
        /// online and monitoring-calibration views. A minimized form is skipped, because its client
        /// width does not describe the visible layout.
        /// </summary>
        private void setDocSizes()
        {
            if (WindowState == FormWindowState.Minimized) return;

            if (sessionController != null)
            {
                switch (uiController.CurrentViewType)
                {
                    case ViewType.Online:
                        if (System.Environment.OSVersion.Version.Major == 5)
                            setDocSize(390);
                        else
                            setDocSize(360);
                    break;
                case ViewType.Monitoring:
                    if (activeView.NameEN == "Monitoring")
                    {
                        setDocSize(360);
                    }
                    break;
                case ViewType.Calibration:
                    if (activeView.NameEN == "Calibration")
                    {
                        setDocSize(360);
                    }
                    break;
                case ViewType.MonitoringCalibration:
                    if (System.Environment.OSVersion.Version.Major == 5)
                        setDocSize(400);
                    else
                        setDocSize(370);
                    break;
                }
            }
        }

        /// <summary>
        /// Scales the width by screen DPI, then sets the left and right dock portions so the docked
        /// side panels share whatever the scaled width leaves of the client area. The DPI factor is
        /// stretched: 96 DPI gives 1.0, and 144 DPI gives 1.5 × 1.5 − 0.5 = 1.75, so 360 becomes
        /// 630.
        /// </summary>
        private void setDocSize(double size)
        {
        	Graphics g = CreateGraphics();
            float dpi = g.DpiX / 96;
            g.Dispose();
            dpi = dpi * 1.5f - .5f;
            size *= dpi;

            bool leftVisible = false;
            bool rightVisible = false;
            foreach (DockPane pane in dockPanel.Panes)
                switch (pane.DockState)
                {
                    case DockState.DockLeft:
                        leftVisible = true;
                        break;
                    case DockState.DockRight:
                        rightVisible = true;
                        break;
                }
            // Worked example: scaled size 360 and client width 1000 give ratio 0.36 and
            // documentRatio 0.64. With both sides docked, each gets 0.32. With only the left
            // docked it gets 0.64, and the right portion becomes 1 − 0.64 = 0.36. With no side
            // panes, nothing is changed.
            double ratio = size / ClientSize.Width;
            double documentRatio = 1 - ratio;
            int visible = 0;
            if (leftVisible)
                visible++;
            if (rightVisible)
                visible++;
            if (visible != 0)
            {
                if (leftVisible) dockPanel.DockLeftPortion = documentRatio / visible;
                if (rightVisible) dockPanel.DockRightPortion = documentRatio / visible;
                if (!leftVisible)dockPanel.DockLeftPortion = 1 - dockPanel.DockRightPortion;
                if (!rightVisible)dockPanel.DockRightPortion = 1 - dockPanel.DockLeftPortion;
            }
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            setDocSizes();
        }

        /// <summary>
        /// Double-clicking the tool strip panel waits for pending finalizers and then forces a full
        /// garbage collection.
        /// </summary>
        private void topToolStripPanel_DoubleClick(object sender, EventArgs e)
        {
            GC.WaitForPendingFinalizers();
            GC.Collect();
            MainForm form = this;
            DockPanel panel = dockPanel;
        }

        /// <summary>
        /// On an I/O error while online, the user is told, settings are saved, and a new instance
        /// is started from the entry assembly's CodeBase. The current process is then killed, so no
        /// FormClosing handling or disconnect runs. Errors raised while offline are ignored here.
        /// </summary>
        private void sessionController_IOError(object sender, IOErrorEventArgs args)
        {
            if (sessionController.IsOnline)
            {
                ErrorBox.Show(this, Properties.Resources.FatalIOErrorMessage);
                saveSettings();
                Process askParent = new Process();
                askParent.StartInfo.FileName = System.Reflection.Assembly.GetEntryAssembly().CodeBase;
                askParent.Start();
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Before the machine suspends, a live sensor connection is closed asynchronously;
        /// simulator connections are left open.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Suspend)
                if (sessionController.IsOnline && !connectToolStrip.ConnectedToSimulator)
                    sessionController.DisconnectAsync();
        }

        /// <summary>
        /// Opening the per-user configuration throws ConfigurationErrorsException when the user
        /// config file cannot be read. Deleting the file named in the exception lets the settings
        /// load with defaults instead of failing. This must run before the first settings access,
        /// which is why the constructor calls it first.
        /// </summary>
        private void TestSettingsUserFile()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            }
            catch (ConfigurationErrorsException cfgException)
            {
                string userCfg = cfgException.Filename;
                if (File.Exists(userCfg)) File.Delete(userCfg);
            }
        }

        /// <summary>
        /// When no per-user config file exists yet at the current path, selected values are copied
        /// from the previous version's settings. GetPreviousVersion returns null for a missing
        /// value, and casting that null to a value type throws. Values copied before the failing
        /// key are kept, later ones keep their defaults, and the exception is swallowed. UICulture
        /// uses as, so a missing culture just becomes null.
        /// </summary>
        private void UpgradeConfig()
        {
            Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            if (!File.Exists(config.FilePath))
            {
                try
                {
                    Sensor.Properties.Settings.Default.WindowLocation = (Point)Sensor.Properties.Settings.Default.GetPreviousVersion("WindowLocation");
                    Sensor.Properties.Settings.Default.WindowSize = (Size)Sensor.Properties.Settings.Default.GetPreviousVersion("WindowSize");
                    Sensor.Properties.Settings.Default.WindowState = (FormWindowState)Sensor.Properties.Settings.Default.GetPreviousVersion("WindowState");
                    Sensor.Properties.Settings.Default.DisplayedResultCount = (int)Sensor.Properties.Settings.Default.GetPreviousVersion("DisplayedResultCount");
                    Sensor.Properties.Settings.Default.DisplayedImageCount = (int)Sensor.Properties.Settings.Default.GetPreviousVersion("DisplayedImageCount");
                    Sensor.Properties.Settings.Default.LastDevice = (string)Sensor.Properties.Settings.Default.GetPreviousVersion("LastDevice");
                    Sensor.Properties.Settings.Default.WorkDirectory = (string)Sensor.Properties.Settings.Default.GetPreviousVersion("WorkDirectory");
                    Sensor.Properties.Settings.Default.NetworkDevices = (string)Sensor.Properties.Settings.Default.GetPreviousVersion("NetworkDevices");
                    Sensor.Properties.Settings.Default.UICulture = Sensor.Properties.Settings.Default.GetPreviousVersion("UICulture") as CultureInfo;
                    Sensor.Properties.Settings.Default.LastView = (string)Sensor.Properties.Settings.Default.GetPreviousVersion("LastView");
                    Sensor.Properties.Settings.Default.ShownResultType = (int)Sensor.Properties.Settings.Default.GetPreviousVersion("ShownResultType");
                    Sensor.Properties.Settings.Default.ViewStatusBar = (bool)Sensor.Properties.Settings.Default.GetPreviousVersion("ViewStatusBar");
                }
                catch { }
            }
        }

        /// <summary>
        /// Sets Cancel on the event when the function check below refuses the test, so the editor
        /// does not start it.
        /// </summary>
        protected void testCorrelationTest(object sender, CancelableFunctionEventArgs args)
        {
            if (!testCorrelationTest(args.Function))
                args.Cancel = true;
        }

        /// <summary>
        /// Returns false, after a warning, when the function is a correlation function without a
        /// taught pattern; a tracking one also brings the tracking window to the front. With no
        /// connected sensor, or for any other function type, it returns true and the test may go
        /// ahead.
        /// </summary>
        protected bool testCorrelationTest(Function tracking)
        {

            if (sessionController.ConnectedSensor != null)
                if (tracking.TypeCode == Sensor.Model.Functions.Correlation.CorrelationTypeCode)
                {
                    Sensor.Model.Functions.Correlation correlationTypeTracking = tracking as Sensor.Model.Functions.Correlation;
                    if (!correlationTypeTracking.HasPattern)
                    {
                        if (correlationTypeTracking.IsTracking)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                String.Format(Properties.Resources.TestWithoutTeachDataTracking, tracking.Name),
                                Properties.Resources.TestWithoutTeachDataTitle,
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Exclamation);                                                        
                            trackingForm.Activate();
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(
                                String.Format(Properties.Resources.TestWithoutTeachData, tracking.Name),
                                Properties.Resources.TestWithoutTeachDataTitle,
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Exclamation);
                        }
                        return false;
                    }
                }

            return true;
        }

        /// <summary>
        /// Floating dock windows are separate top-level windows, so they are enabled and disabled
        /// along with the main form here. The wait cursor marks the disabled state, and Update
        /// repaints the form immediately instead of waiting for the message loop.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            foreach (FloatWindow fw in this.dockPanel.FloatWindows) fw.Enabled = Enabled;

            if (Enabled)
                Cursor = Cursors.Default;
            else
                Cursor = Cursors.WaitCursor;
            Update();
        }

        /// <summary>
        /// While a batch test runs, every dock content except the batch test window is disabled, in
        /// floating and docked windows alike, together with the whole top tool strip area. This
        /// leaves the batch test window as the only usable part of the form.
        /// </summary>
        protected void setBatchTestEnabled(bool enable)
        {
            foreach (FloatWindow fw in this.dockPanel.FloatWindows)
            {
                foreach (DockPane pane in fw.NestedPanes)
                {
                    foreach (DockContent content in pane.Contents)
                        if (!(content is Sensor.Forms.Views.BatchTestForm))
                            content.Enabled = enable;
                }
            }
            foreach (DockWindow dw in this.dockPanel.DockWindows)
            {
                foreach (DockPane pane in dw.NestedPanes)
                {
                    foreach (DockContent content in pane.Contents)
                        if (!(content is Sensor.Forms.Views.BatchTestForm))
                            content.Enabled = enable;
                }
            }

            topToolStripPanel.Enabled = enable;
        }

        /// <summary>
        /// Shows the sensor's current image without an overlay or old function results. It handles
        /// both images captured by the camera editor and frames from live video.
        /// </summary>
        protected void UpdateImageDisplay(object sender, System.EventArgs args)
        {
            viewerForm.viewControl.Image = sessionController.ConnectedSensor.Image;
            viewerForm.viewControl.Overlay = null;
            viewerForm.viewControl.ClearFunctionResults();
        }

        /// <summary>
        /// Closing goes ahead only if DisconnectTest allows it. The form is then disabled, the
        /// sensor is disconnected synchronously, settings are saved and the static power event
        /// handler is removed. Choosing Cancel in a save prompt keeps the window open.
        /// </summary>
        private void QuitRequested(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (DisconnectTest())
            {
                Enabled = false;
                sessionController.Disconnect();
                saveSettings();
                SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;
            }
            else
                e.Cancel = true;
        }

        #region Settings
        /// <summary>
        /// Writes window, result-count, view, network-device and status-bar preferences to user
        /// settings. A minimized window is stored as Normal. When maximized or minimized,
        /// RestoreBounds supplies the normal location and size, so the saved size stays the
        /// restored size. LastView and ShownResultType are stored only while the View menu is
        /// shown, so a --disableViewMenu run does not overwrite them.
        /// </summary>
        private void saveSettings()
        {
            Properties.Settings settings = Properties.Settings.Default;

            if (WindowState == FormWindowState.Minimized)
                settings.WindowState = FormWindowState.Normal;
            else
                settings.WindowState = WindowState;

            if (WindowState == FormWindowState.Normal)
            {
                settings.WindowLocation = this.Location;
                settings.WindowSize = Size;
            }
            else
            {
                settings.WindowLocation = RestoreBounds.Location;
                settings.WindowSize = RestoreBounds.Size;
            }
            Sensor.Properties.Settings.Default.DisplayedImageCount = resultsForm.resultControl.MaxImages;
            Sensor.Properties.Settings.Default.DisplayedResultCount = resultsForm.resultControl.MaxResults;

            if (viewToolStripMenuItem.Visible)
            {
                Sensor.Properties.Settings.Default.LastView = activeView.Name;
                Sensor.Properties.Settings.Default.ShownResultType = viewerForm.viewControl.ShownResultTypeNumber;
            }
            Sensor.Properties.Settings.Default.NetworkDevices = deviceController.NetworkDevices.DeviceString;

            Sensor.Properties.Settings.Default.ViewStatusBar = statusBar.Visible;

            Sensor.Properties.Settings.Default.Save();
        }
        #endregion

        #region Session Handling

        /// <summary>
        /// Detaches cycle and pre-build handlers from the function being deselected. Tracking
        /// functions are skipped here and in functionSelectionChanged because the program-level
        /// methods attach the same handlers to the tracking function; attaching them here too would
        /// register them twice.
        /// </summary>
        private void functionSelectionChanging(object sender, FunctionEventArgs e)
        {
            SessionTrace.Source.TraceInformation("Function selection changing. From: {0}", e.Function);
            if (e.Function != null)
            {
                if (!e.Function.IsTracking)
                {
                    e.Function.CycleStarted -= FunctionCycleStarted;
                    e.Function.CycleCompleted -= FunctionCycleComplete;
                    e.Function.PreBuildStarted -= FunctionPreBuildStarted;
                    e.Function.PreBuildCompleted -= FunctionPreBuildComplete;
                }
            }
        }

        private void functionSelectionChanged(object sender, FunctionEventArgs e)
        {
            SessionTrace.Source.TraceInformation("Function selection changed. To: {1}", sessionController.SelectedFunction, e.Function);
            if (e.Function != null)
            {
                bool tracking = e.Function.IsTracking;
                if (!e.Function.IsTracking)
                {
                    e.Function.CycleCompleted += FunctionCycleComplete;
                    e.Function.CycleStarted += FunctionCycleStarted;
                    e.Function.PreBuildStarted += FunctionPreBuildStarted;
                    e.Function.PreBuildCompleted += FunctionPreBuildComplete;
                }
            }
        }

        private void updateMenu()
        {
            updateFileMenu();
            updateViewMenu();
            updateDeviceMenu();
            updateImageMenu();
            updateToolMenu();
            updateHelpMenu();
        }

        #region ImageGrabbing
        /// <summary>
        /// Toggles the sensor's CaptureEnabled flag and commits it. The button and menu captions
        /// change through the property's Changed event, which SensorConnected hooks to
        /// updateDisableImageCapture.
        /// </summary>
        private void changeImageCapturing()
        {
            if (sessionController.ConnectedSensor == null) return;
            sessionController.ConnectedSensor.CaptureEnabled = !sessionController.ConnectedSensor.CaptureEnabled;
            sessionController.ConnectedSensor.Commit();
        }

        private void updateDisableImageCapture(object sender, EventArgs args)
        {
            updateDisableImageCapture();
        }

        /// <summary>
        /// The captions always offer the opposite action: while capturing is enabled they say
        /// disable, otherwise enable. A connected sensor is required.
        /// </summary>
        private void updateDisableImageCapture()
        {
            if (sessionController.ConnectedSensor.CaptureEnabled)
            {
                disableImageCapturingToolStripButton.Text = Properties.Resources.DisableImageCapturing;
                disableImageCapturingToolStripButton.Image = Properties.Resources.cameraEnabledSH;
                disableImageCapturingToolStripMenuItem.Text = Properties.Resources.DisableImageCapturing;
                disableImageCapturingToolStripMenuItem.Image = Properties.Resources.cameraEnabledSH;
            }
            else
            {
                disableImageCapturingToolStripButton.Text = Properties.Resources.EnableImageCapturing;
                disableImageCapturingToolStripButton.Image = Properties.Resources.cameraDisabledSH;
                disableImageCapturingToolStripMenuItem.Text = Properties.Resources.EnableImageCapturing;
                disableImageCapturingToolStripMenuItem.Image = Properties.Resources.cameraDisabledSH;
            }
        }

        /// <summary>
        /// Switches live video to the opposite state; menus and buttons follow through the
        /// EnterLiveVideo and LeaveLiveVideo events. If switching throws, both live-video controls
        /// are unchecked. The tool strip button has CheckOnClick, so it has already changed its own
        /// check.
        /// </summary>
        private void toggleLiveVideo()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null) return;
            try
            {
                sessionController.SetLiveVideo(!sessionController.IsLiveVideo);
            }
            catch
            {
                liveVideoToolStripMenuItem.Checked = false;
                liveVideoToolStripButton.Checked = false;
            }
        }
        #endregion

        /// <summary>
        /// Only updates the in-memory setting; saveSettings persists it together with everything
        /// else on close.
        /// </summary>
        private void connectToolStrip_LastConfigDeviceChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.LastDevice = connectToolStrip.LastConfigDevice;
        }

        /// <summary>
        /// Shows the progress dialog for a full test started from this client, unless it is already
        /// open or a batch test is running. ShowDialog blocks in a modal loop until
        /// ProgramCycleComplete closes the dialog, so this handler returns only after that.
        /// </summary>
        protected void ProgramCycleStarted(object sender, EventArgs args)
        {
            updateTestRunning(true);
            Sensor.Model.Program program = sender as Sensor.Model.Program;
            if (program != null && program.TestStartedByMe && !bar.Created && !sessionController.BatchTestRunning)
            {
                bar.Text = Properties.Resources.TestAll;
                bar.ShowDialog();
            }
        }

        /// <summary>
        /// IsHandleCreated covers the case where no dialog was shown for this cycle.
        /// </summary>
        protected void ProgramCycleComplete(object sender, System.EventArgs args)
        {
            if (bar.IsHandleCreated) bar.Close();
            updateTestRunning(false);
        }

        /// <summary>
        /// Same as the program handler, but for a single function test and with the single-test
        /// title.
        /// </summary>
        protected void FunctionCycleStarted(object sender, FunctionEventArgs args)
        {
            updateTestRunning(true);
            if (args.Function.TestStartedByMe && !bar.Created && !sessionController.BatchTestRunning)
            {
                bar.Text = Properties.Resources.SingleTest;
                bar.ShowDialog();
            }
        }

        protected void FunctionCycleComplete(object sender, FunctionEventArgs args)
        {
            if (bar.IsHandleCreated) bar.Close();
            updateTestRunning(false);
        }

        /// <summary>
        /// The session controller raises these around a batch test; the form locks and unlocks
        /// everything but the batch test window.
        /// </summary>
        private void BatchTestStarting(object sender, EventArgs e)
        {
            setBatchTestEnabled(false);
        }

        private void BatchTestStopped(object sender, EventArgs e)
        {
            setBatchTestEnabled(true);
        }

        #region SensorConnection
        /// <summary>
        /// Runs when a disconnect completes, and resets menus, tool strips and the viewer to the
        /// offline state.
        /// </summary>
        protected virtual void SensorDisconnected(object sender, AsyncCompletedEventArgs args)
        {
            deactivateControls();
            updateUiTitleAndStatusBar();
        }

        /// <summary>
        /// Also called from FormLoading before any sensor is connected; the null check covers calls
        /// before the viewer exists.
        /// </summary>
        private void deactivateControls()
        {
            updateMenu();
            updateToolStripsEnabled();
            if (viewerForm != null)
            {
                viewerForm.viewControl.Enabled = false;
                viewerForm.viewControl.Overlay = null;
                viewerForm.viewControl.Image = BrandingService.LogoImage;
            }
        }

        /// <summary>
        /// Lets the connect tool strip's disconnect be cancelled by the same save prompts that are
        /// used when quitting.
        /// </summary>
        protected virtual void Disconnecting(object sender, CancelEventArgs args)
        {
            args.Cancel = !DisconnectTest();
        }

        /// <summary>
        /// Returns true when disconnecting may proceed. Without a sensor, or with a user below
        /// admin level who cannot save anyway, no question is asked. Otherwise an unsaved program
        /// is offered for saving, except in a monitoring view, followed by unsaved device settings.
        /// Yes saves, No discards, and Cancel on either question returns false, which stops the
        /// disconnect or the quit.
        /// </summary>
        protected bool DisconnectTest()
        {
            if (sessionController.ConnectedSensor == null)
                return true;
            else if (sessionController.ConnectedSensor.CurrentUserLevel < UserLevelAdmin)
                return true;
            else
            {
                if (sessionController.ConnectedSensor.ActiveProgram.IsModified &&
                    activeView.ViewType != ViewType.Monitoring) // no save dialog in monitoring view
                {
                    switch (MessageBox.Show(
                        String.Format(Properties.Resources.QuitProgramQuestion, sessionController.ConnectedSensor.ActiveProgram.Name),
                        Properties.Resources.QuitProgramTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        case DialogResult.Yes:
                            commandController.SaveActiveProgram();
                            break;
                        case DialogResult.No:
                            break;
                        case DialogResult.Cancel:
                            return false;
                    }
                }

                if (sessionController.ConnectedSensor.IsModified)
                {
                    switch (MessageBox.Show(
                        Properties.Resources.QuitProgramQuestionDevice,
                        Properties.Resources.QuitProgramTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        case DialogResult.Yes:
                            commandController.SaveGlobalSettings();
                            break;
                        case DialogResult.No:
                            break;
                        case DialogResult.Cancel:
                            return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Runs before the connection closes, while ConnectedSensor is still set. Clearing the
        /// selection first makes functionSelectionChanging detach the selected function's handlers.
        /// The remaining lines undo the subscriptions that SensorConnected made.
        /// </summary>
        protected virtual void SensorDisconnecting(object sender, System.EventArgs e)
        {
            if (sessionController.HasSelection) sessionController.SelectedFunction = null;
            currentProgramChangingToDo(sessionController.ConnectedSensor.ActiveProgram);
            sessionController.ConnectedSensor.ActiveProgramChanging -= activeProgramChangingInvoker.ToEventHandler();
            sessionController.ConnectedSensor.ActiveProgramChanged -= activeProgramChangedInvoker.ToEventHandler();
            sessionController.ConnectedSensor.ModificationStateChanged -= new DomainModificationEventHandler(ConnectedSensor_ModificationStateChanged);
            sessionController.ConnectedSensor.Properties["Sensor.Core.ImagingSensor.CaptureEnabled"].Changed -= new EventHandler(updateDisableImageCapture);
        }

        /// <summary>
        /// Prepares the UI for a fresh connection. The sensor may switch programs by itself only in
        /// a monitoring view, and a calibration view stores image capture and turns it off. Program
        /// handlers are attached to the active program and the invokers subscribed, so later
        /// program switches move the handlers along. Menus, tool strips and capture captions are
        /// then refreshed, and any stored update result is shown last.
        /// </summary>
        protected virtual void SensorConnected(object sender, System.EventArgs args)
        {
            sessionController.ConnectedSensor.SensorCanChangeProgram = (activeView.ViewType == ViewType.Monitoring);
            sessionController.ConnectedSensor.Commit();

            if (activeView.ViewType == ViewType.Calibration)
            {
                nonCalibrationCaptureEnable = sessionController.ConnectedSensor.CaptureEnabled;
                sessionController.ConnectedSensor.CaptureEnabled = false;
                sessionController.ConnectedSensor.Commit();
            }
            if (cameraForm != null) cameraForm.Enabled = true;
            if (trackingForm != null) trackingForm.Enabled = true;
            if (ioForm != null) ioForm.Enabled = true;
            if (monitoringForm != null) monitoringForm.Enabled = true;
            if (viewerForm != null)
            {
                viewerForm.viewControl.Enabled = true;
                viewerForm.viewControl.Image = sessionController.ConnectedSensor.Image;
                viewerForm.viewControl.Overlay = null;
            }

            currentProgramChangedToDo(sessionController.ConnectedSensor.ActiveProgram);
            activeProgramChangingInvoker = new EventInvoker<ProgramEventHandler>(this, new ProgramEventHandler(currentProgramChanging));
            sessionController.ConnectedSensor.ActiveProgramChanging += activeProgramChangingInvoker.ToEventHandler();

            activeProgramChangedInvoker = new EventInvoker<ProgramEventHandler>(this, new ProgramEventHandler(currentProgramChanged));
            sessionController.ConnectedSensor.ActiveProgramChanged += activeProgramChangedInvoker.ToEventHandler();
            sessionController.ConnectedSensor.ModificationStateChanged += new DomainModificationEventHandler(ConnectedSensor_ModificationStateChanged);
            sessionController.ConnectedSensor.Properties["Sensor.Core.ImagingSensor.CaptureEnabled"].Changed += new EventHandler(updateDisableImageCapture);

            updateMenu();
            updateToolStripsEnabled();
            updateDisableImageCapture();

            checkUpdateErrorCode();
        }

        /// <summary>
        /// Sensor modification drives the title asterisk and whether saving device settings is
        /// enabled.
        /// </summary>
        void ConnectedSensor_ModificationStateChanged(object sender, DomainModificationEventArgs e)
        {
            updateUiTitleAndStatusBar();
            updateDeviceMenu();
        }

        /// <summary>
        /// Entering or leaving live video changes which menu entries and buttons are allowed, so
        /// both are recomputed.
        /// </summary>
        protected void LiveVideoEnabled(object sender, System.EventArgs args)
        {
            updateMenu();
            updateToolStripsEnabled();
        }

        protected void LiveVideoDisabled(object sender, System.EventArgs args)
        {
            updateMenu();
            updateToolStripsEnabled();
        }

        /// <summary>
        /// When a test started here optimizes its pattern first, the open progress dialog is
        /// retitled; ProgramPreBuildComplete sets the full-test title again.
        /// </summary>
        protected void ProgramPreBuildStarted(object sender, EventArgs args)
        {
            Sensor.Model.Program program = sender as Sensor.Model.Program;
            if (program != null && program.TestStartedByMe && bar.Created)
                bar.Text = Properties.Resources.PatternOptimization;
        }

        protected void ProgramPreBuildComplete(object sender, EventArgs args)
        {
            if (bar.Created) bar.Text = Properties.Resources.TestAll;
        }

        /// <summary>
        /// Function-level counterpart: the dialog is retitled during pattern optimization, and
        /// FunctionPreBuildComplete restores the single-test title.
        /// </summary>
        protected void FunctionPreBuildStarted(object sender, FunctionEventArgs args)
        {
            Function function = sender as Function;
            if (function != null && function.TestStartedByMe && bar.Created)
                bar.Text = Properties.Resources.PatternOptimization;
        }

        protected void FunctionPreBuildComplete(object sender, FunctionEventArgs args)
        {
            if (bar.Created) bar.Text = Properties.Resources.SingleTest;
        }

        private void currentProgramChanging(object sender, ProgramEventArgs args)
        {
            SessionTrace.Source.TraceInformation("Program changing from: {0}", args.Program);
            currentProgramChangingToDo(args.Program);
        }

        /// <summary>
        /// Removes every handler that currentProgramChangedToDo adds to the given program, plus the
        /// function-level handlers on the active program's tracking function. The two methods must
        /// stay in step; a handler added in one but not removed in the other would keep firing for
        /// a program that is no longer shown.
        /// </summary>
        private void currentProgramChangingToDo(Sensor.Model.Program program)
        {
            program.CycleStarted -= ProgramCycleStarted;
            program.CycleCompleted -= ProgramCycleComplete;
            program.PreBuildStarted -= ProgramPreBuildStarted;
            program.PreBuildCompleted -= ProgramPreBuildComplete;
            program.TrackingChanging -= trackingChanging;
            program.TrackingChanged -= trackingChanged;
            program.FunctionRemoved -= functionRemoved;
            program.ModificationStateChanged -= program_ModificationStateChanged;

            if (sessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
            {
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted -= FunctionCycleComplete;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleStarted -= FunctionCycleStarted;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.PreBuildStarted -= FunctionPreBuildStarted;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.PreBuildCompleted -= FunctionPreBuildComplete;
            }
        }

        /// <summary>
        /// The overlay is cleared before the new program is hooked up.
        /// </summary>
        private void currentProgramChanged(object sender, ProgramEventArgs args)
        {
            SessionTrace.Source.TraceInformation("Program changed to: {0}", args.Program);
            viewerForm.viewControl.Overlay = null;
            currentProgramChangedToDo(args.Program);
        }

        /// <summary>
        /// Attaches cycle, pre-build, tracking, removal and modification handlers to the program,
        /// plus the function-level handlers to the active program's tracking function. If the
        /// current dock panel is shown (neither Hidden nor Unknown), its activation handler runs
        /// again so it refreshes for the new program.
        /// </summary>
        private void currentProgramChangedToDo(Sensor.Model.Program program)
        {
            program.TrackingChanged += trackingChanged;
            program.TrackingChanging += trackingChanging;
            program.CycleStarted += ProgramCycleStarted;
            program.CycleCompleted += ProgramCycleComplete;
            program.PreBuildStarted += ProgramPreBuildStarted;
            program.PreBuildCompleted += ProgramPreBuildComplete;
            program.FunctionRemoved += functionRemoved;
            program.ModificationStateChanged += program_ModificationStateChanged;

            if (sessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
            {
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted += FunctionCycleComplete;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleStarted += FunctionCycleStarted;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.PreBuildStarted += FunctionPreBuildStarted;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.PreBuildCompleted += FunctionPreBuildComplete;
            }

            if (uiController.CurrentDockPanel != null && uiController.CurrentDockPanel.DockState != DockState.Hidden &&
                uiController.CurrentDockPanel.DockState != DockState.Unknown)
                uiController.CurrentDockPanel.DockContent_Activated();

            updateUiTitleAndStatusBar();
        }

        /// <summary>
        /// Program modification drives the title asterisk and the save-to-device entry, so both are
        /// refreshed.
        /// </summary>
        void program_ModificationStateChanged(object sender, DomainModificationEventArgs e)
        {
            updateUiTitleAndStatusBar();
            updateFileMenu();
        }

        /// <summary>
        /// Detaches handlers from the tracking function about to be replaced; trackingChanged
        /// attaches them to the new one.
        /// </summary>
        private void trackingChanging(object sender, FunctionEventArgs args)
        {
            if (!sessionController.IsOnline) return;
            if (sessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
            {
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted -= FunctionCycleComplete;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleStarted -= FunctionCycleStarted;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.PreBuildStarted -= FunctionPreBuildStarted;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.PreBuildCompleted -= FunctionPreBuildComplete;
            }
        }

        /// <summary>
        /// A new ZeroTracking function starts a test cycle at once. Any other change, when the
        /// program already has functions, shows an information box that the user can suppress; the
        /// TrackingChanging key identifies that choice under the registry prefix set in the
        /// constructor. If a tracking function now exists, it is selected while the tracking window
        /// is visible, and the function handlers are attached.
        /// </summary>
        private void trackingChanged(object sender, FunctionEventArgs args)
        {
            if (!sessionController.IsOnline) return;
            if (sessionController.ConnectedSensor.ActiveProgram.TrackingFunction is ZeroTracking)
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.StartTestCycle();
            else if (sessionController.ConnectedSensor.ActiveProgram.Functions.Count > 0)
                MessageBoxCheck.Show(this, "TrackingChanging", Properties.Resources.TrackingChanging, Properties.Resources.TrackingChangingTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, DialogResult.None, 0);

            if (sessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
            {
                SessionTrace.Source.TraceInformation("Tracking enabled.");
                if (!trackingForm.IsHidden)
                {
                    SessionTrace.Source.TraceInformation("Selecting Tracking function.");
                    sessionController.SelectedFunction = sessionController.ConnectedSensor.ActiveProgram.TrackingFunction;
                }
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleCompleted += FunctionCycleComplete;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.CycleStarted += FunctionCycleStarted;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.PreBuildStarted += FunctionPreBuildStarted;
                sessionController.ConnectedSensor.ActiveProgram.TrackingFunction.PreBuildCompleted += FunctionPreBuildComplete;
            }
            else
            {
                SessionTrace.Source.TraceInformation("Tracking disabled.");
            }
        }

        private void functionRemoved(object sender, FunctionEventArgs args)
        {

        }
        #endregion
        #endregion

        #region View
        /// <summary>
        /// Loads built-in views from the Views folder beside the executable first, then user views
        /// from viewDirectory; a missing or unreadable folder is skipped silently. Because built-in
        /// views come first, defaultView comes from the first built-in view that loads, if any. A
        /// user view whose name is already taken is rejected by the dictionary, and the rejection
        /// is only logged.
        /// </summary>
        private void LoadViewList()
        {
            string[] vFiles;

            try
            {
                string exeDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Views");

                vFiles = Directory.GetFiles(exeDirectory, "*.svx");
                foreach (string vFile in vFiles)
                    LoadAndAddView(vFile, false);
            }
            catch { }

            try
            {
                vFiles = Directory.GetFiles(viewDirectory, "*.svx");
                foreach (string vFile in vFiles)
                    LoadAndAddView(vFile, true);
            }
            catch { }
        }

        /// <summary>
        /// Load failures and add failures are logged separately; either way the view is left out of
        /// the list and startup continues. showType appends a calibration or monitoring tag to the
        /// menu text, and is set for user views.
        /// </summary>
        private void LoadAndAddView(string svxFile, bool showType)
        {
            try
            {
                Sensor.Forms.Views.View view = Sensor.Forms.Views.View.Load(svxFile);
                try
                {
                    if (defaultView == string.Empty) defaultView = view.Name;
                    addView(view, showType);
                }
                catch (Exception exAdd)
                {
                    SessionTrace.Source.TraceInformation("Exception while adding view: {0}", exAdd.ToString());
                }
            }
            catch (Exception ex)
            {
                SessionTrace.Source.TraceInformation("Exception while loading view: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Compares the stored persist string with each dock form's full type name and returns that
        /// existing instance, or null when no dock form matches.
        /// </summary>
        private IDockContent GetContentFromPersistString(string persistString)
        {
            foreach (DockContent content in dockForms)
                if (persistString == content.GetType().ToString())
                    return content;

            return null;
        }

        /// <summary>
        /// For switching between the different views.
        /// </summary>
        private void setActiveView(string viewname)
        {
            // Re-reads the view file on every switch, so the layout comes from disk rather than
            // from the previous in-memory object. An unknown name, an unreadable file or a
            // cancelled monitoring prompt leaves the current view as it is.
            if (!viewList.ContainsKey(viewname)) return;
            Sensor.Forms.Views.View view;
            try
            {
                view = Sensor.Forms.Views.View.Load(viewList[viewname]);
                if (view.ViewType == ViewType.Monitoring && !SwitchToMonitoringTest()) return;
            }
            catch { return; }

            sessionController.SelectedFunction = null; // deactivate function to be able to change layout in cases where no sensor is connected
            // activeView still refers to the previous view while the capture and lighting changes
            // below are decided. Entering calibration saves and disables capturing, clears the
            // result history, and copies shutter and lighting from the calibration program if
            // there is one. Leaving calibration restores capturing and copies those values from
            // the active program.
            if (loadDockPanelView(view))
            {
                if (sessionController.IsOnline)
                {
                    if (activeView.ViewType != ViewType.Calibration && view.ViewType == ViewType.Calibration) // switching into calibration mode
                    {
                        nonCalibrationCaptureEnable = sessionController.ConnectedSensor.CaptureEnabled;
                        sessionController.ConnectedSensor.CaptureEnabled = false;
                        resultsForm.resultControl.Menu_ClearHistory();
                        if (sessionController.ConnectedSensor.CalibrationProgram != null)
                        {
                            sessionController.ConnectedSensor.Shutter = sessionController.ConnectedSensor.CalibrationProgram.Shutter;
                            sessionController.ConnectedSensor.LightingMode = sessionController.ConnectedSensor.CalibrationProgram.LightingMode;
                            sessionController.ConnectedSensor.ActiveLightingMask = sessionController.ConnectedSensor.CalibrationProgram.ActiveLightingMask;
                            sessionController.ConnectedSensor.CommitAsync();
                        }
                    }
                    else if (activeView.ViewType == ViewType.Calibration && view.ViewType != ViewType.Calibration) // switching from calibration mode
                    {
                        sessionController.ConnectedSensor.CaptureEnabled = nonCalibrationCaptureEnable;
                        resultsForm.resultControl.Menu_ClearHistory();
                        sessionController.ConnectedSensor.Shutter = sessionController.ConnectedSensor.ActiveProgram.Shutter;
                        sessionController.ConnectedSensor.LightingMode = sessionController.ConnectedSensor.ActiveProgram.LightingMode;
                        sessionController.ConnectedSensor.ActiveLightingMask = sessionController.ConnectedSensor.ActiveProgram.ActiveLightingMask;
                        sessionController.ConnectedSensor.CommitAsync();
                    }
                }

                // The new view becomes active only after its layout has loaded. The update calls
                // that follow read activeView, so this assignment has to come first.
                activeView = view;
                uiController.CurrentViewType = view.ViewType;

                updateMenu();
                updateForms();
                updateToolStrips();
                updateToolStripsEnabled();
                setDocSizes();
                // The sensor may change programs on its own only in a monitoring view; the flag is
                // committed only when it differs from the current value.
                if (sessionController.IsOnline)
                {
                    bool monitoring = activeView.ViewType == ViewType.Monitoring;
                    if (sessionController.ConnectedSensor.SensorCanChangeProgram != monitoring)
                    {
                        sessionController.ConnectedSensor.SensorCanChangeProgram = monitoring;
                        sessionController.ConnectedSensor.CommitAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Before entering a monitoring view, an admin-level user with an unsaved program may save
        /// it, discard it or cancel the switch. Lower levels, and sessions without a sensor, switch
        /// without being asked.
        /// </summary>
        protected bool SwitchToMonitoringTest()
        {
            if (sessionController.ConnectedSensor == null)
                return true;
            else
            {
                if (sessionController.ConnectedSensor.ActiveProgram.IsModified &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin)
                {
                    switch (MessageBox.Show(
                        String.Format(Properties.Resources.SwitchToMonitoringQuestion, sessionController.ConnectedSensor.ActiveProgram.Name),
                        Properties.Resources.SwitchToMonitoringTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        case DialogResult.Yes:
                            commandController.SaveActiveProgram();
                            break;
                        case DialogResult.No:
                            break;
                        case DialogResult.Cancel:
                            return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Rebuilds the top tool strip area from the active view's ToolStripData. LocationChanged
        /// is detached while strips are removed and rejoined, so layout moves made here are not
        /// written back into the data.
        /// </summary>
        private void updateToolStrips()
        {
            foreach (ToolStrip toolStrip in topToolStripPanel.Controls)
                toolStrip.LocationChanged -= toolStrip_LocationChanged;

            topToolStripPanel.Controls.Clear();

            foreach (ToolStrip toolStrip in topToolStripPanel.Controls)
                toolStrip.Location = new Point(0, 0); // if the toolStrip is on the same row and "left" of another toolStrip; this behaviour causes problems

            // A view without tool strip data shows only the menu strip.
            if (activeView.ToolStripList == null)
                topToolStripPanel.Join(menuStrip, new Point(0, 0));
            else
            {
                // Tags are cleared first so that strips not listed in this view carry no data left
                // over from a previous view.
                foreach (ToolStrip ts in toolStripList)
                    ts.Tag = null;

                // Sorting by stored location before joining lets the panel place strips in row and
                // column order. Items are joined with display style None first; the real style and
                // preferred width are applied once every strip is in place.
                activeView.ToolStripList.Sort(new ToolStripDataLocationComparer());
                foreach (ToolStripData tsd in activeView.ToolStripList)
                    // search matching toolstrip
                {
                    // FindToolStrip looks a strip up by its Name, and data naming no existing
                    // strip is skipped. Hidden entries still get their data as Tag, so the context
                    // menu can show them unchecked and turn them on later.
                    ToolStrip ts = ToolStripManager.FindToolStrip(tsd.Name);
                    if (ts == null) continue;
                    if (tsd.Visible)
                    {
                        foreach (ToolStripItem item in ts.Items)
                            item.DisplayStyle = ToolStripItemDisplayStyle.None;
                        topToolStripPanel.Join(ts, tsd.Location);
                    }
                    ts.Tag = tsd;
                }

                Point location = new Point(0, 0);
                foreach (ToolStrip ts in topToolStripPanel.Controls)
                {
                    ToolStripData tsd = ts.Tag as ToolStripData;
                    if (tsd == null) continue;

                    // None stands for the default and is shown as image and text.
                    ToolStripItemDisplayStyle displayStyle =
                        tsd.DisplayStyle == ToolStripItemDisplayStyle.None ? ToolStripItemDisplayStyle.ImageAndText : tsd.DisplayStyle;

                    foreach (ToolStripItem tsi in ts.Items)
                        tsi.DisplayStyle = displayStyle;
                    // Mono keeps the strip at the width it had before the change.
                    ts.Width = ts.GetPreferredSize(Size.Empty).Width;
                    // Location is set again after the width change so the strip ends up at its
                    // stored position.
                    ts.Location = tsd.Location;
                }

                // If no strip ended up visible, the menu strip is joined anyway so the menus stay
                // reachable.
                if (topToolStripPanel.Controls.Count == 0)
                    topToolStripPanel.Join(menuStrip, new Point(0, 0));
            }
            foreach (ToolStrip toolStrip in topToolStripPanel.Controls)
                toolStrip.LocationChanged += toolStrip_LocationChanged;

            updateToolStripContextMenu();
        }

        /// <summary>
        /// Decides which tool strip buttons are usable from view type, live-video mode and user
        /// level. Example: a user at level 30 in a standard view gets capture, live video and test
        /// all, but not loading or saving images or disabling capture, which need admin level. In
        /// live video only the live-video button stays enabled, and it is checked. A monitoring
        /// view or no sensor turns everything off.
        /// </summary>
        private void updateToolStripsEnabled()
        {
            bool monitoring = activeView.ViewType == ViewType.Monitoring;
            bool calibration = activeView.ViewType == ViewType.Calibration;
            bool handleVisible = false;
            bool testVisible = false;
            bool disableCaptureVisible = false;
            bool liveVideoVisible = false;
            bool captureVisible = false;
            bool liveVideoChecked = false;
            bool imageVisible = false;
            if (sessionController == null)
            {
                // The SessionController stopped working
                foreach (ToolStripItem btn in connectToolStrip.Items) btn.Enabled = false;
            }
            else if (sessionController.ConnectedSensor != null)
            {
                if (sessionController.IsLiveVideo)
                {
                    captureVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    liveVideoVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    liveVideoChecked = true;
                }
                else if (monitoring)
                {
                    // no image tools in monitoring view
                }
                else if (calibration)
                {
                    captureVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    handleVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    liveVideoVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    imageVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                }
                else // standard view
                {
                    captureVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    handleVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    testVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    disableCaptureVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                    liveVideoVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                    imageVisible = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                }
            }

            // Whole-strip settings are applied first; the individual buttons below then override
            // items that share a strip, such as the capture button inside the capture strip.
            foreach (ToolStripItem btn in captureImageToolStrip.Items) btn.Enabled = captureVisible;
            foreach (ToolStripItem btn in imageToolStrip.Items) btn.Enabled = imageVisible;
            liveVideoToolStripButton.Enabled = liveVideoVisible;
            captureImageToolStripButton.Enabled = handleVisible;
            testAllToolStripButton.Enabled = testVisible;
            disableImageCapturingToolStripButton.Enabled = disableCaptureVisible;
            liveVideoToolStripButton.Checked = liveVideoChecked;
        }

        /// <summary>
        /// Detaches every content from the panel; the loop repeats because each detach shrinks
        /// Contents. All dock areas are then opened so the stored layout can put each window
        /// anywhere, and the layout file is loaded. On failure an error is shown, the Windows menu
        /// is refreshed and false is returned, so setActiveView keeps the previous view.
        /// updateForms narrows the dock areas again after a successful switch.
        /// </summary>
        private bool loadDockPanelView(Sensor.Forms.Views.View view)
        {
            dockPanel.SuspendLayout();
            while (dockPanel.Contents.Count > 0) dockPanel.Contents[0].DockHandler.DockPanel = null;

            foreach (DockContent dockForm in dockForms)
                dockForm.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document | DockAreas.Float;

            bool success = true;
            try
            {
                dockPanel.LoadFromXml(view.Dpxfile, deserializeDockContent);
            }
            catch
            {
                ErrorBox.Show(this, Properties.Resources.ViewLoadError);
                updateWindowMenu();
                success = false;
            }
            dockPanel.ResumeLayout();
            return success;
        }

        /// <summary>
        /// The menu check follows the actual visibility; saveSettings stores it on close.
        /// </summary>
        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            statusBar.Visible = !statusBar.Visible;
            statusBarToolStripMenuItem.Checked = statusBar.Visible;
        }

        /// <summary>
        /// Writes a strip's new position back into its ToolStripData, which belongs to the active
        /// view, so Save View stores it.
        /// </summary>
        private void toolStrip_LocationChanged(object sender, EventArgs e)
        {
            ToolStrip toolStrip = sender as ToolStrip;
            if (toolStrip == null) return;
            ToolStripData tsd = toolStrip.Tag as ToolStripData;
            if (tsd == null) return;
            tsd.Location = toolStrip.Location;
        }

        private void captureImageToolStripButton_Click(object sender, EventArgs e)
        {
            ToolStrip focus = captureImageToolStripButton.GetCurrentParent();
            if (focus != null)  // put focus on the containing toolstrip instead of the button
                focus.Focus();
            imageController.CaptureImage();
        }

        /// <summary>
        /// Shows or hides the strip stored in the clicked item's Tag; the item's Checked state
        /// tracks the strip's visibility. A strip with no data in this view gets new data at (0,0),
        /// visible, with image and text, and the strips are rebuilt. Checked is then forced to
        /// false so that the code below joins the strip and ends with both Checked and Visible
        /// true.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem item = sender as System.Windows.Forms.ToolStripMenuItem;
            if (item == null) return;
            ToolStrip toolStrip = item.Tag as ToolStrip;
            if (toolStrip == null) return;
            ToolStripData tsd = toolStrip.Tag as ToolStripData;
            if (tsd == null)
            {
                tsd = new ToolStripData(toolStrip.Name, new Point(0, 0), true);
                tsd.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                toolStrip.Tag = tsd;
                if (activeView.ToolStripList != null) activeView.ToolStripList.Add(tsd);
                updateToolStrips();
                item.Checked = false;
            }
            // Checked means visible. A click on a checked item removes the strip and stops
            // tracking its location; a click on an unchecked item joins the strip at its stored
            // location.
            if (item.Checked)
            {
                toolStrip.LocationChanged -= toolStrip_LocationChanged;
                topToolStripPanel.Controls.Remove(toolStrip);
            }
            else
                if (tsd != null)
                {
                    topToolStripPanel.Join(toolStrip, tsd.Location);
                    toolStrip.LocationChanged += toolStrip_LocationChanged;
                }
            item.Checked = !item.Checked;
            if (tsd != null) tsd.Visible = item.Checked;
        }

        /// <summary>
        /// Display-style choices change the data of the strip the context menu was opened on, then
        /// rebuild all strips to apply the change.
        /// </summary>
        private void iconAndTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripData toolStrip = determineToolStripData(toolStripContextMenuStrip.Tag);
            if (toolStrip == null) return;
            toolStrip.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            updateToolStrips();
        }

        private void iconToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripData toolStrip = determineToolStripData(toolStripContextMenuStrip.Tag);
            if (toolStrip == null) return;
            toolStrip.DisplayStyle = ToolStripItemDisplayStyle.Image;
            updateToolStrips();
        }

        private void textToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripData toolStrip = determineToolStripData(toolStripContextMenuStrip.Tag);
            if (toolStrip == null) return;
            toolStrip.DisplayStyle = ToolStripItemDisplayStyle.Text;
            updateToolStrips();
        }

        /// <summary>
        /// Returns null when the stored source is not a tool strip or the strip has no data in the
        /// current view.
        /// </summary>
        private ToolStripData determineToolStripData(object ts)
        {
            ToolStrip toolStrip = ts as ToolStrip;
            if (toolStrip == null) return null;
            return toolStrip.Tag as ToolStripData;
        }

        /// <summary>
        /// Remembers the control the menu was opened on in the menu's Tag, for the display-style
        /// handlers. When opened on the panel background rather than a strip, the display-style
        /// submenu is disabled. Otherwise its check marks show the strip's current style, with None
        /// counted as image and text.
        /// </summary>
        private void toolStripContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            toolStripContextMenuStrip.Tag = toolStripContextMenuStrip.SourceControl;
            ToolStrip ts = toolStripContextMenuStrip.SourceControl as ToolStrip;
            if (ts == null)
            {
                showContextToolStripMenuItem.Enabled = false;
                return;
            }
            else
                showContextToolStripMenuItem.Enabled = true;

            ToolStripData toolStrip = ts.Tag as ToolStripData;
            if (toolStrip == null) return;
            ToolStripItemDisplayStyle displayStyle =
                toolStrip.DisplayStyle == ToolStripItemDisplayStyle.None ? ToolStripItemDisplayStyle.ImageAndText : toolStrip.DisplayStyle;
            iconAndTextContextToolStripMenuItem.Checked = (displayStyle == ToolStripItemDisplayStyle.ImageAndText);
            iconContextToolStripMenuItem.Checked = (displayStyle == ToolStripItemDisplayStyle.Image);
            textContextToolStripMenuItem.Checked = (displayStyle == ToolStripItemDisplayStyle.Text);
        }

        private void disableImageCapturingToolStripButton_Click(object sender, EventArgs e)
        {
            ToolStrip focus = disableImageCapturingToolStripButton.GetCurrentParent();
            if (focus != null)  // put focus on the containing toolstrip instead of the button
                focus.Focus();
            changeImageCapturing();
        }

        private void liveVideoToolStripButton_Click(object sender, EventArgs e)
        {
            ToolStrip focus = liveVideoToolStripButton.GetCurrentParent();
            if (focus != null)  // put focus on the containing toolstrip instead of the button
                focus.Focus();
            toggleLiveVideo();
        }

        private void loadImageToolStripButton_Click(object sender, EventArgs e)
        {
            ToolStrip focus = loadImageToolStripButton.GetCurrentParent();
            if (focus != null)  // put focus on the containing toolstrip instead of the button
                focus.Focus();
            imageController.LoadImage();
        }

        private void saveImageToolStripButton_Click(object sender, EventArgs e)
        {
            ToolStrip focus = saveImageToolStripButton.GetCurrentParent();
            if (focus != null)  // put focus on the containing toolstrip instead of the button
                focus.Focus();
            imageController.SaveImage();
        }

        /// <summary>
        /// Starts a full test of the active program. Nothing starts when no sensor is connected, or
        /// when the tracking function is a correlation without a taught pattern.
        /// </summary>
        private void testAllToolStripButton_Click(object sender, EventArgs e)
        {
            ToolStrip focus = testAllToolStripButton.GetCurrentParent();
            if (focus != null)  // put focus on the containing toolstrip instead of the button
                focus.Focus();

            if (sessionController == null || sessionController.ConnectedSensor == null) return;
            if (sessionController.ConnectedSensor.ActiveProgram.HasTrackingFunction)
                if (!testCorrelationTest(sessionController.ConnectedSensor.ActiveProgram.TrackingFunction)) return;

            SessionTrace.Source.TraceInformation("Starting Test.");
            sessionController.ConnectedSensor.ActiveProgram.StartTestCycle();
        }
        #endregion

        #region Menu
        /// <summary>
        /// Every entry is off when no sensor is connected, in a monitoring view or during live
        /// video. Example at admin level with Programs.Count 3 and MaximumProgramCount 4: new, open
        /// and save-as-to-device are enabled; at 4 of 4 all three are off. Count 1 with a maximum
        /// of 1 still enables open, while save-as-to-device needs a maximum other than 1. Open from
        /// device needs only level 20. Save to device also needs a modified program, and set as
        /// startup needs a program that is not already the startup program.
        /// </summary>
        private void updateFileMenu()
        {
            bool newProgram;
            bool fromDevice;
            bool openFile;
            bool toDevice;
            bool toDeviceAs;
            bool save;
            bool setAsStartup;
            bool rename;
            bool monitoring = activeView.ViewType == ViewType.Monitoring;
            if (sessionController == null || sessionController.ConnectedSensor == null || monitoring || sessionController.IsLiveVideo)
            {
                newProgram = false;
                fromDevice = false;
                openFile = false;
                toDevice = false;
                toDeviceAs = false;
                save = false;
                setAsStartup = false;
                rename = false;
            }
            else
            {
                newProgram = (sessionController.ConnectedSensor.Programs.Count < sessionController.ConnectedSensor.MaximumProgramCount) &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                fromDevice = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelLimitedAdmin;
                openFile = (sessionController.ConnectedSensor.Programs.Count == 1 ||
                    sessionController.ConnectedSensor.Programs.Count < sessionController.ConnectedSensor.MaximumProgramCount) &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;

                toDevice = sessionController.ConnectedSensor.ActiveProgram.IsModified &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                toDeviceAs = sessionController.ConnectedSensor.MaximumProgramCount != 1 && newProgram &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                save = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                setAsStartup = sessionController.ConnectedSensor.StartupProgramKey != sessionController.ConnectedSensor.ActiveProgram.Key &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                rename = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
            }

            newToolStripMenuItem.Enabled = newProgram;
            openFromDeviceToolStripMenuItem.Enabled = fromDevice;
            openToolStripMenuItem.Enabled = openFile;
            saveToDeviceToolStripMenuItem.Enabled = toDevice;
            saveAsToDeviceToolStripMenuItem.Enabled = toDeviceAs;
            saveAsToolStripMenuItem.Enabled = save;
            setAsStartupToolStripMenuItem.Enabled = setAsStartup;
            renameToolStripMenuItem.Enabled = rename;
        }

        /// <summary>
        /// File actions recompute the file menu afterwards, because program count, modification
        /// state or startup state may have changed.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.CreateNewProgramWithSaveQuestion();
            updateFileMenu();
        }

        private void openFromDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.ActivateProgram();
            updateFileMenu();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.UploadToRAM();
            updateFileMenu();
        }

        private void saveToDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.SaveActiveProgram();
            updateFileMenu();
        }

        private void saveAsToDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.SaveActiveProgramAs();
            updateUiTitleAndStatusBar();
            updateFileMenu();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.DownloadProgram(sessionController.ConnectedSensor.ActiveProgramReference);
            updateFileMenu();
        }

        /// <summary>
        /// Makes the active program the one the sensor starts with and commits the change; the
        /// entry then disables itself because the keys now match.
        /// </summary>
        private void setAsStartupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sessionController.ConnectedSensor.StartupProgramKey = sessionController.ConnectedSensor.ActiveProgram.Key;
            sessionController.ConnectedSensor.Commit();
            updateFileMenu();
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.RenameActiveProgram();
            updateUiTitleAndStatusBar();
            updateFileMenu();
        }

        /// <summary>
        /// Close raises FormClosing, which runs QuitRequested and its save prompts.
        /// </summary>
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void subForm_DockStateChanged(object sender, EventArgs e)
        {
            updateWindowMenu();
        }

        #region viewMenu
        private void updateViewMenu()
        {
            if (!viewToolStripMenuItem.Visible) return; // on demand of automation no entry viewToolStripMenu in GUI

            // Live video locks the View menu. Otherwise the view items, recognized by a string
            // Tag, get a check on the active view, and editing and deleting follow the view's
            // permissions.
            if (sessionController == null || sessionController.IsLiveVideo)
            {
                viewToolStripMenuItem.Enabled = false;
            }
            else
            {
                viewToolStripMenuItem.Enabled = true;

                // set radiobuttons state for different views
                foreach (ToolStripItem item in viewToolStripMenuItem.DropDownItems)
                {
                    ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                    if (menuItem == null) continue;

                    string viewName = menuItem.Tag as string;
                    if (viewName == null) continue;

                    menuItem.Checked = (viewName == activeView.Name);
                }

                windowsToolStripMenuItem.Enabled = activeView.EditAllowed;
                saveViewToolStripMenuItem.Enabled = activeView.EditAllowed;
                deleteViewToolStripMenuItem.Enabled = activeView.DeleteAllowed;
                updateWindowMenu();
            }
        }
        #endregion

        /// <summary>
        /// Disables the whole tool strip context menu for views that cannot be edited, and disables
        /// entries for strips a view type does not use. Each strip entry is checked when its
        /// ToolStripData is visible; strips without data in this view show unchecked.
        /// </summary>
        private void updateToolStripContextMenu()
        {
            toolStripContextMenuStrip.Enabled = activeView.EditAllowed;
            switch (activeView.ViewType)
            {
                case ViewType.Monitoring:
                    captureImageContextToolStripMenuItem.Enabled = false;
                    testAllContextToolStripMenuItem.Enabled = false;
                    ImageContextToolStripMenuItem.Enabled = false;
                    break;
                case ViewType.Calibration:
                    captureImageContextToolStripMenuItem.Enabled = true;
                    testAllContextToolStripMenuItem.Enabled = false;
                    ImageContextToolStripMenuItem.Enabled = true;
                    break;
                default:
                    captureImageContextToolStripMenuItem.Enabled = true;
                    testAllContextToolStripMenuItem.Enabled = true;
                    ImageContextToolStripMenuItem.Enabled = true;
                    break;
            }
            foreach (ToolStripItem item in toolStripContextMenuStrip.Items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null) continue;
                ToolStrip toolStrip = menuItem.Tag as ToolStrip;
                if (toolStrip != null)
                {
                    ToolStripData tsd = toolStrip.Tag as ToolStripData;
                    if (tsd == null)
                    {
                        menuItem.Checked = false;
                        continue;
                    }
                    menuItem.Checked = tsd.Visible;
                }
                else
                    menuItem.Checked = false;
            }
        }

        /// <summary>
        /// Applies the view's edit permission to every dock window. Non-editable views hide the
        /// close button and forbid floating, and the tool strips lose their grips. End-user docking
        /// is also turned off when running on Mono.
        /// </summary>
        private void updateForms()
        {
            foreach (DockContent dockContent in dockForms)
            {
                if (dockContent.DockHandler != null)
                {
                    dockContent.CloseButtonVisible = activeView.EditAllowed;
                    dockContent.CloseButton = activeView.EditAllowed;
                    if (activeView.EditAllowed)
                        dockContent.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document | DockAreas.Float;
                    else
                        dockContent.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
                }
            }
            // The dock panel refuses end-user docking under Mono.
            bool onMono = Type.GetType("Mono.Runtime") != null;
            dockPanel.AllowEndUserDocking = activeView.EditAllowed && !onMono;
            dockPanel.AllowEndUserNestedDocking = activeView.EditAllowed && !onMono;
            foreach (ToolStrip ts in toolStripList)
                if (activeView.EditAllowed)
                    ts.GripStyle = ToolStripGripStyle.Visible;
                else
                    ts.GripStyle = ToolStripGripStyle.Hidden;
        }

        /// <summary>
        /// A window counts as open when its dock state is neither Unknown nor Hidden. Monitoring
        /// and calibration views limit which windows may be toggled: the monitoring window only in
        /// monitoring views, and the calibration window only in calibration views.
        /// </summary>
        private void updateWindowMenu()
        {
            cameraToolStripMenuItem.Checked = (cameraForm.DockState != DockState.Unknown && cameraForm.DockState != DockState.Hidden);
            trackingToolStripMenuItem.Checked = (trackingForm.DockState != DockState.Unknown && trackingForm.DockState != DockState.Hidden);
            functionsToolStripMenuItem.Checked = (functionsForm.DockState != DockState.Unknown && functionsForm.DockState != DockState.Hidden);
            inputOutputToolStripMenuItem.Checked = (ioForm.DockState != DockState.Unknown && ioForm.DockState != DockState.Hidden);
            cameraImageToolStripMenuItem.Checked = (viewerForm.DockState != DockState.Unknown && viewerForm.DockState != DockState.Hidden);
            resultsToolStripMenuItem.Checked = (resultsForm.DockState != DockState.Unknown && resultsForm.DockState != DockState.Hidden);
            monitoringToolStripMenuItem.Checked = (monitoringForm.DockState != DockState.Unknown && monitoringForm.DockState != DockState.Hidden);
            batchTestToolStripMenuItem.Checked = (batchTestForm.DockState != DockState.Unknown && batchTestForm.DockState != DockState.Hidden);
            calibrationToolStripMenuItem.Checked = (calibrationForm.DockState != DockState.Unknown && calibrationForm.DockState != DockState.Hidden);

            // en/disable some if monitoring and calibration view
            bool monitoring = uiController.CurrentViewType == ViewType.Monitoring;
            bool calibration = uiController.CurrentViewType == ViewType.Calibration;
            cameraToolStripMenuItem.Enabled = !monitoring;
            trackingToolStripMenuItem.Enabled = !monitoring && !calibration;
            functionsToolStripMenuItem.Enabled = !monitoring && !calibration;
            inputOutputToolStripMenuItem.Enabled = !monitoring && !calibration;
            monitoringToolStripMenuItem.Enabled = monitoring;
            batchTestToolStripMenuItem.Enabled = !monitoring && !calibration;
            calibrationToolStripMenuItem.Enabled = calibration;
        }

        /// <summary>
        /// View items carry the view name as Tag, which addView sets.
        /// </summary>
        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null) return;

            string viewName = menuItem.Tag as string;
            if (viewName == null) return;

            setActiveView(viewName);
        }

        /// <summary>
        /// Toggles the dock window stored in the clicked item's Tag. A hidden or never-shown window
        /// is reattached if needed and restored to its last visible dock state, or floated if it
        /// has none. An open window is activated, so it becomes its pane's active content, and then
        /// closed.
        /// </summary>
        private void windowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null) return;

            DockContent dockContent = menuItem.Tag as DockContent;
            if (dockContent == null)
                return;

            if (dockContent.DockPanel == null)
                dockContent.DockPanel = dockPanel;

            if (dockContent.DockState == DockState.Unknown || dockContent.DockState == DockState.Hidden)
            {
                if (dockContent.VisibleState == DockState.Unknown || dockContent.VisibleState == DockState.Hidden)
                    dockContent.DockState = DockState.Float;
                else
                    dockContent.DockState = dockContent.VisibleState;
            }
            else
            {
                dockContent.Activate();
                dockContent.Pane.CloseActiveContent();
            }
        }

        #region viewMenu
        /// <summary>
        /// The dialog gets the existing names and the current view. On OK the new view is listed,
        /// with its type tag, and switched to.
        /// </summary>
        private void addViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddView addVw = new AddView(viewList, activeView.Name, viewDirectory);
            DialogResult dialogResult = addVw.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                addView(addVw.NewView, true);
                setActiveView(addVw.NewView.Name);
            }
        }

        /// <summary>
        /// File errors are reported, but the view is still dropped from the menu and the
        /// dictionary, and the default view is shown afterwards.
        /// </summary>
        private void deleteViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!activeView.DeleteAllowed) return;
            DialogResult delVw = MessageBox.Show(Properties.Resources.DeleteViewQuestion, Properties.Resources.DeleteViewTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (delVw != DialogResult.Yes) return;

            try
            {
                File.Delete(activeView.Dpxfile);
                activeView.DeleteSvxFile();
            }
            catch
            {
                ErrorBox.Show(this, Properties.Resources.DeleteViewError);
            }
            foreach (ToolStripItem item in viewToolStripMenuItem.DropDownItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null) continue;

                string viewName = menuItem.Tag as string;
                if (viewName == null) continue;

                if (viewName == activeView.Name)
                {
                    viewToolStripMenuItem.DropDownItems.Remove(menuItem);
                    break;
                }
            }
            viewList.Remove(activeView.Name);
            setActiveView(defaultView);
        }

        /// <summary>
        /// Saves the current dock layout and the view's own data, including tool strip positions,
        /// over the active view's files.
        /// </summary>
        private void saveViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!activeView.EditAllowed) return;

            try
            {
                dockPanel.SaveAsXml(activeView.Dpxfile);
                activeView.SaveXml();
            }
            catch
            {
                ErrorBox.Show(this, Properties.Resources.SaveViewError);
            }
        }

        /// <summary>
        /// Turns the active view into a user view saved under the new name in viewDirectory.
        /// Offline and online views become UserDefined, while calibration and monitoring views keep
        /// their type. The German name is cleared, and the copy may be edited and deleted.
        /// </summary>
        private void saveViewAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewSaveAsForm saveAs = new ViewSaveAsForm(viewList, viewDirectory);
            DialogResult dialogResult = saveAs.ShowDialog();
            if (dialogResult != DialogResult.OK) return;

            activeView.NameDE = null;
            activeView.NameEN = saveAs.ViewName;
            activeView.Svxfile = Path.Combine(viewDirectory, saveAs.ViewName + ".svx");
            switch (activeView.ViewType)
            {
                case ViewType.Offline:
                case ViewType.Online:
                    activeView.ViewType = ViewType.UserDefined;
                    break;
            }

            activeView.DeleteAllowed = true;
            activeView.EditAllowed = true;
            try
            {
                dockPanel.SaveAsXml(activeView.Dpxfile);
                activeView.SaveXml();
                addView(activeView, true);
            }
            catch
            {
                ErrorBox.Show(this, Properties.Resources.SaveViewError);
            }

            updateViewMenu();
            updateToolStripContextMenu();
        }

        /// <summary>
        /// Registers the view name and file, then inserts a menu item at index viewList.Count − 1.
        /// This keeps view items at the top of the View menu in load order, above the separator and
        /// the fixed entries; for example, the third view goes to index 2. A duplicate name makes
        /// Dictionary.Add throw before any menu item is created.
        /// </summary>
        private void addView(Sensor.Forms.Views.View view, bool showType)
        {
            viewList.Add(view.Name, view.getSvxFile());
            ToolStripMenuItem viewItem = new ToolStripMenuItem(view.Name);
            if (showType)
            {
                switch (view.ViewType)
                {
                    case ViewType.Calibration:
                        viewItem.Text = viewItem.Text + " (" + Properties.Resources.TypeCalibration + ")";
                        break;
                    case ViewType.Monitoring:
                        viewItem.Text = viewItem.Text + " (" + Properties.Resources.TypeMonitoring + ")";
                        break;
                }
            }
            viewItem.Tag = view.Name;
            viewItem.Click += viewToolStripMenuItem_Click;
            viewToolStripMenuItem.DropDownItems.Insert(viewList.Count - 1, viewItem); //vor den negativen Aktivitäten einfügen
        }
        #endregion

        #region deviceMenu
        /// <summary>
        /// Opens the device information dialog; nothing happens without a connected sensor.
        /// </summary>
        private void deviceInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sessionController == null || sessionController.ConnectedSensor == null) return;

            DeviceInfoForm deviceInfo = new DeviceInfoForm(sessionController);
            deviceInfo.ShowDialog();
        }

        private void processCommunicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sessionController.ConnectedSensor == null) return;
            Sensor.Forms.ProcessCommunication.ProcessCommunicationForm frmProcessCommunication =
                new Sensor.Forms.ProcessCommunication.ProcessCommunicationForm(sessionController.ConnectedSensor, commandController, connectToolStrip);
            frmProcessCommunication.ShowDialog();
        }

        private void saveDeviceSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.SaveGlobalSettings();
        }

        private void manageProgramsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProgramManager pm = new ProgramManager(sessionController, commandController);
            pm.ShowDialog();
            // Managing programs can change program count and the active program, so the file menu
            // is recomputed.
            updateFileMenu();
        }

        /// <summary>
        /// The output mode entries set the sensor's IO mode, commit it, and refresh the check marks
        /// in the device menu.
        /// </summary>
        private void defectTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sessionController.ConnectedSensor.IOMode = SensorGlobal.IOModeType.DefectCode;
            sessionController.ConnectedSensor.Commit();
            updateDeviceMenu();
        }

        private void positionAnalogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sessionController.ConnectedSensor.IOMode = SensorGlobal.IOModeType.AnalogOutput;
            sessionController.ConnectedSensor.Commit();
            updateDeviceMenu();
        }

        /// <summary>
        /// The keypad entries set KeypadEnabled, commit it, and refresh the check marks in the
        /// device menu.
        /// </summary>
        private void enableKeypadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sessionController.ConnectedSensor.KeypadEnabled = true;
            sessionController.ConnectedSensor.Commit();
            updateDeviceMenu();
        }

        private void disableKeypadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sessionController.ConnectedSensor.KeypadEnabled = false;
            sessionController.ConnectedSensor.Commit();
            updateDeviceMenu();
        }

        private void digitalIOSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReadyOutputForm readyOutputForm = new ReadyOutputForm(sessionController);
            readyOutputForm.ShowDialog();
        }

        /// <summary>
        /// Copies the sensor's IPv4 settings into the dialog and commits the dialog's values on OK.
        /// If SaveIPSettings succeeds, the user may choose to reboot.
        /// </summary>
        private void networkSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sessionController == null || sessionController.ConnectedSensor == null) return;

            NetworkSettingsForm networkSettingsForm = new NetworkSettingsForm();
            networkSettingsForm.Ipv4ConfigurationType = sessionController.ConnectedSensor.IPv4ConfigConfigurationType;
            networkSettingsForm.IpAddress = sessionController.ConnectedSensor.IPv4ConfigAddress;
            networkSettingsForm.Subnetmask = sessionController.ConnectedSensor.IPv4ConfigSubnetMask;
            networkSettingsForm.Gateway = sessionController.ConnectedSensor.IPv4ConfigGateway;
            networkSettingsForm.DNSserver = sessionController.ConnectedSensor.IPv4ConfigDNSServer;
            networkSettingsForm.SupportedConfigurationTypes = sessionController.ConnectedSensor.IPv4SupportedConfigurationTypes;
            networkSettingsForm.UserLevel = sessionController.ConnectedSensor.CurrentUserLevel;

            networkSettingsForm.ShowDialog();
            if (networkSettingsForm.DialogResult == DialogResult.OK)
            {
                sessionController.ConnectedSensor.IPv4ConfigConfigurationType = networkSettingsForm.Ipv4ConfigurationType;
                sessionController.ConnectedSensor.IPv4ConfigAddress = networkSettingsForm.IpAddress;
                sessionController.ConnectedSensor.IPv4ConfigSubnetMask = networkSettingsForm.Subnetmask;
                sessionController.ConnectedSensor.IPv4ConfigGateway = networkSettingsForm.Gateway;
                sessionController.ConnectedSensor.IPv4ConfigDNSServer = networkSettingsForm.DNSserver;
                sessionController.ConnectedSensor.Commit();
                if (commandController.SaveIPSettings())
                {
                    DialogResult DRresult = MessageBox.Show(Properties.Resources.RebootQuestion,
                        Properties.Resources.RebootTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (DRresult == DialogResult.Yes)
                    {
                        // RebootOnDisconnect prepares the reboot and its result says whether
                        // reconnection is enabled; the connection is then closed. If disconnecting
                        // fails, the message shown depends on that result.
                        bool enableReconnect = commandController.RebootOnDisconnect();
                        bool disconnectResult = connectToolStrip.Disconnect();
                        if (!disconnectResult)
                        {
                            if (enableReconnect)
                                // InvalidRequest: disables the reconnect at the commandController. This happens when setting virtualCaptureDevice IP
                                InformationBox.Show(this, Properties.Resources.NoDisconnect);
                            else
                                InformationBox.Show(this, Properties.Resources.NoDisconnectNoReboot);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the properties dialog changes the sensor name, the title and the connected
        /// device's entry in the connect tool strip are updated with it.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sessionController.ConnectedSensor == null) return;
            DevicePropertiesForm devProperties = new DevicePropertiesForm(sessionController.ConnectedSensor);
            if (devProperties.ShowDialog() == DialogResult.OK)
            {
                updateUiTitleAndStatusBar();
                if (connectToolStrip.ConnectedDeviceItem != null)
                {
                    Device dev = connectToolStrip.ConnectedDeviceItem.Tag as Device;
                    if (dev != null)
                    {
                        dev.DynamicName = sessionController.ConnectedSensor.Name;
                        connectToolStrip.ConnectedDeviceItem.Text = dev.ToString();
                        connectToolStrip.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// The dialog may change the current user's data, so the status bar user label is refreshed
        /// afterwards.
        /// </summary>
        private void changeLoginPasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sessionController.ConnectedSensor == null) return;

            ChangePasswordForm form = new ChangePasswordForm(commandController);
            form.ShowDialog();
            updateUiTitleAndStatusBar();
        }

        /// <summary>
        /// A new login changes the user level, so the title and every level-dependent menu and
        /// button are refreshed.
        /// </summary>
        private void loginAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.Authenticate();
            updateUiTitleAndStatusBar();
            updateDeviceMenu();
            updateFileMenu();
            updateImageMenu();
            updateToolStripsEnabled();
        }

        /// <summary>
        /// Builds the device menu from connection, view and user level. A monitoring view allows
        /// only device information, login and saving modified settings, and live video turns the
        /// menu off. Otherwise most entries are on; output mode, keypad, saving, reset and update
        /// require admin level. Reset and update entries are visible only when the sensor supports
        /// them, and saving the update log needs a non-empty log.
        /// </summary>
        private void updateDeviceMenu()
        {
            bool monitoring = activeView.ViewType == ViewType.Monitoring;

            bool device = false;
            bool deviceInfo = false;
            bool deviceManagePrograms = false;
            bool loginSupported = false;
            bool loginAllowed = false;
            bool outputModes = false;
            bool keypad = false;
            bool digIOSettings = false;
            bool processCommunication = false;
            bool properties = false;
            bool ipSettings = false;
            bool saveSettings = false;
            bool reset = false;
            bool resetVisible = false;
            bool update = false;
            bool updateVisible = false;
            bool hasUpdateLog = false;

            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                device = false;
            }
            else if (monitoring)
            {
                device = true;
                deviceInfo = true;

                loginSupported = sessionController.ConnectedSensor.UserLevelSupported;
                loginAllowed = loginSupported && sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;

                saveSettings = sessionController.ConnectedSensor.IsModified &&
                        sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
            }
            else if (sessionController.IsLiveVideo)
            {
                // no menu needed
            }
            else
            {
                device = true;
                deviceInfo = true;
                deviceManagePrograms = true;

                loginSupported = sessionController.ConnectedSensor.UserLevelSupported;
                loginAllowed = loginSupported && sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;

                outputModes = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                keypad = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                digIOSettings = true;
                processCommunication = true;
                properties = true;
                // Network settings appear when IPv4 is supported and at least one configuration
                // type other than 0 is offered.
                if (sessionController.ConnectedSensor.IPv4Supported)
                {
                    foreach (int confType in sessionController.ConnectedSensor.IPv4SupportedConfigurationTypes)
                        if (confType != 0) // other than AutoIP
                            ipSettings = true;
                }
                saveSettings = sessionController.ConnectedSensor.IsModified &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                reset = sessionController.ConnectedSensor.ResetToFactorySettingsSupported &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                resetVisible = sessionController.ConnectedSensor.ResetToFactorySettingsSupported;
                update = sessionController.ConnectedSensor.DeviceUpdateSupported &&
                    sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                updateVisible = sessionController.ConnectedSensor.DeviceUpdateSupported;
                hasUpdateLog = !String.IsNullOrEmpty(sessionController.ConnectedSensor.DeviceUpdateLog);
            }

            deviceToolStripMenuItem.Enabled = device;
            deviceInformationToolStripMenuItem.Enabled = deviceInfo;
            manageProgramsToolStripMenuItem.Enabled = deviceManagePrograms;

            loginToolStripSeparator.Visible = loginSupported;
            loginAsToolStripMenuItem.Visible = loginSupported;
            changeLoginPasswordToolStripMenuItem.Visible = loginSupported;
            changeLoginPasswordToolStripMenuItem.Enabled = loginAllowed;
            digitalIOSettingsToolStripMenuItem.Enabled = digIOSettings;
            processCommunicationToolStripMenuItem.Enabled = processCommunication;

            outputModeToolStripMenuItem.Enabled = outputModes;
            keypadToolStripMenuItem.Enabled = keypad;
            propertiesToolStripMenuItem.Enabled = properties;
            networkSettingsToolStripMenuItem.Visible = ipSettings;
            saveDeviceSettingsToolStripMenuItem.Enabled = saveSettings;
            toolsToolStripSeparator.Visible = resetVisible || updateVisible;
            resetToFactorySettingsToolStripMenuItem.Visible = resetVisible;
            resetToFactorySettingsToolStripMenuItem.Enabled = reset;
            updateDeviceToolStripMenuItem.Visible = updateVisible;
            updateDeviceToolStripMenuItem.Enabled = update;
            saveUpdateLogToolStripMenuItem.Visible = updateVisible;
            saveUpdateLogToolStripMenuItem.Enabled = hasUpdateLog;

            // The output mode and keypad submenus are shown only for sensors with analog outputs
            // or keypads, with the current mode checked.
            if (sessionController != null && sessionController.ConnectedSensor != null)
            {
                outputModeToolStripMenuItem.Visible = sessionController.ConnectedSensor.AnalogOutputCount > 0;
                if (sessionController.ConnectedSensor.AnalogOutputCount > 0)
                {
                    defectTypeToolStripMenuItem.Checked =
                        sessionController.ConnectedSensor.IOMode == SensorGlobal.IOModeType.DefectCode;
                    positionAnalogToolStripMenuItem.Checked =
                        sessionController.ConnectedSensor.IOMode == SensorGlobal.IOModeType.AnalogOutput;
                }
                keypadToolStripMenuItem.Visible = sessionController.ConnectedSensor.KeypadCount > 0;
                if (sessionController.ConnectedSensor.KeypadCount > 0)
                {
                    enableKeypadToolStripMenuItem.Checked = sessionController.ConnectedSensor.KeypadEnabled;
                    disableKeypadToolStripMenuItem.Checked = !sessionController.ConnectedSensor.KeypadEnabled;
                }
            }
            else
            {
                outputModeToolStripMenuItem.Visible = false;
                keypadToolStripMenuItem.Visible = false;

            }
        }

        /// <summary>
        /// Device update and factory reset dialogs get the connect tool strip, since both may
        /// affect the connection.
        /// </summary>
        private void updateDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceUpdateForm frmDeviceUpdate = new DeviceUpdateForm(sessionController.ConnectedSensor, commandController, connectToolStrip);
            frmDeviceUpdate.ShowDialog();
        }

        private void resetToFactorySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetToFactorySettingsForm frmResetToFactorySettings = new ResetToFactorySettingsForm(commandController, connectToolStrip);
            frmResetToFactorySettings.ShowDialog();
        }

        private void saveUpdateLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            commandController.SaveUpdateLog();
        }
        #endregion

        #region Image Menu
        private void loadImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            imageController.LoadImage();
        }

        private void saveImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            imageController.SaveImage();
        }

        private void liveVideoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toggleLiveVideo();
        }

        private void captureImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            imageController.CaptureImage();
        }

        /// <summary>
        /// Mirrors updateToolStripsEnabled for the Image menu. In live video only the live-video
        /// entry is available, and it is checked. Calibration allows load and save at admin level
        /// and capture and live video at level 30. Only the standard view adds disabling image
        /// capture.
        /// </summary>
        private void updateImageMenu()
        {
            bool monitoring = activeView.ViewType == ViewType.Monitoring;
            bool calibration = activeView.ViewType == ViewType.Calibration;

            bool imageMenu = false;
            bool loadImage = false;
            bool saveImage = false;
            bool captureImage = false;
            bool liveVideo = false;
            bool disableImageCapturing = false;
            bool liveVideoChecked = false;

            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
            }
            else if (sessionController.IsLiveVideo)
            {
                imageMenu = true;
                liveVideo = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                liveVideoChecked = true;
            }
            else if (monitoring)
            {
                // no image menu in monitoring view
            }
            else if (calibration)
            {
                imageMenu = true;
                loadImage = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                saveImage = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                captureImage = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                liveVideo = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
            }
            else // standard view
            {
                imageMenu = true;
                loadImage = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                saveImage = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
                captureImage = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                liveVideo = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelActive;
                disableImageCapturing = sessionController.ConnectedSensor.CurrentUserLevel >= UserLevelAdmin;
            }

            imageToolStripMenuItem.Enabled = imageMenu;
            loadImageToolStripMenuItem.Enabled = loadImage;
            saveImageToolStripMenuItem.Enabled = saveImage;
            captureImageToolStripMenuItem.Enabled = captureImage;
            liveVideoToolStripMenuItem.Enabled = liveVideo;
            disableImageCapturingToolStripMenuItem.Enabled = disableImageCapturing;
            liveVideoToolStripMenuItem.Checked = liveVideoChecked;
        }

        private void disableImageCapturingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            changeImageCapturing();
        }
        #endregion

        #region Tools Menu
        /// <summary>
        /// The preferences dialog edits the shared settings object directly; a WorkDirectory change
        /// reaches auto-save through Default_PropertyChanged.
        /// </summary>
        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Sensor.Properties.Settings settings = Sensor.Properties.Settings.Default;

            PreferencesForm preferences = new PreferencesForm(settings);
            preferences.ShowDialog();
        }

        /// <summary>
        /// The manager edits the same device controller that the connect tool strip uses, and is
        /// disposed once its dialog closes.
        /// </summary>
        private void networkDevicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NetworkDevicesManager devicesManager = new NetworkDevicesManager();

            devicesManager.DeviceController = deviceController;
            devicesManager.UnconnectedRequestController = unconnectedRequestController;

            devicesManager.ShowDialog();
            devicesManager.Dispose();
        }

        /// <summary>
        /// The Tools menu is locked during live video and when there is no session controller.
        /// </summary>
        private void updateToolMenu()
        {
            if (sessionController == null || sessionController.IsLiveVideo)
                toolsToolStripMenuItem.Enabled = false;
            else
                toolsToolStripMenuItem.Enabled = true;
        }
        #endregion

        #region helpMenu
        /// <summary>
        /// Picks the German help file for the de-DE UI culture and the English one otherwise, both
        /// relative to the executable's folder. Returns null when that file does not exist.
        /// </summary>
        private string getHelpFile()
        {
            string curDir = Path.GetDirectoryName(Application.ExecutablePath);
            if (Thread.CurrentThread.CurrentUICulture.Name == "de-DE")
                curDir = Path.Combine(curDir, Sensor.Properties.Settings.Default.HelpDE);
            else
                curDir = Path.Combine(curDir, Sensor.Properties.Settings.Default.HelpEN);

            if (File.Exists(curDir))
                return curDir;

            return null;
        }

        private void updateHelpMenu()
        {
            helpToolStripMenuItem.Enabled = (getHelpFile() != null);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm aboutForm = new AboutForm(this);
            aboutForm.ShowDialog();
        }

        /// <summary>
        /// If the help file has disappeared since the menu was last updated, the entry is disabled
        /// instead of opening help.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string curDir = getHelpFile();
            if (curDir == null)
            {
                updateHelpMenu();
            }
            else
            {
                Form form = new Form();
                Help.ShowHelp(form, curDir);
            }
        }
        #endregion
        #endregion

        #region Designer Code
        /// <summary>
        /// specified in IDE, use with care
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip, the context menu and the controller components created
            // in InitializeComponent.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the menus, tool strips, status bar, dock panel and controller components, and
        /// applies localized resources. It also wires the designer events: the connect strip's
        /// connect and disconnect events, the session controller's disconnect, live-video,
        /// selection and batch-test events, and the form's load, closing and size-change events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            TabGradient tabGradient1 = new TabGradient();
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            DockPanelGradient dockPanelGradient2 = new DockPanelGradient();
            TabGradient tabGradient3 = new TabGradient();
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            TabGradient tabGradient5 = new TabGradient();
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            TabGradient tabGradient6 = new TabGradient();
            TabGradient tabGradient7 = new TabGradient();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.viewToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFromDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setAsStartupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.quitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trackingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.functionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inputOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cameraImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.monitoringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveViewAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageProgramsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loginToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.loginAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeLoginPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defectTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.positionAnalogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keypadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableKeypadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableKeypadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.digitalIOSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.processCommunicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDeviceSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.resetToFactorySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveUpdateLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.captureImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.liveVideoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.disableImageCapturingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.toolStripContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.captureImageContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testAllContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImageContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.showContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconAndTextContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStrip = new Sensor.Forms.ConnectToolStrip();
            this.sessionController = new Sensor.Session.SessionController(this.components);
            this.captureImageToolStrip = new System.Windows.Forms.ToolStrip();
            this.liveVideoToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.captureImageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.imageToolStrip = new System.Windows.Forms.ToolStrip();
            this.loadImageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveImageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.testAllToolStrip = new System.Windows.Forms.ToolStrip();
            this.testAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.disableImageCapturingToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.programSavedToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.settingsSavedToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.userLevelToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.testRunningToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.deviceController = new Sensor.IO.DeviceController(this.components);
            this.autoSaveResultsAndImages = new Sensor.Forms.AutoSaveResultsAndImages(this.components);
            this.commandController = new Sensor.Forms.CommandController(this.components);
            this.imageController = new Sensor.Forms.ImageController(this.components);
            this.unconnectedRequestController = new Sensor.Forms.UnconnectedRequestController(this.components);
            this.uiController = new Sensor.Forms.UiController(this.components);
            this.menuStrip.SuspendLayout();
            this.topToolStripPanel.SuspendLayout();
            this.toolStripContextMenuStrip.SuspendLayout();
            this.captureImageToolStrip.SuspendLayout();
            this.imageToolStrip.SuspendLayout();
            this.testAllToolStrip.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // viewToolStripSeparator
            // 
            this.viewToolStripSeparator.Name = "viewToolStripSeparator";
            resources.ApplyResources(this.viewToolStripSeparator, "viewToolStripSeparator");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // toolTip
            // 
            this.toolTip.IsBalloon = true;
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.imageToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpMenuToolStripMenuItem});
            this.menuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Stretch = false;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.toolStripSeparator3,
            this.openFromDeviceToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator4,
            this.saveToDeviceToolStripMenuItem,
            this.saveAsToDeviceToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator6,
            this.setAsStartupToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.toolStripSeparator10,
            this.quitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = global::Sensor.Properties.Resources.NewDocumentHS;
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openFromDeviceToolStripMenuItem
            // 
            this.openFromDeviceToolStripMenuItem.Image = global::Sensor.Properties.Resources.openDeviceSH;
            resources.ApplyResources(this.openFromDeviceToolStripMenuItem, "openFromDeviceToolStripMenuItem");
            this.openFromDeviceToolStripMenuItem.Name = "openFromDeviceToolStripMenuItem";
            this.openFromDeviceToolStripMenuItem.Click += new System.EventHandler(this.openFromDeviceToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::Sensor.Properties.Resources.openHS;
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToDeviceToolStripMenuItem
            // 
            this.saveToDeviceToolStripMenuItem.Image = global::Sensor.Properties.Resources.saveDeviceSH2;
            resources.ApplyResources(this.saveToDeviceToolStripMenuItem, "saveToDeviceToolStripMenuItem");
            this.saveToDeviceToolStripMenuItem.Name = "saveToDeviceToolStripMenuItem";
            this.saveToDeviceToolStripMenuItem.Click += new System.EventHandler(this.saveToDeviceToolStripMenuItem_Click);
            // 
            // saveAsToDeviceToolStripMenuItem
            // 
            this.saveAsToDeviceToolStripMenuItem.Image = global::Sensor.Properties.Resources.saveDeviceAsSH;
            resources.ApplyResources(this.saveAsToDeviceToolStripMenuItem, "saveAsToDeviceToolStripMenuItem");
            this.saveAsToDeviceToolStripMenuItem.Name = "saveAsToDeviceToolStripMenuItem";
            this.saveAsToDeviceToolStripMenuItem.Click += new System.EventHandler(this.saveAsToDeviceToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = global::Sensor.Properties.Resources.saveAsSH;
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // setAsStartupToolStripMenuItem
            // 
            this.setAsStartupToolStripMenuItem.Image = global::Sensor.Properties.Resources.HomeHS;
            resources.ApplyResources(this.setAsStartupToolStripMenuItem, "setAsStartupToolStripMenuItem");
            this.setAsStartupToolStripMenuItem.Name = "setAsStartupToolStripMenuItem";
            this.setAsStartupToolStripMenuItem.Click += new System.EventHandler(this.setAsStartupToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Image = global::Sensor.Properties.Resources.Rename;
            resources.ApplyResources(this.renameToolStripMenuItem, "renameToolStripMenuItem");
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // quitToolStripMenuItem
            // 
            this.quitToolStripMenuItem.Image = global::Sensor.Properties.Resources.ExitCC;
            this.quitToolStripMenuItem.Name = "quitToolStripMenuItem";
            resources.ApplyResources(this.quitToolStripMenuItem, "quitToolStripMenuItem");
            this.quitToolStripMenuItem.Click += new System.EventHandler(this.quitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripSeparator,
            this.windowsToolStripMenuItem,
            this.toolStripSeparator1,
            this.addViewToolStripMenuItem,
            this.saveViewToolStripMenuItem,
            this.saveViewAsToolStripMenuItem,
            this.deleteViewToolStripMenuItem,
            this.toolStripSeparator14,
            this.statusBarToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // windowsToolStripMenuItem
            // 
            this.windowsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cameraToolStripMenuItem,
            this.trackingToolStripMenuItem,
            this.functionsToolStripMenuItem,
            this.inputOutputToolStripMenuItem,
            this.toolStripSeparator2,
            this.cameraImageToolStripMenuItem,
            this.resultsToolStripMenuItem,
            this.toolStripSeparator7,
            this.monitoringToolStripMenuItem,
            this.batchTestToolStripMenuItem,
            this.calibrationToolStripMenuItem});
            this.windowsToolStripMenuItem.Image = global::Sensor.Properties.Resources.WindowsHS;
            resources.ApplyResources(this.windowsToolStripMenuItem, "windowsToolStripMenuItem");
            this.windowsToolStripMenuItem.Name = "windowsToolStripMenuItem";
            // 
            // cameraToolStripMenuItem
            // 
            this.cameraToolStripMenuItem.Image = global::Sensor.Properties.Resources.camera;
            this.cameraToolStripMenuItem.Name = "cameraToolStripMenuItem";
            resources.ApplyResources(this.cameraToolStripMenuItem, "cameraToolStripMenuItem");
            this.cameraToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // trackingToolStripMenuItem
            // 
            this.trackingToolStripMenuItem.Image = global::Sensor.Properties.Resources.tracking;
            this.trackingToolStripMenuItem.Name = "trackingToolStripMenuItem";
            resources.ApplyResources(this.trackingToolStripMenuItem, "trackingToolStripMenuItem");
            this.trackingToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // functionsToolStripMenuItem
            // 
            this.functionsToolStripMenuItem.Image = global::Sensor.Properties.Resources.function;
            this.functionsToolStripMenuItem.Name = "functionsToolStripMenuItem";
            resources.ApplyResources(this.functionsToolStripMenuItem, "functionsToolStripMenuItem");
            this.functionsToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // inputOutputToolStripMenuItem
            // 
            this.inputOutputToolStripMenuItem.Image = global::Sensor.Properties.Resources.com;
            resources.ApplyResources(this.inputOutputToolStripMenuItem, "inputOutputToolStripMenuItem");
            this.inputOutputToolStripMenuItem.Name = "inputOutputToolStripMenuItem";
            this.inputOutputToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // cameraImageToolStripMenuItem
            // 
            this.cameraImageToolStripMenuItem.Image = global::Sensor.Properties.Resources.picture;
            this.cameraImageToolStripMenuItem.Name = "cameraImageToolStripMenuItem";
            resources.ApplyResources(this.cameraImageToolStripMenuItem, "cameraImageToolStripMenuItem");
            this.cameraImageToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // resultsToolStripMenuItem
            // 
            this.resultsToolStripMenuItem.Image = global::Sensor.Properties.Resources.results;
            this.resultsToolStripMenuItem.Name = "resultsToolStripMenuItem";
            resources.ApplyResources(this.resultsToolStripMenuItem, "resultsToolStripMenuItem");
            this.resultsToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // monitoringToolStripMenuItem
            // 
            this.monitoringToolStripMenuItem.Image = global::Sensor.Properties.Resources.fullscreen;
            this.monitoringToolStripMenuItem.Name = "monitoringToolStripMenuItem";
            resources.ApplyResources(this.monitoringToolStripMenuItem, "monitoringToolStripMenuItem");
            this.monitoringToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // batchTestToolStripMenuItem
            // 
            this.batchTestToolStripMenuItem.Image = global::Sensor.Properties.Resources.repeat;
            this.batchTestToolStripMenuItem.Name = "batchTestToolStripMenuItem";
            resources.ApplyResources(this.batchTestToolStripMenuItem, "batchTestToolStripMenuItem");
            this.batchTestToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // calibrationToolStripMenuItem
            // 
            this.calibrationToolStripMenuItem.Image = global::Sensor.Properties.Resources.calibration;
            this.calibrationToolStripMenuItem.Name = "calibrationToolStripMenuItem";
            resources.ApplyResources(this.calibrationToolStripMenuItem, "calibrationToolStripMenuItem");
            this.calibrationToolStripMenuItem.Click += new System.EventHandler(this.windowToolStripMenuItem_Click);
            // 
            // addViewToolStripMenuItem
            // 
            this.addViewToolStripMenuItem.Image = global::Sensor.Properties.Resources.AddTableHS;
            resources.ApplyResources(this.addViewToolStripMenuItem, "addViewToolStripMenuItem");
            this.addViewToolStripMenuItem.Name = "addViewToolStripMenuItem";
            this.addViewToolStripMenuItem.Click += new System.EventHandler(this.addViewToolStripMenuItem_Click);
            // 
            // saveViewToolStripMenuItem
            // 
            this.saveViewToolStripMenuItem.Image = global::Sensor.Properties.Resources.SaveFormDesignHS;
            resources.ApplyResources(this.saveViewToolStripMenuItem, "saveViewToolStripMenuItem");
            this.saveViewToolStripMenuItem.Name = "saveViewToolStripMenuItem";
            this.saveViewToolStripMenuItem.Click += new System.EventHandler(this.saveViewToolStripMenuItem_Click);
            // 
            // saveViewAsToolStripMenuItem
            // 
            this.saveViewAsToolStripMenuItem.Image = global::Sensor.Properties.Resources.SaveAsFormDesignSH;
            resources.ApplyResources(this.saveViewAsToolStripMenuItem, "saveViewAsToolStripMenuItem");
            this.saveViewAsToolStripMenuItem.Name = "saveViewAsToolStripMenuItem";
            this.saveViewAsToolStripMenuItem.Click += new System.EventHandler(this.saveViewAsToolStripMenuItem_Click);
            // 
            // deleteViewToolStripMenuItem
            // 
            this.deleteViewToolStripMenuItem.Image = global::Sensor.Properties.Resources.XSDSchema_ClearWorkspaceCmd;
            resources.ApplyResources(this.deleteViewToolStripMenuItem, "deleteViewToolStripMenuItem");
            this.deleteViewToolStripMenuItem.Name = "deleteViewToolStripMenuItem";
            this.deleteViewToolStripMenuItem.Click += new System.EventHandler(this.deleteViewToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // statusBarToolStripMenuItem
            // 
            this.statusBarToolStripMenuItem.Checked = true;
            this.statusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            resources.ApplyResources(this.statusBarToolStripMenuItem, "statusBarToolStripMenuItem");
            this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.statusBarToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceInformationToolStripMenuItem,
            this.manageProgramsToolStripMenuItem,
            this.loginToolStripSeparator,
            this.loginAsToolStripMenuItem,
            this.changeLoginPasswordToolStripMenuItem,
            this.toolStripSeparator8,
            this.outputModeToolStripMenuItem,
            this.keypadToolStripMenuItem,
            this.digitalIOSettingsToolStripMenuItem,
            this.processCommunicationToolStripMenuItem,
            this.propertiesToolStripMenuItem,
            this.networkSettingsToolStripMenuItem,
            this.toolStripSeparator9,
            this.saveDeviceSettingsToolStripMenuItem,
            this.toolsToolStripSeparator,
            this.resetToFactorySettingsToolStripMenuItem,
            this.updateDeviceToolStripMenuItem,
            this.saveUpdateLogToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            resources.ApplyResources(this.deviceToolStripMenuItem, "deviceToolStripMenuItem");
            // 
            // deviceInformationToolStripMenuItem
            // 
            this.deviceInformationToolStripMenuItem.Image = global::Sensor.Properties.Resources.Info;
            this.deviceInformationToolStripMenuItem.Name = "deviceInformationToolStripMenuItem";
            resources.ApplyResources(this.deviceInformationToolStripMenuItem, "deviceInformationToolStripMenuItem");
            this.deviceInformationToolStripMenuItem.Click += new System.EventHandler(this.deviceInformationToolStripMenuItem_Click);
            // 
            // manageProgramsToolStripMenuItem
            // 
            this.manageProgramsToolStripMenuItem.Image = global::Sensor.Properties.Resources.ProgramManagerSH;
            this.manageProgramsToolStripMenuItem.Name = "manageProgramsToolStripMenuItem";
            resources.ApplyResources(this.manageProgramsToolStripMenuItem, "manageProgramsToolStripMenuItem");
            this.manageProgramsToolStripMenuItem.Click += new System.EventHandler(this.manageProgramsToolStripMenuItem_Click);
            // 
            // loginToolStripSeparator
            // 
            this.loginToolStripSeparator.Name = "loginToolStripSeparator";
            resources.ApplyResources(this.loginToolStripSeparator, "loginToolStripSeparator");
            // 
            // loginAsToolStripMenuItem
            // 
            this.loginAsToolStripMenuItem.Image = global::Sensor.Properties.Resources.GetPermission;
            this.loginAsToolStripMenuItem.Name = "loginAsToolStripMenuItem";
            resources.ApplyResources(this.loginAsToolStripMenuItem, "loginAsToolStripMenuItem");
            this.loginAsToolStripMenuItem.Click += new System.EventHandler(this.loginAsToolStripMenuItem_Click);
            // 
            // changeLoginPasswordToolStripMenuItem
            // 
            this.changeLoginPasswordToolStripMenuItem.Image = global::Sensor.Properties.Resources.EditPermission;
            this.changeLoginPasswordToolStripMenuItem.Name = "changeLoginPasswordToolStripMenuItem";
            resources.ApplyResources(this.changeLoginPasswordToolStripMenuItem, "changeLoginPasswordToolStripMenuItem");
            this.changeLoginPasswordToolStripMenuItem.Click += new System.EventHandler(this.changeLoginPasswordToolStripMenuItem_Click);
            // 
            // outputModeToolStripMenuItem
            // 
            this.outputModeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defectTypeToolStripMenuItem,
            this.positionAnalogToolStripMenuItem});
            this.outputModeToolStripMenuItem.Name = "outputModeToolStripMenuItem";
            resources.ApplyResources(this.outputModeToolStripMenuItem, "outputModeToolStripMenuItem");
            // 
            // defectTypeToolStripMenuItem
            // 
            this.defectTypeToolStripMenuItem.Name = "defectTypeToolStripMenuItem";
            resources.ApplyResources(this.defectTypeToolStripMenuItem, "defectTypeToolStripMenuItem");
            this.defectTypeToolStripMenuItem.Click += new System.EventHandler(this.defectTypeToolStripMenuItem_Click);
            // 
            // positionAnalogToolStripMenuItem
            // 
            this.positionAnalogToolStripMenuItem.Name = "positionAnalogToolStripMenuItem";
            resources.ApplyResources(this.positionAnalogToolStripMenuItem, "positionAnalogToolStripMenuItem");
            this.positionAnalogToolStripMenuItem.Click += new System.EventHandler(this.positionAnalogToolStripMenuItem_Click);
            // 
            // keypadToolStripMenuItem
            // 
            this.keypadToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enableKeypadToolStripMenuItem,
            this.disableKeypadToolStripMenuItem});
            this.keypadToolStripMenuItem.Name = "keypadToolStripMenuItem";
            resources.ApplyResources(this.keypadToolStripMenuItem, "keypadToolStripMenuItem");
            // 
            // enableKeypadToolStripMenuItem
            // 
            this.enableKeypadToolStripMenuItem.Name = "enableKeypadToolStripMenuItem";
            resources.ApplyResources(this.enableKeypadToolStripMenuItem, "enableKeypadToolStripMenuItem");
            this.enableKeypadToolStripMenuItem.Click += new System.EventHandler(this.enableKeypadToolStripMenuItem_Click);
            // 
            // disableKeypadToolStripMenuItem
            // 
            this.disableKeypadToolStripMenuItem.Name = "disableKeypadToolStripMenuItem";
            resources.ApplyResources(this.disableKeypadToolStripMenuItem, "disableKeypadToolStripMenuItem");
            this.disableKeypadToolStripMenuItem.Click += new System.EventHandler(this.disableKeypadToolStripMenuItem_Click);
            // 
            // digitalIOSettingsToolStripMenuItem
            // 
            this.digitalIOSettingsToolStripMenuItem.Image = global::Sensor.Properties.Resources.DigitalIOSH;
            this.digitalIOSettingsToolStripMenuItem.Name = "digitalIOSettingsToolStripMenuItem";
            resources.ApplyResources(this.digitalIOSettingsToolStripMenuItem, "digitalIOSettingsToolStripMenuItem");
            this.digitalIOSettingsToolStripMenuItem.Click += new System.EventHandler(this.digitalIOSettingsToolStripMenuItem_Click);
            // 
            // processCommunicationToolStripMenuItem
            // 
            this.processCommunicationToolStripMenuItem.Image = global::Sensor.Properties.Resources.com;
            resources.ApplyResources(this.processCommunicationToolStripMenuItem, "processCommunicationToolStripMenuItem");
            this.processCommunicationToolStripMenuItem.Name = "processCommunicationToolStripMenuItem";
            this.processCommunicationToolStripMenuItem.Click += new System.EventHandler(this.processCommunicationToolStripMenuItem_Click);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = global::Sensor.Properties.Resources.Properties;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // networkSettingsToolStripMenuItem
            // 
            this.networkSettingsToolStripMenuItem.Image = global::Sensor.Properties.Resources.NetworkCamatSH;
            this.networkSettingsToolStripMenuItem.Name = "networkSettingsToolStripMenuItem";
            resources.ApplyResources(this.networkSettingsToolStripMenuItem, "networkSettingsToolStripMenuItem");
            this.networkSettingsToolStripMenuItem.Click += new System.EventHandler(this.networkSettingsToolStripMenuItem_Click);
            // 
            // saveDeviceSettingsToolStripMenuItem
            // 
            this.saveDeviceSettingsToolStripMenuItem.Image = global::Sensor.Properties.Resources.saveHS;
            resources.ApplyResources(this.saveDeviceSettingsToolStripMenuItem, "saveDeviceSettingsToolStripMenuItem");
            this.saveDeviceSettingsToolStripMenuItem.Name = "saveDeviceSettingsToolStripMenuItem";
            this.saveDeviceSettingsToolStripMenuItem.Click += new System.EventHandler(this.saveDeviceSettingsToolStripMenuItem_Click);
            // 
            // toolsToolStripSeparator
            // 
            this.toolsToolStripSeparator.Name = "toolsToolStripSeparator";
            resources.ApplyResources(this.toolsToolStripSeparator, "toolsToolStripSeparator");
            // 
            // resetToFactorySettingsToolStripMenuItem
            // 
            this.resetToFactorySettingsToolStripMenuItem.Name = "resetToFactorySettingsToolStripMenuItem";
            resources.ApplyResources(this.resetToFactorySettingsToolStripMenuItem, "resetToFactorySettingsToolStripMenuItem");
            this.resetToFactorySettingsToolStripMenuItem.Click += new System.EventHandler(this.resetToFactorySettingsToolStripMenuItem_Click);
            // 
            // updateDeviceToolStripMenuItem
            // 
            this.updateDeviceToolStripMenuItem.Name = "updateDeviceToolStripMenuItem";
            resources.ApplyResources(this.updateDeviceToolStripMenuItem, "updateDeviceToolStripMenuItem");
            this.updateDeviceToolStripMenuItem.Click += new System.EventHandler(this.updateDeviceToolStripMenuItem_Click);
            // 
            // saveUpdateLogToolStripMenuItem
            // 
            this.saveUpdateLogToolStripMenuItem.Name = "saveUpdateLogToolStripMenuItem";
            resources.ApplyResources(this.saveUpdateLogToolStripMenuItem, "saveUpdateLogToolStripMenuItem");
            this.saveUpdateLogToolStripMenuItem.Click += new System.EventHandler(this.saveUpdateLogToolStripMenuItem_Click);
            // 
            // imageToolStripMenuItem
            // 
            this.imageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadImageToolStripMenuItem,
            this.saveImageToolStripMenuItem,
            this.toolStripSeparator11,
            this.captureImageToolStripMenuItem,
            this.liveVideoToolStripMenuItem,
            this.toolStripSeparator12,
            this.disableImageCapturingToolStripMenuItem});
            this.imageToolStripMenuItem.Name = "imageToolStripMenuItem";
            resources.ApplyResources(this.imageToolStripMenuItem, "imageToolStripMenuItem");
            // 
            // loadImageToolStripMenuItem
            // 
            this.loadImageToolStripMenuItem.Image = global::Sensor.Properties.Resources.OpenImageSH;
            resources.ApplyResources(this.loadImageToolStripMenuItem, "loadImageToolStripMenuItem");
            this.loadImageToolStripMenuItem.Name = "loadImageToolStripMenuItem";
            this.loadImageToolStripMenuItem.Click += new System.EventHandler(this.loadImageToolStripMenuItem_Click);
            // 
            // saveImageToolStripMenuItem
            // 
            this.saveImageToolStripMenuItem.Image = global::Sensor.Properties.Resources.SaveImageSH;
            this.saveImageToolStripMenuItem.Name = "saveImageToolStripMenuItem";
            resources.ApplyResources(this.saveImageToolStripMenuItem, "saveImageToolStripMenuItem");
            this.saveImageToolStripMenuItem.Click += new System.EventHandler(this.saveImageToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // captureImageToolStripMenuItem
            // 
            this.captureImageToolStripMenuItem.Image = global::Sensor.Properties.Resources.camera;
            this.captureImageToolStripMenuItem.Name = "captureImageToolStripMenuItem";
            resources.ApplyResources(this.captureImageToolStripMenuItem, "captureImageToolStripMenuItem");
            this.captureImageToolStripMenuItem.Click += new System.EventHandler(this.captureImageToolStripMenuItem_Click);
            // 
            // liveVideoToolStripMenuItem
            // 
            this.liveVideoToolStripMenuItem.Image = global::Sensor.Properties.Resources.VideoCamera;
            this.liveVideoToolStripMenuItem.Name = "liveVideoToolStripMenuItem";
            resources.ApplyResources(this.liveVideoToolStripMenuItem, "liveVideoToolStripMenuItem");
            this.liveVideoToolStripMenuItem.Click += new System.EventHandler(this.liveVideoToolStripMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // disableImageCapturingToolStripMenuItem
            // 
            this.disableImageCapturingToolStripMenuItem.Image = global::Sensor.Properties.Resources.cameraDisabledSH;
            this.disableImageCapturingToolStripMenuItem.Name = "disableImageCapturingToolStripMenuItem";
            resources.ApplyResources(this.disableImageCapturingToolStripMenuItem, "disableImageCapturingToolStripMenuItem");
            this.disableImageCapturingToolStripMenuItem.Click += new System.EventHandler(this.disableImageCapturingToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.networkDevicesToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = global::Sensor.Properties.Resources.OptionsHS;
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // networkDevicesToolStripMenuItem
            // 
            this.networkDevicesToolStripMenuItem.Image = global::Sensor.Properties.Resources.NetworkCamatSH;
            this.networkDevicesToolStripMenuItem.Name = "networkDevicesToolStripMenuItem";
            resources.ApplyResources(this.networkDevicesToolStripMenuItem, "networkDevicesToolStripMenuItem");
            this.networkDevicesToolStripMenuItem.Click += new System.EventHandler(this.networkDevicesToolStripMenuItem_Click);
            // 
            // helpMenuToolStripMenuItem
            // 
            this.helpMenuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.toolStripSeparator13,
            this.aboutToolStripMenuItem});
            this.helpMenuToolStripMenuItem.Name = "helpMenuToolStripMenuItem";
            resources.ApplyResources(this.helpMenuToolStripMenuItem, "helpMenuToolStripMenuItem");
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Image = global::Sensor.Properties.Resources.Help;
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::Sensor.Properties.Resources.HTMLSubmitHS;
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // topToolStripPanel
            // 
            this.topToolStripPanel.ContextMenuStrip = this.toolStripContextMenuStrip;
            this.topToolStripPanel.Controls.Add(this.menuStrip);
            this.topToolStripPanel.Controls.Add(this.connectToolStrip);
            this.topToolStripPanel.Controls.Add(this.captureImageToolStrip);
            this.topToolStripPanel.Controls.Add(this.imageToolStrip);
            this.topToolStripPanel.Controls.Add(this.testAllToolStrip);
            resources.ApplyResources(this.topToolStripPanel, "topToolStripPanel");
            this.topToolStripPanel.Name = "topToolStripPanel";
            this.topToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.topToolStripPanel.RowMargin = new System.Windows.Forms.Padding(0);
            this.topToolStripPanel.DoubleClick += new System.EventHandler(this.topToolStripPanel_DoubleClick);
            // 
            // toolStripContextMenuStrip
            // 
            this.toolStripContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuToolStripMenuItem,
            this.connectContextToolStripMenuItem,
            this.captureImageContextToolStripMenuItem,
            this.testAllContextToolStripMenuItem,
            this.ImageContextToolStripMenuItem,
            this.toolStripSeparator5,
            this.showContextToolStripMenuItem});
            this.toolStripContextMenuStrip.Name = "toolStripContextMenuStrip";
            resources.ApplyResources(this.toolStripContextMenuStrip, "toolStripContextMenuStrip");
            this.toolStripContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.toolStripContextMenuStrip_Opening);
            // 
            // menuToolStripMenuItem
            // 
            this.menuToolStripMenuItem.Name = "menuToolStripMenuItem";
            resources.ApplyResources(this.menuToolStripMenuItem, "menuToolStripMenuItem");
            this.menuToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            // 
            // connectContextToolStripMenuItem
            // 
            this.connectContextToolStripMenuItem.Name = "connectContextToolStripMenuItem";
            resources.ApplyResources(this.connectContextToolStripMenuItem, "connectContextToolStripMenuItem");
            this.connectContextToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            // 
            // captureImageContextToolStripMenuItem
            // 
            this.captureImageContextToolStripMenuItem.Name = "captureImageContextToolStripMenuItem";
            resources.ApplyResources(this.captureImageContextToolStripMenuItem, "captureImageContextToolStripMenuItem");
            this.captureImageContextToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            // 
            // testAllContextToolStripMenuItem
            // 
            this.testAllContextToolStripMenuItem.Name = "testAllContextToolStripMenuItem";
            resources.ApplyResources(this.testAllContextToolStripMenuItem, "testAllContextToolStripMenuItem");
            this.testAllContextToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            // 
            // ImageContextToolStripMenuItem
            // 
            this.ImageContextToolStripMenuItem.Name = "ImageContextToolStripMenuItem";
            resources.ApplyResources(this.ImageContextToolStripMenuItem, "ImageContextToolStripMenuItem");
            this.ImageContextToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // showContextToolStripMenuItem
            // 
            this.showContextToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iconAndTextContextToolStripMenuItem,
            this.iconContextToolStripMenuItem,
            this.textContextToolStripMenuItem});
            this.showContextToolStripMenuItem.Name = "showContextToolStripMenuItem";
            resources.ApplyResources(this.showContextToolStripMenuItem, "showContextToolStripMenuItem");
            // 
            // iconAndTextContextToolStripMenuItem
            // 
            this.iconAndTextContextToolStripMenuItem.Name = "iconAndTextContextToolStripMenuItem";
            resources.ApplyResources(this.iconAndTextContextToolStripMenuItem, "iconAndTextContextToolStripMenuItem");
            this.iconAndTextContextToolStripMenuItem.Click += new System.EventHandler(this.iconAndTextToolStripMenuItem_Click);
            // 
            // iconContextToolStripMenuItem
            // 
            this.iconContextToolStripMenuItem.Name = "iconContextToolStripMenuItem";
            resources.ApplyResources(this.iconContextToolStripMenuItem, "iconContextToolStripMenuItem");
            this.iconContextToolStripMenuItem.Click += new System.EventHandler(this.iconToolStripMenuItem_Click);
            // 
            // textContextToolStripMenuItem
            // 
            this.textContextToolStripMenuItem.Name = "textContextToolStripMenuItem";
            resources.ApplyResources(this.textContextToolStripMenuItem, "textContextToolStripMenuItem");
            this.textContextToolStripMenuItem.Click += new System.EventHandler(this.textToolStripMenuItem_Click);
            // 
            // connectToolStrip
            // 
            this.connectToolStrip.CommandController = null;
            this.connectToolStrip.ContextMenuStrip = this.toolStripContextMenuStrip;
            this.connectToolStrip.DeviceController = null;
            resources.ApplyResources(this.connectToolStrip, "connectToolStrip");
            this.connectToolStrip.LastConfigDevice = null;
            this.connectToolStrip.Name = "connectToolStrip";
            this.connectToolStrip.SessionController = this.sessionController;
            this.connectToolStrip.UnconnectedRequestController = null;
            this.connectToolStrip.Disconnecting += new System.ComponentModel.CancelEventHandler(this.Disconnecting);
            this.connectToolStrip.ConnectCompleted += new System.EventHandler(this.SensorConnected);
            this.connectToolStrip.LastConfigDeviceChanged += new System.EventHandler(this.connectToolStrip_LastConfigDeviceChanged);
            // 
            // sessionController
            // 
            this.sessionController.BatchTestRunning = false;
            this.sessionController.GuiVersion = null;
            this.sessionController.SelectedFunction = null;
            this.sessionController.Disconnecting += new System.EventHandler(this.SensorDisconnecting);
            this.sessionController.DisconnectCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.SensorDisconnected);
            this.sessionController.EnterLiveVideo += new System.EventHandler(this.LiveVideoEnabled);
            this.sessionController.LeaveLiveVideo += new System.EventHandler(this.LiveVideoDisabled);
            this.sessionController.LiveVideoFrame += new System.EventHandler(this.UpdateImageDisplay);
            this.sessionController.SelectedFunctionChanging += new Sensor.Model.FunctionEventHandler(this.functionSelectionChanging);
            this.sessionController.SelectedFunctionChanged += new Sensor.Model.FunctionEventHandler(this.functionSelectionChanged);
            this.sessionController.BatchTestStarting += new System.EventHandler(this.BatchTestStarting);
            this.sessionController.BatchTestStopped += new System.EventHandler(this.BatchTestStopped);
            // 
            // captureImageToolStrip
            // 
            this.captureImageToolStrip.ContextMenuStrip = this.toolStripContextMenuStrip;
            resources.ApplyResources(this.captureImageToolStrip, "captureImageToolStrip");
            this.captureImageToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.liveVideoToolStripButton,
            this.captureImageToolStripButton});
            this.captureImageToolStrip.Name = "captureImageToolStrip";
            // 
            // liveVideoToolStripButton
            // 
            this.liveVideoToolStripButton.CheckOnClick = true;
            this.liveVideoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.liveVideoToolStripButton.Image = global::Sensor.Properties.Resources.VideoCamera;
            resources.ApplyResources(this.liveVideoToolStripButton, "liveVideoToolStripButton");
            this.liveVideoToolStripButton.Name = "liveVideoToolStripButton";
            this.liveVideoToolStripButton.Click += new System.EventHandler(this.liveVideoToolStripButton_Click);
            // 
            // captureImageToolStripButton
            // 
            this.captureImageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.captureImageToolStripButton.Image = global::Sensor.Properties.Resources.camera;
            resources.ApplyResources(this.captureImageToolStripButton, "captureImageToolStripButton");
            this.captureImageToolStripButton.Name = "captureImageToolStripButton";
            this.captureImageToolStripButton.Click += new System.EventHandler(this.captureImageToolStripButton_Click);
            // 
            // imageToolStrip
            // 
            this.imageToolStrip.ContextMenuStrip = this.toolStripContextMenuStrip;
            resources.ApplyResources(this.imageToolStrip, "imageToolStrip");
            this.imageToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadImageToolStripButton,
            this.saveImageToolStripButton});
            this.imageToolStrip.Name = "imageToolStrip";
            // 
            // loadImageToolStripButton
            // 
            this.loadImageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loadImageToolStripButton.Image = global::Sensor.Properties.Resources.OpenImageSH;
            resources.ApplyResources(this.loadImageToolStripButton, "loadImageToolStripButton");
            this.loadImageToolStripButton.Name = "loadImageToolStripButton";
            this.loadImageToolStripButton.Click += new System.EventHandler(this.loadImageToolStripButton_Click);
            // 
            // saveImageToolStripButton
            // 
            this.saveImageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveImageToolStripButton.Image = global::Sensor.Properties.Resources.SaveImageSH;
            resources.ApplyResources(this.saveImageToolStripButton, "saveImageToolStripButton");
            this.saveImageToolStripButton.Name = "saveImageToolStripButton";
            this.saveImageToolStripButton.Click += new System.EventHandler(this.saveImageToolStripButton_Click);
            // 
            // testAllToolStrip
            // 
            this.testAllToolStrip.ContextMenuStrip = this.toolStripContextMenuStrip;
            resources.ApplyResources(this.testAllToolStrip, "testAllToolStrip");
            this.testAllToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testAllToolStripButton,
            this.disableImageCapturingToolStripButton});
            this.testAllToolStrip.Name = "testAllToolStrip";
            // 
            // testAllToolStripButton
            // 
            this.testAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.testAllToolStripButton.Image = global::Sensor.Properties.Resources.PlayHS;
            resources.ApplyResources(this.testAllToolStripButton, "testAllToolStripButton");
            this.testAllToolStripButton.Name = "testAllToolStripButton";
            this.testAllToolStripButton.Click += new System.EventHandler(this.testAllToolStripButton_Click);
            // 
            // disableImageCapturingToolStripButton
            // 
            this.disableImageCapturingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.disableImageCapturingToolStripButton.Image = global::Sensor.Properties.Resources.cameraDisabledSH;
            resources.ApplyResources(this.disableImageCapturingToolStripButton, "disableImageCapturingToolStripButton");
            this.disableImageCapturingToolStripButton.Name = "disableImageCapturingToolStripButton";
            this.disableImageCapturingToolStripButton.Click += new System.EventHandler(this.disableImageCapturingToolStripButton_Click);
            // 
            // dockPanel
            // 
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.Name = "dockPanel";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanel.Theme = new DockTheme.PlainTheme();
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.programSavedToolStripStatusLabel,
            this.settingsSavedToolStripStatusLabel,
            this.userLevelToolStripStatusLabel,
            this.testRunningToolStripStatusLabel});
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            // 
            // programSavedToolStripStatusLabel
            // 
            this.programSavedToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.programSavedToolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.programSavedToolStripStatusLabel.Name = "programSavedToolStripStatusLabel";
            resources.ApplyResources(this.programSavedToolStripStatusLabel, "programSavedToolStripStatusLabel");
            // 
            // settingsSavedToolStripStatusLabel
            // 
            this.settingsSavedToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.settingsSavedToolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.settingsSavedToolStripStatusLabel.Name = "settingsSavedToolStripStatusLabel";
            resources.ApplyResources(this.settingsSavedToolStripStatusLabel, "settingsSavedToolStripStatusLabel");
            // 
            // userLevelToolStripStatusLabel
            // 
            this.userLevelToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.userLevelToolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.userLevelToolStripStatusLabel.Name = "userLevelToolStripStatusLabel";
            resources.ApplyResources(this.userLevelToolStripStatusLabel, "userLevelToolStripStatusLabel");
            // 
            // testRunningToolStripStatusLabel
            // 
            this.testRunningToolStripStatusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.testRunningToolStripStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.testRunningToolStripStatusLabel.Image = global::Sensor.Properties.Resources.Gray;
            resources.ApplyResources(this.testRunningToolStripStatusLabel, "testRunningToolStripStatusLabel");
            this.testRunningToolStripStatusLabel.Name = "testRunningToolStripStatusLabel";
            // 
            // deviceController
            // 
            this.deviceController.ConnectedDevice = null;
            this.deviceController.NetworkDevices = null;
            // 
            // autoSaveResultsAndImages
            // 
            this.autoSaveResultsAndImages.SessionController = this.sessionController;
            this.autoSaveResultsAndImages.WorkDirectory = "";
            // 
            // commandController
            // 
            this.commandController.SessionController = this.sessionController;
            this.commandController.TopLevelControl = this;
            this.commandController.UiController = null;
            // 
            // imageController
            // 
            this.imageController.SessionController = this.sessionController;
            this.imageController.TopLevelControl = this;
            this.imageController.ViewControl = null;
            // 
            // uiController
            // 
            this.uiController.CurrentViewType = Sensor.Forms.ViewType.Offline;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.topToolStripPanel);
            this.Controls.Add(this.statusBar);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QuitRequested);
            this.Load += new System.EventHandler(this.FormLoading);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.topToolStripPanel.ResumeLayout(false);
            this.topToolStripPanel.PerformLayout();
            this.toolStripContextMenuStrip.ResumeLayout(false);
            this.captureImageToolStrip.ResumeLayout(false);
            this.captureImageToolStrip.PerformLayout();
            this.imageToolStrip.ResumeLayout(false);
            this.imageToolStrip.PerformLayout();
            this.testAllToolStrip.ResumeLayout(false);
            this.testAllToolStrip.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
