/*
 * Drives ProcessCommunicationForm through the same calls MainForm uses. Each test first writes an
 * interface and protocol pair into the sensor model through Open, then edits a control found by
 * its name and presses OK through Ok. Open, Ok and the tests all share the EditorSession's Sensor.
 * After the click, Ok rereads the process communication settings, so the asserts check values read
 * back rather than values the form holds. session.Questions collects the save and restart
 * questions the form asked, which lets a test tell which edits asked one.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Foundation.Windows.Forms;
using Sensor.Forms;
using Sensor.Forms.ProcessCommunication;
using Sensor.Model;
using Xunit;

namespace Tests.Editors
{
    /// <summary>
    /// The interface and protocol editors in ProcessCommunicationForm as MainForm opens it, against
    /// the sensor stand-in. Each test makes its pair the sensor's current one, which the dialog
    /// selects on opening.
    /// </summary>
    public class ProcessCommunicationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for every test, so each test gets its own
        /// session, and Dispose releases it afterwards.
        /// </summary>
        readonly EditorSession session = new EditorSession();
        readonly CommandController commands = new CommandController();
        // Used only when the save and restart question is answered with Yes.
        readonly ConnectToolStrip strip = new ConnectToolStrip();

        public ProcessCommunicationTests()
        {
            // The form is built in Open with this controller, so the session's SessionController
            // must be wired in before any test opens it.
            commands.SessionController = session.SessionController;
        }

        public void Dispose()
        {
            session.Dispose();
        }

        SensorGlobal Sensor
        {
            get { return session.Sensor; }
        }

        /// <summary>
        /// Writes the pair and switches communication on, then commits, all before the form exists,
        /// so the form reads the pair back as the sensor's current one. The ints are cast to the
        /// enums unchecked and come straight from the test data. Pump follows Show so the form's
        /// opening work has run before the caller looks up controls.
        /// </summary>
        ProcessCommunicationForm Open(int iface, int protocol)
        {
            session.Enter();
            Sensor.InterfaceType = (SensorGlobal.InterfaceTypes)iface;
            Sensor.ProtocolType = (SensorGlobal.ProtocolTypes)protocol;
            Sensor.CommunicationEnabled = true;
            Sensor.Commit();
            ProcessCommunicationForm form = new ProcessCommunicationForm(Sensor, commands, strip);
            form.Show(session.Host);
            EditorSession.Pump();
            return form;
        }

        /// <summary>
        /// Clicks OK by the button's control name and pumps so the click's handlers finish. It then
        /// rereads the keys under the prefix "Sensor.Core.IO.Process." so the asserts see what the
        /// sensor now holds.
        /// </summary>
        void Ok(ProcessCommunicationForm form)
        {
            EditorSession.Find<Button>(form, "OkButton").PerformClick();
            EditorSession.Pump();
            EditorSession.Reread(Sensor, "Sensor.Core.IO.Process.");
        }

        /// <summary>
        /// A setting changed in the editor of the pair reaches the sensor with OK; interface
        /// settings, an ID of the Schunk protocol and another type ask to save and restart, the
        /// others do not. Opening shows the sensor's settings (the stored pair's editors).
        /// </summary>
        [Theory]
        [InlineData(2, 10, "portNumericUpDown", "5020", "EthernetTCPPort", "5020", true)]
        [InlineData(8, 6, "addressControl", "127.0.0.2", "EthernetTcpClientAddress", "127.0.0.2", true)]
        [InlineData(5, 5, "nodeIdNumericUpDown", "42", "CanNodeId", "42", true)]
        [InlineData(6, 8, "slaveAddressNumericUpDown", "7", "SercosSlaveAddress", "7", true)]
        [InlineData(1, 1, "ModulIDBox", "12", "SchunkModuleID", "12", true)]
        [InlineData(1, 2, "CharacterTimeoutUpDown", "200", "P3964RCharackterTimeout", "200000", false)]
        [InlineData(1, 7, "numberEndCharacterTextBox", ";", "AsciiNumberEnd", ";", false)]
        [InlineData(5, 5, "WorldRadioButton", "True", "ProcessCommunicationCoordinateSystem", "World", false)]
        [InlineData(6, 8, "WorldRadioButton", "True", "ProcessCommunicationCoordinateSystem", "World", false)]
        [InlineData(8, 6, "WorldRadioButton", "True", "ProcessCommunicationCoordinateSystem", "World", false)]
        [InlineData(2, 10, "WorldRadioButton", "True", "ProcessCommunicationCoordinateSystem", "World", false)]
        public void ASettingEditedReachesTheSensor(int iface, int protocol, string control, string value, string property, string stored, bool asks)
        {
            // Opening this pair makes its editors the ones shown. The check that the box is
            // visible and its parent enabled proves the edit goes to the active editor, not to a
            // hidden one of another pair.
            ProcessCommunicationForm form = Open(iface, protocol);
            Control box = EditorSession.Find<Control>(form, control);
            Assert.True(box.Visible && box.Parent.Enabled);

            // Each control kind takes the value its own way: a NumericUpDown gets the parsed
            // decimal, and a RadioButton is only checked, so its "True" is never read. An
            // IPAddressControl gets the four parsed bytes, and any other control gets the text.
            if (box is NumericUpDown) ((NumericUpDown)box).Value = decimal.Parse(value);
            else if (box is RadioButton) ((RadioButton)box).Checked = true;
            else if (box is IPAddressControl) ((IPAddressControl)box).SetAddressBytes(IPAddress.Parse(value).GetAddressBytes());
            else box.Text = value;
            Ok(form);

            // The property is read by reflection and compared as a string, so the stored form may
            // differ from the typed one. For example, 200 typed in CharacterTimeoutUpDown is
            // expected back as 200000 in P3964RCharackterTimeout.
            Assert.Equal(stored, Sensor.GetType().GetProperty(property).GetValue(Sensor, null).ToString());
            Assert.Equal((SensorGlobal.InterfaceTypes)iface, Sensor.InterfaceType);
            Assert.Equal((SensorGlobal.ProtocolTypes)protocol, Sensor.ProtocolType);
            // asks is true exactly when at least one question was recorded during OK.
            Assert.Equal(asks, session.Questions.Count > 0);
        }

        [Fact]
        public void TheSerialEditorShowsTheSensorsRateAndUnknownTypesGetTheUnknownEditors()
        {
            // The rate is set before Open, so the combo box shows it on opening. SelectedItem is
            // compared with the int 19200, so the items are boxed ints.
            Sensor.RS232BaudRate = 19200;
            ProcessCommunicationForm form = Open(1, 0);
            Assert.Equal(19200, EditorSession.Find<ComboBox>(form, "baudRateComboBox").SelectedItem);
            // Protocol 0 on interface 1 puts a ProtocolUnknownControl first in protocolPanel.
            Assert.NotNull(EditorSession.Find<Control>(form, "protocolPanel").Controls[0] as ProtocolUnknownControl);

            Ok(form);
            Assert.Equal(SensorGlobal.ProtocolTypes.Unknown, Sensor.ProtocolType);
            // OK on this pair stores ProtocolTypes.Unknown and records exactly one question.
            Assert.Single(session.Questions);

            // Interface 0 gets an InterfaceUnknownControl first in interfacePanel.
            form = Open(0, 2);
            Assert.NotNull(EditorSession.Find<Control>(form, "interfacePanel").Controls[0] as InterfaceUnknownControl);
        }

        /// <summary>
        /// The Unknown pair that the device lists is the deactivate node alone, which switches the
        /// process communication off.
        /// </summary>
        [Fact]
        public void TheUnknownPairIsTheDeactivateNodeThatSwitchesTheCommunicationOff()
        {
            ProcessCommunicationForm form = Open(1, 2);
            TreeView tree = EditorSession.Find<TreeView>(form, "treeView");
            // No tree node carries the InterfaceUnknownControl as its tag.
            Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>(), node => node.Tag is InterfaceUnknownControl);

            // The deactivate node is found as the only node whose Tag is null. Single fails if
            // there is none or there are several.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(node => node.Tag == null);
            Ok(form);
            // With that node selected, OK turns communication off and sets the interface to
            // Unknown.
            Assert.False(Sensor.CommunicationEnabled);
            Assert.Equal(SensorGlobal.InterfaceTypes.Unknown, Sensor.InterfaceType);
        }

        [Fact]
        public void OpeningWritesNothingAndAForbiddenStoredNumberEndStays()
        {
            // Values are stored and committed before any form opens: a character timeout of 900000
            // and the character '5' as the number end.
            Sensor.P3964RCharackterTimeout = 900000;
            Sensor.AsciiNumberEnd = '5';
            Sensor.Commit();

            // The form is opened and closed without OK. The Commit after it would send anything
            // the opening had written.
            Open(1, 2).Close();
            Sensor.Commit();
            // OK on the protocol 7 editor, which shows AsciiNumberEnd, must also leave the stored
            // number end as it was.
            Ok(Open(1, 7));

            Assert.Equal(900000, Sensor.P3964RCharackterTimeout);
            Assert.Equal('5', Sensor.AsciiNumberEnd);
        }

        [Fact]
        public void AnIdOutOfRangeIsRefused()
        {
            ProcessCommunicationForm form = Open(1, 1);
            TextBox id = EditorSession.Find<TextBox>(form, "ModulIDBox");
            // Typing 300 is enough to get a refusal; no OK is needed. The ErrorProvider is read
            // from the errorProvider field of the ID box's parent, and a non-empty error text for
            // the box means the input is refused.
            id.Text = "300";
            ErrorProvider errors = Tools.ToolSession.Field<ErrorProvider>(id.Parent, "errorProvider");
            Assert.NotEqual("", errors.GetError(id));
        }
    }
}
