using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Foundation.Forms;
using Foundation.IO.Ports;
using Foundation.Windows.Forms;
using Sensor.Core;
using Sensor.Forms;
using Sensor.Model;
using Xunit;
using ToolSession = Tests.Tools.ToolSession;

namespace Tests.Setup
{
    /// <summary>
    /// The device, program and image jobs of the main window's menus, against the sensor stand-in.
    /// </summary>
    public class DeviceJobTests
    {
        private static readonly string Error = ": " + Sensor.Properties.Resources.ErrorBoxTitle;

        private static void Accept(Form dialog)
        {
            ((Button)dialog.AcceptButton).PerformClick();
        }

        [Fact]
        public void DeviceInformationIsShownAndThePropertiesRenameTheDevice()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                session.Click("deviceInformationToolStripMenuItem");
                Assert.Contains(session.Messages, m => m.StartsWith("DeviceInfoForm"));

                session.On<DevicePropertiesForm>(form =>
                {
                    ToolSession.Field<TextBox>(form, "nameTextBox").Text = "Renamed";
                    Accept(form);
                });
                session.Click("propertiesToolStripMenuItem");

                Assert.Equal("Renamed", session.SessionController.ConnectedSensor.Name);
                Assert.StartsWith("Renamed", session.ConnectToolStrip.ConnectedDeviceItem.Text);
            });
        }

        [Fact]
        public void NetworkSettingsOfTheConnectedAndOfAnUnconnectedDeviceAreSaved()
        {
            ProgramSession.Run(session =>
            {
                Device found = (Device)((ImageComboItem)session.Device(ProgramSession.DeviceName)).Tag;
                session.Connect();
                session.Answer = DialogResult.No;
                session.On<NetworkSettingsForm>(form =>
                {
                    ToolSession.Field<RadioButton>(form, "staticRadioButton1").Checked = true;
                    ToolSession.Field<IPAddressControl>(form, "ipAddress1").SetAddressBytes(new byte[] { 127, 0, 0, 2 });
                    ToolSession.Field<IPAddressControl>(form, "subnetmask1").SetAddressBytes(new byte[] { 255, 0, 0, 0 });
                    ProgramSession.Press(form, "oKbutton");
                });
                session.Click("networkSettingsToolStripMenuItem");
                Assert.Equal(new byte[] { 127, 0, 0, 2 }, session.SessionController.ConnectedSensor.IPv4ConfigAddress);
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(Error));

                session.ConnectToolStrip.DisconnectNow();
                ProgramSession.Pump(() => !session.SessionController.IsOnline);
                UnconnectedRequestController unconnected = session.Field<UnconnectedRequestController>("unconnectedRequestController");
                Device udp = new Device(session.Field<Sensor.IO.DeviceController>("deviceController").UdpTransport, found.DeviceID, "255.255.255.255:57005",
                    found.Name, Device.DeviceType.Broadcast, found.GUID, found.LastSeen, Device.StatusType.Unknown, 0, false, "", found.InterfaceAddress);
                session.On<NetworkSettingsForm>(form =>
                {
                    Assert.Equal(new byte[] { 127, 0, 0, 2 }, ToolSession.Field<IPAddressControl>(form, "ipAddress1").GetAddressBytes());
                    ToolSession.Field<IPAddressControl>(form, "ipAddress1").SetAddressBytes(new byte[] { 127, 0, 0, 3 });
                    ProgramSession.Press(form, "oKbutton");
                });
                session.Messages.Clear();
                unconnected.ChangeIPAddress(udp);
                Assert.Contains(session.Messages, m => m.StartsWith("NetworkSettingsForm"));
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(Error));
            });
        }

        [Fact]
        public void SettingsAreSavedAndTheDeviceIsUpdatedAndResetToFactorySettings()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                session.Click("saveDeviceSettingsToolStripMenuItem");
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(Error));

                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                DeviceUpdateData update = new DeviceUpdateData();
                update.SystemType = sensor.DeviceSystemType;
                update.UpdateVersion = sensor.SensorSoftwareVersion + 1;
                update.Bytes = new byte[] { 1, 2, 3 };
                update.CreateDigest();
                string file = Path.Combine(session.Folder, "device.upd");
                using (FileStream stream = File.Create(file))
                    DeviceUpdateData.Write(update, stream);
                session.On<DeviceUpdateForm>(form =>
                {
                    ToolSession.Field<TextBox>(form, "fileTextBox").Text = file;
                    ProgramSession.Press(form, "updateButton");
                });
                session.Click("updateDeviceToolStripMenuItem");
                ProgramSession.Pump(() => !session.SessionController.IsOnline);
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(Error));

                session.Connect();
                session.On<ResetToFactorySettingsForm>(form => ProgramSession.Press(form, "okButton"));
                session.Click("resetToFactorySettingsToolStripMenuItem");
                ProgramSession.Pump(() => !session.SessionController.IsOnline);
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(Error));
            });
        }

        [Fact]
        public void OutputModeKeypadAndDigitalIOSettingsReachTheDevice()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                ToolSession.Call(session.Form, "positionAnalogToolStripMenuItem_Click", null, System.EventArgs.Empty);
                Assert.Equal(SensorGlobal.IOModeType.PositionAnalog, sensor.IOMode);
                ToolSession.Call(session.Form, "disableKeypadToolStripMenuItem_Click", null, System.EventArgs.Empty);
                Assert.False(sensor.KeypadEnabled);
                ToolSession.Call(session.Form, "enableKeypadToolStripMenuItem_Click", null, System.EventArgs.Empty);
                Assert.True(sensor.KeypadEnabled);

                session.On<ReadyOutputForm>(form => Accept(form));
                session.Click("digitalIOSettingsToolStripMenuItem");
                Assert.Contains(session.Messages, m => m.StartsWith("ReadyOutputForm"));
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(Error));
            });
        }

        [Fact]
        public void ProgramsAreCreatedRenamedSavedToTheDeviceAndToAFileAndOpenedAgain()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                string name = "Second";
                session.Answer = DialogResult.No;
                session.Dialog = open =>
                {
                    if (open is NewProgramForm)
                    {
                        ToolSession.Field<UTF8TextBox>(open, "programNameTextBox").Text = name;
                        ProgramSession.Press(open, "OKButton");
                        return true;
                    }
                    if (open is SaveToDeviceAsForm)
                    {
                        ToolSession.Field<UTF8TextBox>(open, "filenameUtf8TextBox").Text = "Saved";
                        ProgramSession.Press(open, "saveButton");
                        return true;
                    }
                    return false;
                };
                session.Click("newToolStripMenuItem");
                Assert.Equal("Second", sensor.ActiveProgram.Name);

                name = "Third";
                session.Click("renameToolStripMenuItem");
                Assert.Equal("Third", sensor.ActiveProgram.Name);
                session.Click("saveAsToDeviceToolStripMenuItem");
                Assert.Contains(sensor.Programs, p => p.Name == "Saved");
                session.Click("setAsStartupToolStripMenuItem");
                Assert.Equal(sensor.ActiveProgram.Key, sensor.StartupProgramKey);

                string file = Path.Combine(session.Folder, "third.sp");
                session.FilePath = file;
                session.Click("saveAsToolStripMenuItem");
                Assert.True(File.Exists(file));
                name = "From file";
                session.Click("openToolStripMenuItem");
                Assert.Equal("From file", sensor.ActiveProgram.Name);

                session.Click("manageProgramsToolStripMenuItem");
                Assert.Contains(session.Messages, m => m.StartsWith("ProgramManager"));
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(Error));
            });
        }

        [Fact]
        public void ImagesAreCapturedShownLiveLoadedSavedAndCapturingIsSwitched()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                session.Click("captureImageToolStripButton");
                Assert.NotNull(sensor.Image);

                session.Click("liveVideoToolStripButton");
                ProgramSession.Pump(() => session.SessionController.IsLiveVideo);
                session.Click("liveVideoToolStripButton");
                ProgramSession.Pump(() => !session.SessionController.IsLiveVideo);

                string saved = Path.Combine(session.Folder, "saved.png");
                session.FilePath = saved;
                session.Click("saveImageToolStripButton");
                Assert.True(File.Exists(saved));
                session.Click("loadImageToolStripButton");
                Assert.DoesNotContain(session.Messages, m => m.EndsWith(Error));

                // A metafile (an empty EMF: its header and end record) is refused, and the window stays enabled.
                string drawing = Path.Combine(session.Folder, "drawing.emf");
                using (BinaryWriter emf = new BinaryWriter(File.Create(drawing)))
                {
                    foreach (int word in new[] { 1, 88, 0, 0, 99, 99, 0, 0, 2000, 2000, 0x464D4520, 0x10000, 108, 2, 1, 0, 0, 0, 1024, 768, 320, 240, 14, 20, 0, 16, 20 })
                        emf.Write(word);
                }
                session.FilePath = drawing;
                session.Click("loadImageToolStripButton");
                Assert.Contains(session.Messages, m => m.EndsWith(Error));
                Assert.True(session.Form.Enabled);
                session.Messages.Clear();

                // A JPEG sensor's image is saved as a bitmap with the overlay; a place that root too
                // cannot write to fails the save, and the format and the window come back.
                sensor.CurrentImageFormat = PictureFormat.JPEG;
                sensor.Commit();
                ToolSession.Field<SaveFileDialog>(session.Field<ImageController>("imageController"), "saveImageFileDialog").FilterIndex = 2;
                session.FilePath = "/sys/kernel/saved.png";
                session.Click("saveImageToolStripButton");
                Assert.Contains(session.Messages, m => m.EndsWith(Error));
                Assert.True(session.Form.Enabled);
                Assert.Equal(PictureFormat.JPEG, sensor.CurrentImageFormat);

                bool capturing = sensor.CaptureEnabled;
                session.Click("disableImageCapturingToolStripButton");
                Assert.Equal(!capturing, sensor.CaptureEnabled);
                Assert.Equal(capturing ? Sensor.Properties.Resources.EnableImageCapturing : Sensor.Properties.Resources.DisableImageCapturing,
                    session.Field<ToolStripItem>("disableImageCapturingToolStripButton").Text);
                session.Click("disableImageCapturingToolStripButton");
                Assert.Equal(capturing, sensor.CaptureEnabled);
            });
        }

        [Fact]
        public void OptionsAboutAndHelpOpenTheirWindows()
        {
            ProgramSession.Run(session =>
            {
                session.Click("optionsToolStripMenuItem");
                session.Click("aboutToolStripMenuItem");
                Assert.Contains(session.Messages, m => m.StartsWith("PreferencesForm"));
                Assert.Contains(session.Messages, m => m.StartsWith("AboutForm"));
                // The help files stand next to SensorSetup.exe, not next to the test runner, so the help item is off.
                Assert.False(session.Field<ToolStripItem>("helpToolStripMenuItem").Enabled);
            });
        }

        [Fact]
        public void QuittingAsksToSaveTheChangedProgramAndDisconnects()
        {
            ProgramSession.Run(session =>
            {
                session.Connect();
                SensorGlobal sensor = session.SessionController.ConnectedSensor;
                sensor.ActiveProgram.Name = "Changed";
                sensor.ActiveProgram.IsModified = true;
                sensor.ActiveProgram.Commit();
                session.Answer = DialogResult.Yes;

                session.Form.Close();
                ProgramSession.Pump(() => session.Form.IsDisposed || !session.Form.Visible);

                Assert.Contains(session.Messages, m => m.EndsWith(": " + Sensor.Properties.Resources.QuitProgramTitle));
                Assert.False(session.StandIn.IsConnected);
            });
        }
    }
}
