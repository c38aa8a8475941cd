/*
 * Exercises the main window itself: the start-up view and its docked windows, switching views and
 * the view files, the add and manage entries of the device combo, the simulator entry, logins and
 * refused connections. Each test runs inside ProgramSession.Run, which also takes a flag and
 * command-line arguments such as --view=Calibration. Dialogs are answered either by handlers
 * queued with session.On, or by one session.Dialog callback that returns true for the windows it
 * handled. Private fields and methods of the window and its dialogs are reached by name through
 * ToolSession_Field and ToolSession_Call.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Foundation.Forms;
using Foundation.Windows.Forms;
using Sensor.Forms;
using Sensor.Forms.Views;
using Sensor.Model;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Tests.Setup
{
    /// <summary>
    /// The jobs of the program's main window, through the main window itself, against the sensor
    /// stand-in.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// A dock content counts only if its runtime type is exactly form (subclasses do not
        /// count), its handler is not hidden and its dock state is not Unknown. A content that is
        /// listed but hidden or not docked is therefore not counted as shown.
        /// </summary>
        private static bool Shown(DockPanel dockPanel, Type form)
        {
            return dockPanel.Contents.Any(c => c.GetType() == form && !c.DockHandler.IsHidden && c.DockHandler.DockState != DockState.Unknown);
        }

        [Fact]
        public void StartsWithTheStandardViewItsStripsAndWindowsAndConnectsToTheDiscoveredDevice()
        {
            ProgramSession.Run(session =>
            {
                // With no --view argument the window opens the Standard view. The connect strip
                // sits in the top tool strip panel, and the viewer and functions windows are
                // docked.
                Assert.Equal("Standard", session.ActiveView.Name);
                ToolStripPanel strips = session.Field<ToolStripPanel>("topToolStripPanel");
                Assert.Contains(session.ConnectToolStrip, strips.Controls.Cast<Control>());
                DockPanel dockPanel = session.Field<DockPanel>("dockPanel");
                Assert.True(Shown(dockPanel, typeof(ViewerForm)));
                Assert.True(Shown(dockPanel, typeof(FunctionsForm)));

                // Connect with no argument connects to the discovered device. The model's name and
                // StandIn's connection state confirm it below.
                session.Connect();

                Assert.Equal(ProgramSession.DeviceName, session.SessionController.ConnectedSensor.Name);
                Assert.True(session.StandIn.IsConnected);
            });
        }

        [Fact]
        public void TheChosenViewAndASwitchShowTheirWindows()
        {
            ProgramSession.Run(session =>
            {
                DockPanel dockPanel = session.Field<DockPanel>("dockPanel");
                // The --view=Calibration argument to Run makes Calibration the starting view,
                // shows its window and enables its menu item.
                Assert.Equal("Calibration", session.ActiveView.Name);
                Assert.True(Shown(dockPanel, typeof(CalibrationForm)));
                Assert.True(session.Field<ToolStripMenuItem>("calibrationToolStripMenuItem").Enabled);

                // The private setActiveView is called with a view name. The switch to Monitoring
                // must also hide the calibration window.
                ToolSession_Call(session.Form, "setActiveView", "Monitoring");

                Assert.Equal(ViewType.Monitoring, session.ActiveView.ViewType);
                Assert.True(Shown(dockPanel, typeof(MonitoringForm)));
                Assert.False(Shown(dockPanel, typeof(CalibrationForm)));
            }, true, "--view=Calibration");
        }

        [Fact]
        public void ViewsAreSavedAsAddedSavedAndDeleted()
        {
            ProgramSession.Run(session =>
            {
                // A six-hex-digit suffix taken from a GUID in N format, for example "Test view
                // 3f9a1c", keeps the name unique in viewDirectory.
                string name = "Test view " + Guid.NewGuid().ToString("N").Substring(0, 6);
                session.On<ViewSaveAsForm>(form =>
                {
                    ToolSession_Field<TextBox>(form, "nameTextBox").Text = name;
                    ProgramSession.Press(form, "okButton");
                });
                session.Click("saveViewAsToolStripMenuItem");
                // Save As writes two files, name.svx and the same path with a .dpx extension. The
                // .svx loads back as a UserDefined view.
                string svx = Path.Combine(session.Field<string>("viewDirectory"), name + ".svx");
                Assert.True(File.Exists(svx));
                Assert.True(File.Exists(Path.ChangeExtension(svx, "dpx")));
                Assert.Equal(ViewType.UserDefined, Sensor.Forms.Views.View.Load(svx).ViewType);

                session.On<AddView>(form =>
                {
                    ToolSession_Field<TextBox>(form, "nameTextBox").Text = name + " copy";
                    ProgramSession.Press(form, "okButton");
                });
                // Adding a view makes the copy the active view, and that user view allows both
                // editing and deleting.
                session.Click("addViewToolStripMenuItem");
                Assert.Equal(name + " copy", session.ActiveView.Name);
                Assert.True(session.ActiveView.EditAllowed && session.ActiveView.DeleteAllowed);
                // Beside the grip of a user view every menu keeps its place on the menu strip.
                MenuStrip menu = session.Field<MenuStrip>("menuStrip");
                Assert.Equal(ToolStripGripStyle.Visible, menu.GripStyle);
                Assert.All(menu.Items.Cast<ToolStripItem>().Where(item => item.Available), item => Assert.Equal(ToolStripItemPlacement.Main, item.Placement));

                session.Click("saveViewToolStripMenuItem");
                session.Answer = DialogResult.Yes;
                // Delete asks for confirmation, which is answered Yes. The copy's .svx is removed
                // and the window falls back to the view named in defaultView.
                session.Click("deleteViewToolStripMenuItem");
                Assert.False(File.Exists(Path.Combine(session.Field<string>("viewDirectory"), name + " copy.svx")));
                Assert.Equal(session.Field<string>("defaultView"), session.ActiveView.Name);

                // The first saved view is made active again by name so that delete removes its
                // .svx too, leaving no test views behind.
                ToolSession_Call(session.Form, "setActiveView", name);
                session.Click("deleteViewToolStripMenuItem");
                Assert.False(File.Exists(svx));
            });
        }

        [Fact]
        public void ConnectsToAManuallyAddedAddress()
        {
            ProgramSession.Run(session =>
            {
                // dialogs counts the AddNetworkDeviceForm openings. add is read at each opening
                // and set back to false after use, so only the first form after add = true is
                // accepted.
                int dialogs = 0;
                bool add = false;
                session.Dialog = open =>
                {
                    AddNetworkDeviceForm form = open as AddNetworkDeviceForm;
                    if (form != null)
                    {
                        // Only the first dialog of a choice adds; one that opens again is cancelled.
                        dialogs++;
                        form.DeviceName = "Manual entry";
                        form.IPAddressBytes = IPAddress.Loopback.GetAddressBytes();
                        ProgramSession.Press(form, add ? "okButton" : "cancelButton");
                        add = false;
                        return true;
                    }
                    if (open is NetworkDevicesManager)
                    {
                        // Deletes the added device, and the list is refreshed as its timer does.
                        ListView list = ToolSession_Field<ListView>(open, "listView");
                        // Selects only the items whose text starts with "Manual entry". Every
                        // other item is deselected.
                        foreach (ListViewItem item in list.Items)
                            item.Selected = item.Text.StartsWith("Manual entry");
                        ToolSession_Call(open, "deleteNetworkDevices", null, EventArgs.Empty);
                        // UpdatedeviceToolStripComboBox is called on the connect strip by name, so
                        // the combo drops the deleted entry before the manager closes.
                        ToolSession_Call(session.ConnectToolStrip, "UpdatedeviceToolStripComboBox");
                        ProgramSession.Press(open, "closeButton");
                        return true;
                    }
                    return false;
                };
                // Selecting the simulator first gives the combo an earlier choice to return to.
                object simulator = session.Device("Sensor stand-in 1.0.0");
                session.Devices.SelectedItem = simulator;
                // With add false, choosing AddDevice opens the form once and cancels it, and the
                // selection goes back to the simulator.
                session.Devices.SelectedItem = session.Device(Sensor.Properties.Resources.AddDevice);
                Assert.Equal(1, dialogs);
                Assert.Equal(simulator.ToString(), session.Devices.SelectedItem.ToString());

                // Each choice opens its dialog once; the device manager gives back the earlier choice.
                add = true;
                // With add true, the form is accepted with the loopback address, and the new
                // "Manual entry" item becomes the selection.
                session.Devices.SelectedItem = session.Device(Sensor.Properties.Resources.AddDevice);
                Assert.Equal(2, dialogs);
                Assert.StartsWith("Manual entry", session.Devices.SelectedItem.ToString());
                session.Devices.SelectedItem = simulator;
                // ManageDevice opens NetworkDevicesManager, which deletes the manual entry. No add
                // form opens, so dialogs stays at 2, and the selection goes back to the simulator.
                session.Devices.SelectedItem = session.Device(Sensor.Properties.Resources.ManageDevice);
                Assert.Equal(2, dialogs);
                Assert.Equal(simulator.ToString(), session.Devices.SelectedItem.ToString());

                add = true;
                session.Devices.SelectedItem = session.Device(Sensor.Properties.Resources.AddDevice);
                Assert.Equal(3, dialogs);
                // A third add creates the manual entry again. Dialog is cleared so that no handler
                // answers windows during the connect, and connecting to that item brings the
                // session online.
                session.Dialog = null;
                session.Connect(session.Device("Manual entry"));

                Assert.True(session.SessionController.IsOnline);
            });
        }

        [Fact]
        public void StartsAndConnectsTheSimulatorEntry()
        {
            ProgramSession.Run(session =>
            {
                // The simulator entry is started and connected. ConnectedToSimulator is true while
                // online and false once the disconnect has been waited out.
                session.Connect(session.Device("Sensor stand-in 1.0.0"));

                Assert.True(session.SessionController.IsOnline);
                Assert.True(session.ConnectToolStrip.ConnectedToSimulator);
                session.ConnectToolStrip.DisconnectNow();
                ProgramSession.Pump(() => !session.SessionController.IsOnline);
                Assert.False(session.ConnectToolStrip.ConnectedToSimulator);
            }, false);
        }

        [Fact]
        public void AnAdministratorSetsAPasswordAndLogsInWithItButNotWithAnother()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                // Sets user Chief with matching new and confirm passwords. The connected sensor's
                // current user is Chief afterwards.
                session.On<ChangePasswordForm>(form =>
                {
                    ToolSession_Field<TextBox>(form, "userNameTextBox").Text = "Chief";
                    ToolSession_Field<TextBox>(form, "newPasswordTextBox").Text = "secret";
                    ToolSession_Field<TextBox>(form, "confirmPasswordTextBox").Text = "secret";
                    ProgramSession.Press(form, "okButton");
                });
                session.Click("changeLoginPasswordToolStripMenuItem");
                Assert.Equal("Chief", session.SessionController.ConnectedSensor.CurrentUser.UserName);

                string password = "wrong";
                // One LoginForm handler serves both attempts. With "wrong" it types that password
                // and sets password to null, so a login form that opens again in that attempt is
                // cancelled.
                session.On<LoginForm>(form =>
                {
                    if (password == null)
                    {
                        ProgramSession.Press(form, "cancelButton");
                        return;
                    }
                    ToolSession_Field<TextBox>(form, "passwordTextBox").Text = password;
                    if (password == "wrong") password = null;
                    ProgramSession.Press(form, "okButton");
                });
                session.Messages.Clear();
                session.Click("loginAsToolStripMenuItem");
                // The wrong password must produce an error box.
                Assert.Contains(session.Messages, m => m.EndsWith(": " + Sensor.Properties.Resources.ErrorBoxTitle));

                password = "secret";
                session.Messages.Clear();
                session.Click("loginAsToolStripMenuItem");
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(": " + Sensor.Properties.Resources.ErrorBoxTitle));
                // The right password logs in with no error box, and CurrentUserLevel reads 100.
                Assert.Equal(100, session.SessionController.ConnectedSensor.CurrentUserLevel);
            });
        }

        [Fact]
        public void LogsInAsAnotherUser()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                session.On<LoginForm>(form =>
                {
                    ComboBox users = ToolSession_Field<ComboBox>(form, "userComboBox");
                    // The user is picked from the combo's UserEntry items by UserName. First
                    // throws if there is no Operator entry.
                    users.SelectedItem = users.Items.Cast<Sensor.Core.UserEntry>().First(u => u.UserName == "Operator");
                    ProgramSession.Press(form, "okButton");
                });
                session.Click("loginAsToolStripMenuItem");

                Assert.Equal("Operator", session.SessionController.ConnectedSensor.CurrentUser.UserName);
                // The status bar label must show the new user's name.
                Assert.Contains("Operator", session.Field<ToolStripStatusLabel>("userLevelToolStripStatusLabel").Text);
            });
        }

        [Fact]
        public void ARefusedGuiVersionAndADeviceThatStopsAnsweringLeaveTheProgramOffline()
        {
            ProgramSession.Run(session =>
            {
                // A RequiredGuiVersion of 9 << 24 = 150994944 makes StandIn refuse this program.
                // Connecting leaves it offline with an error box.
                session.StandIn.RequiredGuiVersion = (9 << 24);
                session.Connect(session.Device(ProgramSession.DeviceName));
                Assert.False(session.SessionController.IsOnline);
                Assert.Contains(session.Messages, m => m.EndsWith(": " + Sensor.Properties.Resources.ErrorBoxTitle));

                // The requirement is set back to 0, and the combo entry is read before Stop, so
                // the connect goes to a listed entry whose device no longer answers.
                session.StandIn.RequiredGuiVersion = 0;
                object entry = session.Device(ProgramSession.DeviceName);
                session.StandIn.Stop();
                session.Messages.Clear();
                session.Connect(entry);
                Assert.False(session.SessionController.IsOnline);
                Assert.Contains(session.Messages, m => m.EndsWith(": " + Sensor.Properties.Resources.ErrorBoxTitle));
                // After the failed connect, the connect button is still enabled for another try.
                Assert.True(ToolSession_Field<ToolStripButton>(session.ConnectToolStrip, "connectToolStripButton").Enabled);
            });
        }

        /// <summary>
        /// Forwards to Tests.Tools.ToolSession.Field, reading the member of owner that has the
        /// given name as T.
        /// </summary>
        private static T ToolSession_Field<T>(object owner, string name)
        {
            return Tests.Tools.ToolSession.Field<T>(owner, name);
        }

        /// <summary>
        /// Forwards to Tests.Tools.ToolSession.Call, invoking the method of owner that has the
        /// given name with args, and returns its result.
        /// </summary>
        private static object ToolSession_Call(object owner, string name, params object[] args)
        {
            return Tests.Tools.ToolSession.Call(owner, name, args);
        }
    }
}
