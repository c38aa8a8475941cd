/*
 * Dialog for choosing a sensor's process-communication interface and protocol from a two-level
 * tree, showing the settings controls of the chosen pair and writing the choice back to the
 * sensor. The constructor registers one settings control per interface and per protocol in two
 * dictionaries keyed by type. On Load, updateFromData builds the tree from those dictionaries,
 * using the sensor's table of supported pairs when it has one and otherwise only its current pair,
 * and then selects the current node. Selecting a node makes treeView_AfterSelect place the
 * controls stored in the node Tags into the two panels. OkButton_Click commits those controls and
 * the sensor, and when anything reported a change, it offers to save global settings, reboot and
 * disconnect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Forms.ProcessCommunication
{
    public class ProcessCommunicationForm : Form
    {
        /// <summary>
        /// Sensor model shared with every registered settings control. It is read to build the tree
        /// and written by the OK handler.
        /// </summary>
        private SensorGlobal sensor;
        private CommandController commandController;
        private ConnectToolStrip connectToolStrip;
        /// <summary>
        /// Settings controls keyed by the type each one reports about itself. Tree nodes carry
        /// these same instances as Tags, so a control keeps its edits while the user moves between
        /// nodes.
        /// </summary>
        private Dictionary<SensorGlobal.ProtocolTypes, ProtocolControl> protocolControls = new Dictionary<SensorGlobal.ProtocolTypes, ProtocolControl>();
        private Dictionary<SensorGlobal.InterfaceTypes, InterfaceControl> interfaceControls = new Dictionary<SensorGlobal.InterfaceTypes, InterfaceControl>();
        /// <summary>
        /// Set by updateFromData to true when the sensor gives no combination table. The OK handler
        /// then leaves the stored interface and protocol untouched on deactivation.
        /// </summary>
        private bool oldSensor = false;

        private IContainer components;
        private TreeView treeView;
        private GroupBox interfaceGroupBox;
        private GroupBox protocolGroupBox;
        private GroupBox interfaceProtocolGroupBox;
        private Button cancelButton;
        private Button OkButton;
        private Panel interfacePanel;
        private Panel protocolPanel;
        private CheckBox allowProgrammChangeCheckBox;
        private GroupBox allowProgrammChangeGroupBox;

        /// <summary>
        /// Leaves sensor and both controllers null and registers no controls, so updateFromData
        /// returns at once and the tree stays empty.
        /// </summary>
        public ProcessCommunicationForm()
        {
            InitializeComponent();
        }

        public ProcessCommunicationForm(SensorGlobal sensor, CommandController commandController, ConnectToolStrip connectToolStrip)
        {
            if (sensor == null)
            {
                throw new ArgumentNullException("sensor");
            }

            if (commandController == null)
            {
                throw new ArgumentNullException("programController");
            }

            if (connectToolStrip == null)
            {
                throw new ArgumentNullException("connectToolStrip");
            }

            // Controls are registered after the layout is built but before Load fires, so
            // updateFromData sees the full dictionaries.
            InitializeComponent();

            this.sensor = sensor;
            this.commandController = commandController;
            this.connectToolStrip = connectToolStrip;

            // Interfaces registrieren
            AddInterfaceControl(new InterfaceUnknownControl());
            AddInterfaceControl(new InterfaceRS232Control(sensor));
            AddInterfaceControl(new InterfaceEthernetControl(sensor));
            AddInterfaceControl(new InterfaceEthernetClientControl(sensor));
            AddInterfaceControl(new InterfaceCANControl(sensor));
            AddInterfaceControl(new InterfaceSercosIIIControl(sensor));

            // Protokolle registrieren
            AddProtocolControl(new ProtocolUnknownControl());
            AddProtocolControl(new Protocol3964RControl(sensor));
            AddProtocolControl(new ProtocolSchunkControl(sensor));
            AddProtocolControl(new ProtocolCANopenControl(sensor));
            AddProtocolControl(new ProtocolASCIIControl(sensor));
            AddProtocolControl(new ProtocolBinaryControl(sensor));
            AddProtocolControl(new ProtocolSercosFspIOControl(sensor));
            AddProtocolControl(new ProtocolModbusTcpControl(sensor));
        }

        private void ProcessCommunicationForm_Load(object sender, EventArgs e)
        {
            updateFromData();
        }

        private void updateFromData()
        {
            if (sensor == null)
            {
                return;
            }

            treeView.Nodes.Clear();
            TreeNode deactivateProcessComNode = new TreeNode(Sensor.Properties.Resources.DeactivateProcessCommunication);
            // A two-dimensional table in which column 0 holds an interface type value and column 1
            // a protocol type value. Length counts every cell, so with two columns Length / 2 is
            // the row count: 3 rows give Length 6, and i runs from 0 to 2.
            var temp = sensor.SupportedProtocolsInterfacesCombinations;

            // Aufbau Baum
            TreeNode selectedInterfaceNode = null;
            TreeNode selectedProtocolNode = null;

            if (sensor.SupportedProtocolsInterfacesCombinationsSupported)
            {
                // Sonderfall: Gerät deaktiviert
                for (int i = 0; i < temp.Length / 2; i++)
                {
                    // The deactivate node enters the tree only if some row pairs Unknown with
                    // Unknown.
                    if (temp[i, 0] == (int)SensorGlobal.InterfaceTypes.Unknown
                        && temp[i, 1] == (int)SensorGlobal.ProtocolTypes.Unknown)
                    {
                        treeView.Nodes.Add(deactivateProcessComNode);
                    }
                }

                // neue MGS
                oldSensor = false;
                // An interface node is created only on its first supported protocol, so interfaces
                // without one never appear. Tree order follows the dictionaries, not the rows. The
                // Unknown pair is the deactivate node above.
                foreach (var ifKey in interfaceControls.Keys)
                {
                    // Reset for each interface, so its node is created only when the first
                    // matching protocol is found.
                    TreeNode interfaceNode = null;
                    foreach (var proKey in protocolControls.Keys)
                    {
                        for (int i = 0; i < temp.Length / 2; i++)
                        {
                            if (temp[i, 0] == (int)ifKey
                                && temp[i, 1] == (int)proKey
                                && !(ifKey == SensorGlobal.InterfaceTypes.Unknown && proKey == SensorGlobal.ProtocolTypes.Unknown))
                            {
                                if (interfaceNode == null)
                                {
                                    interfaceNode = new TreeNode(interfaceControls[ifKey].InterfaceName);
                                    interfaceNode.Tag = interfaceControls[ifKey];
                                    treeView.Nodes.Add(interfaceNode);

                                    if (sensor.InterfaceType == ifKey)
                                    {
                                        selectedInterfaceNode = interfaceNode;
                                    }
                                }

                                TreeNode protocolNode = new TreeNode(protocolControls[proKey].ProtocolName);
                                protocolNode.Tag = protocolControls[proKey];
                                interfaceNode.Nodes.Add(protocolNode);

                                // Remembers the node that matches the sensor's current pair, so it
                                // can be selected after the tree is built.
                                if (sensor.InterfaceType == ifKey
                                    && sensor.ProtocolType == proKey)
                                {
                                    selectedProtocolNode = protocolNode;
                                }
                            }
                        }
                    }
                }
                
                // The current interface may be missing from the table. The steps below still add
                // the current setting to the tree, so it can be shown and selected.
                if (sensor.InterfaceType != SensorGlobal.InterfaceTypes.Unknown)
                {
                    if (selectedInterfaceNode == null)
                    {
                        // Looks the interface up among the registered controls. If it is not
                        // registered either, the code falls back to the control stored under the
                        // value -1, and the indexer throws KeyNotFoundException if nothing is
                        // registered under that value.
                        foreach (var key in interfaceControls.Keys)
                        {
                            if (key == sensor.InterfaceType)
                            {
                                selectedInterfaceNode = new TreeNode(interfaceControls[key].InterfaceName);
                                selectedInterfaceNode.Tag = interfaceControls[key];
                                treeView.Nodes.Add(selectedInterfaceNode);

                                break;
                            }
                        }

                        if (selectedInterfaceNode == null)
                        {
                            selectedInterfaceNode = new TreeNode(interfaceControls[(SensorGlobal.InterfaceTypes)(-1)].InterfaceName);
                            selectedInterfaceNode.Tag = interfaceControls[(SensorGlobal.InterfaceTypes)(-1)];
                            treeView.Nodes.Add(selectedInterfaceNode);
                        }
                    }

                    // The protocol goes under whichever interface node was chosen above, whether
                    // that node came from the table or was just added. The same -1 fallback
                    // applies.
                    if (selectedProtocolNode == null)
                    {
                        foreach (var key in protocolControls.Keys)
                        {
                            if (key == sensor.ProtocolType)
                            {
                                selectedProtocolNode = new TreeNode(protocolControls[key].ProtocolName);
                                selectedProtocolNode.Tag = protocolControls[key];
                                selectedInterfaceNode.Nodes.Add(selectedProtocolNode);

                                break;
                            }
                        }

                        if (selectedProtocolNode == null)
                        {
                            selectedProtocolNode = new TreeNode(protocolControls[(SensorGlobal.ProtocolTypes)(-1)].ProtocolName);
                            selectedProtocolNode.Tag = protocolControls[(SensorGlobal.ProtocolTypes)(-1)];
                            selectedInterfaceNode.Nodes.Add(selectedProtocolNode);
                        }
                    }
                }
            }
            else
            {
                // alte MGS
                treeView.Nodes.Add(deactivateProcessComNode);
                // Without a table, the tree holds only the deactivate node and the sensor's
                // current pair, so no other combination can be chosen.
                oldSensor = true;

                // Sonderfall
                if (sensor.InterfaceType == SensorGlobal.InterfaceTypes.Unknown)
                {
                    if (sensor.ProtocolType == SensorGlobal.ProtocolTypes.Unknown)
                    {
                        // Gerät deaktiviert
                        selectedProtocolNode = deactivateProcessComNode;
                    }
                    else
                    {
                        // Falsche Kombination, nimm RS232
                        selectedInterfaceNode = new TreeNode(interfaceControls[SensorGlobal.InterfaceTypes.RS232].InterfaceName);
                        selectedInterfaceNode.Tag = interfaceControls[SensorGlobal.InterfaceTypes.RS232];
                        treeView.Nodes.Add(selectedInterfaceNode);

                        foreach (var key in protocolControls.Keys)
                        {
                            if (key == sensor.ProtocolType)
                            {
                                selectedProtocolNode = new TreeNode(protocolControls[key].ProtocolName);
                                selectedProtocolNode.Tag = protocolControls[key];
                                selectedInterfaceNode.Nodes.Add(selectedProtocolNode);

                                break;
                            }
                        }

                        if (selectedProtocolNode == null)
                        {
                            selectedProtocolNode = new TreeNode(protocolControls[(SensorGlobal.ProtocolTypes)(-1)].ProtocolName);
                            selectedProtocolNode.Tag = protocolControls[(SensorGlobal.ProtocolTypes)(-1)];
                            selectedInterfaceNode.Nodes.Add(selectedProtocolNode);
                        }
                    }
                }
                else
                {
                    // alles ok, beide Einträge gefunden
                    foreach (var key in interfaceControls.Keys)
                    {
                        // Here both levels are looked up every time, with the same -1 fallback as
                        // for sensors that give a table.
                        if (key == sensor.InterfaceType)
                        {
                            selectedInterfaceNode = new TreeNode(interfaceControls[key].InterfaceName);
                            selectedInterfaceNode.Tag = interfaceControls[key];
                            treeView.Nodes.Add(selectedInterfaceNode);

                            break;
                        }
                    }

                    if (selectedInterfaceNode == null)
                    {
                        selectedInterfaceNode = new TreeNode(interfaceControls[(SensorGlobal.InterfaceTypes)(-1)].InterfaceName);
                        selectedInterfaceNode.Tag = interfaceControls[(SensorGlobal.InterfaceTypes)(-1)];
                        treeView.Nodes.Add(selectedInterfaceNode);
                    }

                    foreach (var key in protocolControls.Keys)
                    {
                        if (key == sensor.ProtocolType)
                        {
                            selectedProtocolNode = new TreeNode(protocolControls[key].ProtocolName);
                            selectedProtocolNode.Tag = protocolControls[key];
                            selectedInterfaceNode.Nodes.Add(selectedProtocolNode);

                            break;
                        }
                    }

                    if (selectedProtocolNode == null)
                    {
                        selectedProtocolNode = new TreeNode(protocolControls[(SensorGlobal.ProtocolTypes)(-1)].ProtocolName);
                        selectedProtocolNode.Tag = protocolControls[(SensorGlobal.ProtocolTypes)(-1)];
                        selectedInterfaceNode.Nodes.Add(selectedProtocolNode);
                    }
                }
            }

            // Setting SelectedNode raises AfterSelect, which fills the panels and sets the enabled
            // states; the steps below run afterwards and override those states. If
            // selectedProtocolNode is still null, nothing is selected.
            if (sensor.CommunicationEnabled)
            {
                treeView.SelectedNode = selectedProtocolNode;
            }
            else
            {
                treeView.SelectedNode = deactivateProcessComNode;
            }

            // Expands every interface so all protocol nodes are visible, then gives the tree
            // focus.
            treeView.ExpandAll();
            treeView.Select();

            // When the sensor cannot store the program-change flag, the box shows as checked but
            // is disabled, and the OK handler does not write it.
            if (sensor.ProcessCommunicationProgramChangeAllowedSupported)
            {
                allowProgrammChangeGroupBox.Enabled = true;
                allowProgrammChangeCheckBox.Checked = sensor.ProcessCommunicationProgramChangeAllowed;
            }
            else
            {
                allowProgrammChangeGroupBox.Enabled = false;
                allowProgrammChangeCheckBox.Checked = true;
            }

            // nicht wählbar bei nicht Design
            if (sensor.CurrentUserLevel < (int)SensorGlobal.UserLevelType.Design)
            {
                // Users below the Design level can view but not change anything. The tree's group
                // box and OK are disabled as well, so nothing can be saved from the dialog.
                interfaceGroupBox.Enabled = false;
                interfaceProtocolGroupBox.Enabled = false;
                protocolGroupBox.Enabled = false;
                allowProgrammChangeGroupBox.Enabled = false;
                OkButton.Enabled = false;
            }
        }

        private void AddProtocolControl(ProtocolControl control)
        {
            // Indexer assignment means a duplicate type replaces the earlier control instead of
            // throwing as Add would.
            protocolControls[control.ProtocolType] = control;
        }

        private void AddInterfaceControl(InterfaceControl control)
        {
            interfaceControls[control.InterfaceType] = control;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK is disabled and the dialog stays open.
            if (treeView.SelectedNode == null)
            {
                OkButton.Enabled = false;
                return;
            }

            bool changed = false;

            // Prozesskommunikation deaktiviert
            if (treeView.SelectedNode.Tag == null)
            {
                // Only the deactivate node has a null Tag. For old sensors the stored interface
                // and protocol stay as they are, and only communication is switched off.
                if (!oldSensor)
                {
                    // sonst schon Unknown welcher beim update nicht mitkommt
                    if (sensor.InterfaceType != SensorGlobal.InterfaceTypes.Unknown)
                    {
                        sensor.InterfaceType = SensorGlobal.InterfaceTypes.Unknown;
                        changed = true;
                    }

                    if (sensor.ProtocolType != SensorGlobal.ProtocolTypes.Unknown)
                    {
                        sensor.ProtocolType = SensorGlobal.ProtocolTypes.Unknown;
                        changed = true;
                    }
                }

                // The disabled state is committed whether or not the types changed. Only a change
                // of types decides whether the reboot prompt below appears.
                sensor.CommunicationEnabled = false;
                sensor.Commit();
            }
            else
            {
                // An interface node carries no protocol control, so OK is disabled and nothing is
                // written. AfterSelect already disables OK for such nodes.
                ProtocolControl protocol = treeView.SelectedNode.Tag as ProtocolControl;
                if (protocol == null)
                {
                    OkButton.Enabled = false;
                    return;
                }

                // Protocol nodes are always added under an interface node, so Parent is set here.
                InterfaceControl iface = treeView.SelectedNode.Parent.Tag as InterfaceControl;
                if (iface == null)
                {
                    OkButton.Enabled = false;
                    return;
                }

                // Using |= instead of || makes both commits run even when the first returns true.
                // Either result marks a change, as does a new interface or protocol type below.
                changed |= iface.Commit();
                changed |= protocol.Commit();

                if (sensor.InterfaceType != iface.InterfaceType)
                {
                    sensor.InterfaceType = iface.InterfaceType;
                    changed = true;
                }

                if (sensor.ProtocolType != protocol.ProtocolType)
                {
                    sensor.ProtocolType = protocol.ProtocolType;
                    changed = true;
                }

                if (sensor.ProcessCommunicationProgramChangeAllowedSupported)
                {
                    sensor.ProcessCommunicationProgramChangeAllowed = allowProgrammChangeCheckBox.Checked;
                }

                sensor.CommunicationEnabled = true;
                sensor.Commit();
            }

            // globales Speichern auf der MGS beim neu Starten des Echtzeitsystems anstossen
            if (changed)
            {
                DialogResult rst;

                // reboot per command möglich?
                if (sensor.DeviceRebootSupported)
                {
                    // Both prompts ask Yes or No. Only the message text depends on whether the
                    // device can be rebooted by command.
                    rst = MessageBox.Show(Sensor.Properties.Resources.ProcessComSaveReboot,
                        Sensor.Properties.Resources.ProcessComSaveRebootTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    rst = MessageBox.Show(Sensor.Properties.Resources.ProcessComSaveRebootManually,
                        Sensor.Properties.Resources.ProcessComSaveRebootTitle,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                }

                // On Yes, global settings are saved first, then a reboot on disconnect is
                // requested when supported, and then the connection is dropped. On No, all three
                // steps are skipped, but the sensor commits above still stand.
                if (rst == DialogResult.Yes)
                {
                    // Programm speichern
                    commandController.SaveGlobalSettings();

                    // Stays false when reboot is unsupported, which selects the message saying
                    // that no reboot happened.
                    bool rebootSucceed = false;

                    if (sensor.DeviceRebootSupported)
                    {
                        rebootSucceed = commandController.RebootOnDisconnect();
                    }

                    // A message appears only if the disconnect fails, and the text depends on
                    // whether the reboot request succeeded.
                    if (!connectToolStrip.Disconnect())
                    {
                        if (rebootSucceed)
                        {
                            InformationBox.Show(Sensor.Properties.Resources.NoDisconnect);
                        }
                        else
                        {
                            InformationBox.Show(Sensor.Properties.Resources.NoDisconnectNoReboot);
                        }
                    }
                }
            }

            // Every path that reaches here closes the dialog, whatever the answer to the prompt.
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Interfaceknoten vom Baum selektiert, also Unterknoten deaktivieren
            if (e.Node.Tag is InterfaceControl)
            {
                // Each panel holds one control at a time. Clear detaches the previous control, and
                // the same dictionary instance is added again on a later selection, so its entries
                // survive switching nodes.
                interfacePanel.Controls.Clear();
                interfacePanel.Controls.Add((Control)e.Node.Tag);
                interfaceGroupBox.Text = Sensor.Properties.Resources.Interface + ": " + (e.Node.Tag as InterfaceControl).InterfaceName;

                protocolPanel.Controls.Clear();
                protocolGroupBox.Text = Sensor.Properties.Resources.Protocol;

                interfaceGroupBox.Enabled = true;
                protocolGroupBox.Enabled = false;
                allowProgrammChangeGroupBox.Enabled = false;
                // A bare interface node is not a complete choice, so the protocol group, the
                // program-change group and OK are disabled.
                OkButton.Enabled = false;
            }
            else
            {
                // Enabled for protocol nodes and also for the deactivate node, whose null Tag
                // takes the inner else path.
                OkButton.Enabled = true;

                // das sollte der letzte aktivierten Knoten sein
                if (e.Node.Tag is ProtocolControl)
                {
                    // Interfaceknoten ist Elternknoten
                    if (e.Node.Parent.Tag is InterfaceControl)
                    {
                        interfacePanel.Controls.Clear();
                        interfacePanel.Controls.Add((Control)e.Node.Parent.Tag);
                        interfaceGroupBox.Text = Sensor.Properties.Resources.Interface + ": " + (e.Node.Parent.Tag as InterfaceControl).InterfaceName;
                    }

                    protocolPanel.Controls.Clear();
                    protocolPanel.Controls.Add((Control)e.Node.Tag);
                    protocolGroupBox.Text = Sensor.Properties.Resources.Protocol + ": " + (e.Node.Tag as ProtocolControl).ProtocolName;

                    interfaceGroupBox.Enabled = true;
                    protocolGroupBox.Enabled = true;
                    allowProgrammChangeGroupBox.Enabled = true;
                }
                else
                {
                    // The deactivate node empties both panels and resets the group titles to plain
                    // labels.
                    interfacePanel.Controls.Clear();
                    interfaceGroupBox.Text = Sensor.Properties.Resources.Interface;

                    protocolPanel.Controls.Clear();
                    protocolGroupBox.Text = Sensor.Properties.Resources.Protocol;

                    interfaceGroupBox.Enabled = false;
                    protocolGroupBox.Enabled = false;
                    allowProgrammChangeGroupBox.Enabled = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls from the form's resources and wires up Load,
        /// AfterSelect and both button handlers. cancelButton is also the form's CancelButton, so
        /// pressing Escape runs its Close.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProcessCommunicationForm));
            this.treeView = new TreeView();
            this.interfaceGroupBox = new GroupBox();
            this.interfacePanel = new Panel();
            this.protocolGroupBox = new GroupBox();
            this.protocolPanel = new Panel();
            this.interfaceProtocolGroupBox = new GroupBox();
            this.cancelButton = new Button();
            this.OkButton = new Button();
            this.allowProgrammChangeCheckBox = new CheckBox();
            this.allowProgrammChangeGroupBox = new GroupBox();
            this.interfaceGroupBox.SuspendLayout();
            this.protocolGroupBox.SuspendLayout();
            this.interfaceProtocolGroupBox.SuspendLayout();
            this.allowProgrammChangeGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // treeView
            //
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.HideSelection = false;
            this.treeView.Name = "treeView";
            this.treeView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
            //
            // interfaceGroupBox
            //
            resources.ApplyResources(this.interfaceGroupBox, "interfaceGroupBox");
            this.interfaceGroupBox.Controls.Add(this.interfacePanel);
            this.interfaceGroupBox.Name = "interfaceGroupBox";
            this.interfaceGroupBox.TabStop = false;
            //
            // interfacePanel
            //
            resources.ApplyResources(this.interfacePanel, "interfacePanel");
            this.interfacePanel.Name = "interfacePanel";
            //
            // protocolGroupBox
            //
            resources.ApplyResources(this.protocolGroupBox, "protocolGroupBox");
            this.protocolGroupBox.Controls.Add(this.protocolPanel);
            this.protocolGroupBox.Name = "protocolGroupBox";
            this.protocolGroupBox.TabStop = false;
            //
            // protocolPanel
            //
            resources.ApplyResources(this.protocolPanel, "protocolPanel");
            this.protocolPanel.Name = "protocolPanel";
            //
            // interfaceProtocolGroupBox
            //
            this.interfaceProtocolGroupBox.Controls.Add(this.treeView);
            resources.ApplyResources(this.interfaceProtocolGroupBox, "interfaceProtocolGroupBox");
            this.interfaceProtocolGroupBox.Name = "interfaceProtocolGroupBox";
            this.interfaceProtocolGroupBox.TabStop = false;
            //
            // cancelButton
            //
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            //
            // OkButton
            //
            resources.ApplyResources(this.OkButton, "OkButton");
            this.OkButton.Name = "OkButton";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new EventHandler(this.OkButton_Click);
            //
            // allowProgrammChangeCheckBox
            //
            resources.ApplyResources(this.allowProgrammChangeCheckBox, "allowProgrammChangeCheckBox");
            this.allowProgrammChangeCheckBox.Name = "allowProgrammChangeCheckBox";
            this.allowProgrammChangeCheckBox.UseVisualStyleBackColor = true;
            //
            // allowProgrammChangeGroupBox
            //
            this.allowProgrammChangeGroupBox.Controls.Add(this.allowProgrammChangeCheckBox);
            resources.ApplyResources(this.allowProgrammChangeGroupBox, "allowProgrammChangeGroupBox");
            this.allowProgrammChangeGroupBox.Name = "allowProgrammChangeGroupBox";
            this.allowProgrammChangeGroupBox.TabStop = false;
            //
            // ProcessCommunicationForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.allowProgrammChangeGroupBox);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.interfaceProtocolGroupBox);
            this.Controls.Add(this.protocolGroupBox);
            this.Controls.Add(this.interfaceGroupBox);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessCommunicationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ProcessCommunicationForm_Load);
            this.interfaceGroupBox.ResumeLayout(false);
            this.protocolGroupBox.ResumeLayout(false);
            this.interfaceProtocolGroupBox.ResumeLayout(false);
            this.allowProgrammChangeGroupBox.ResumeLayout(false);
            this.allowProgrammChangeGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
