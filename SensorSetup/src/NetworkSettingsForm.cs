/*
 * Two modal WinForms dialogs. NetworkSettingsForm takes a configuration type, four address byte
 * arrays, a list of supported types and a user level from the caller, applies them to its controls
 * on Load, and keeps them updated while radio buttons change. On OK it copies the addresses back
 * from whichever static group is active. updateFromData is the one place that turns the current
 * type into radio states, tab presence, enabled address boxes and visibility, and every radio
 * handler ends by calling it. OpenForm lists a sorted set of program references, preselects
 * entries, and closes with OK only once an item is selected.
 */
using System;
using System.Windows.Forms;

namespace Sensor.Forms {
	public class NetworkSettingsForm : Form {
		/// <summary>
		/// The one mode value that the radio handlers write and that updateFromData, ipchanged and
		/// oKbutton_Click read.
		/// </summary>
		private Sensor.Model.SensorGlobal.IPv4ConfigurationType ipv4ConfigurationType;
		/// <summary>
		/// Both static groups share these arrays: setIPbox fills the enabled group from them and
		/// oKbutton_Click overwrites them from that same group, so the caller's values appear in
		/// group 1 for Static and in group 2 for DHCP_Static.
		/// </summary>
		private byte[] ipAddress, subnetmask, gateway, dnsserver;
		/// <summary>
		/// Compared as ints against the enum values; must be non-null by the time the form loads,
		/// because intArrayContains iterates it with foreach.
		/// </summary>
		private int[] supportedConfigurationTypes;
		/// <summary>
		/// Any value below 100, including the default 0 when never set, locks both tab pages and
		/// the OK button in updateFromData.
		/// </summary>
		private int userLevel;
		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl;
		
		private System.Windows.Forms.TabPage generalTabPage;
		private System.Windows.Forms.TabPage alternateTabPage;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button oKbutton;

		// General Tab Page
		private System.Windows.Forms.GroupBox staticGroupBox1;
		private System.Windows.Forms.RadioButton staticRadioButton1;
		private System.Windows.Forms.RadioButton dhcpRadioButton;
		
		private System.Windows.Forms.Label ipAddressLabel1;
		private System.Windows.Forms.Label dnsServerLabel1;
		private System.Windows.Forms.Label defaultGatewayLabel1;
		private System.Windows.Forms.Label subnetmaskLabel1;
		private System.Windows.Forms.RadioButton zeroconfRadioButton;

		// Alternate Tab Page
		private System.Windows.Forms.GroupBox staticGroupBox2;
		private System.Windows.Forms.Label dnsServerLabel2;
		private System.Windows.Forms.Label defaultGatewayLabel2;
		private System.Windows.Forms.Label subnetmaskLabel2;
		private System.Windows.Forms.Label ipAddressLabel2;
		private System.Windows.Forms.RadioButton staticRadioButton2;

		private Foundation.Windows.Forms.IPAddressControl ipAddress1;
		private Foundation.Windows.Forms.IPAddressControl dnsserver1;
		private Foundation.Windows.Forms.IPAddressControl gateway1;
		private Foundation.Windows.Forms.IPAddressControl subnetmask1;

		private Foundation.Windows.Forms.IPAddressControl dnsserver2;
		private Foundation.Windows.Forms.IPAddressControl gateway2;
		private Foundation.Windows.Forms.IPAddressControl subnetmask2;
		private Foundation.Windows.Forms.IPAddressControl ipAddress2;

		#endregion
		#region Routines

		public Sensor.Model.SensorGlobal.IPv4ConfigurationType Ipv4ConfigurationType {
			get { return ipv4ConfigurationType; }
			set { ipv4ConfigurationType = value; }
		}

		public byte[] IpAddress {
			get { return ipAddress; }
			set { ipAddress = value; }
		}

		public byte[] Subnetmask {
			get { return subnetmask; }
			set { subnetmask = value; }
		}

		public byte[] Gateway {
			get { return gateway; }
			set { gateway = value; }
		}

		public byte[] DNSserver {
			get { return dnsserver; }
			set { dnsserver = value; }
		}

		public int[] SupportedConfigurationTypes {
			get { return supportedConfigurationTypes; }
			set { supportedConfigurationTypes = value; }
		}

		public int UserLevel {
			get { return userLevel; }
			set { userLevel = value; }
		}

		/// <summary>
		/// Only builds the controls; the properties are first applied in the Load handler, so
		/// values set between construction and ShowDialog take effect.
		/// </summary>
		public NetworkSettingsForm() {
			InitializeComponent();
		}

		/// <summary>
		/// Setting Checked here raises the CheckedChanged handlers, which can set the type and
		/// re-enter this method before it returns. Any type outside the four cases leaves the radio
		/// buttons and address boxes unchanged, but the visibility and user-level rules below still
		/// apply.
		/// </summary>
		private void updateFromData() {
			switch(ipv4ConfigurationType) {
				case Sensor.Model.SensorGlobal.IPv4ConfigurationType.Static_autoriteAllowed: {
						dhcpRadioButton.Checked = false;
						zeroconfRadioButton.Checked = false;
						staticRadioButton1.Checked = false;
						staticRadioButton2.Checked = false;
						setIPbox(false, false);
						// Static mode removes the alternate page and the other modes put it back;
						// the Contains check keeps it from being added twice.
						if (!tabControl.TabPages.Contains(alternateTabPage))
							tabControl.TabPages.Add(alternateTabPage);
					}break;
				// DHCP and zeroconf can both be checked because they sit on different tab pages,
				// so each belongs to its own radio group.
				case Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Zeroconf: {
						dhcpRadioButton.Checked = true;
						zeroconfRadioButton.Checked = true;
						staticRadioButton1.Checked = false;
						staticRadioButton2.Checked = false;
						setIPbox(false, false);
						if(!tabControl.TabPages.Contains(alternateTabPage))
							tabControl.TabPages.Add(alternateTabPage);
					}break;
				case Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Static: {
						dhcpRadioButton.Checked = true;
						zeroconfRadioButton.Checked = false;
						staticRadioButton1.Checked = false;
						staticRadioButton2.Checked = true;
						setIPbox(false, true);
						if(!tabControl.TabPages.Contains(alternateTabPage))
							tabControl.TabPages.Add(alternateTabPage);
					}break;
				case Sensor.Model.SensorGlobal.IPv4ConfigurationType.Static: {
						dhcpRadioButton.Checked = false;
						zeroconfRadioButton.Checked = false;
						staticRadioButton1.Checked = true;
						staticRadioButton2.Checked = false;
						setIPbox(true, false);
						tabControl.TabPages.Remove(alternateTabPage);
					}break;
			}
			// Runs after the switch, so it applies in every mode. Example: supported {Static,
			// DHCP_Zeroconf} shows staticRadioButton1, zeroconf and DHCP, and hides
			// staticRadioButton2 and group 2.
			if(intArrayContains(supportedConfigurationTypes, Sensor.Model.SensorGlobal.IPv4ConfigurationType.Static)) {
				staticRadioButton1.Visible = true;
				staticRadioButton1.Enabled = true;
				staticGroupBox1.Visible = true;
			} else {
				staticRadioButton1.Visible = false;
				staticRadioButton1.Enabled = false;
				staticGroupBox1.Visible = false;
			}
			if(intArrayContains(supportedConfigurationTypes, Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Static)) {
				staticRadioButton2.Visible = true;
				staticRadioButton2.Enabled = true;
				staticGroupBox2.Visible = true;
			} else {
				staticRadioButton2.Visible = false;
				staticRadioButton2.Enabled = false;
				staticGroupBox2.Visible = false;
			}
			if(intArrayContains(supportedConfigurationTypes, Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Zeroconf)) {
				zeroconfRadioButton.Visible = true;
				zeroconfRadioButton.Enabled = true;
			} else {
				zeroconfRadioButton.Visible = false;
				zeroconfRadioButton.Enabled = false;
			}
			// The DHCP choice is offered when either DHCP variant is supported.
			if(intArrayContains(supportedConfigurationTypes, Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Static) || intArrayContains(supportedConfigurationTypes, Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Zeroconf)) {
				dhcpRadioButton.Visible = true;
				dhcpRadioButton.Enabled = true;
			} else {
				dhcpRadioButton.Visible = false;
				dhcpRadioButton.Enabled = false;
			}
			// This branch only disables; nothing in this method enables these controls again.
			if(userLevel < 100) {
				alternateTabPage.Enabled = false;
				generalTabPage.Enabled = false;
				oKbutton.Enabled = false;
			}
		}

		/// <summary>
		/// Linear scan comparing each entry with the enum cast to int; an empty array gives false.
		/// </summary>
		private bool intArrayContains(int[] array, Sensor.Model.SensorGlobal.IPv4ConfigurationType type) {
			foreach(int current in array) {
				if(current == (int)type) return true;
			}
			return false;
		}

		/// <summary>
		/// enabled1 drives the general group and enabled2 the alternate group. Example: DHCP_Static
		/// passes (false, true), so group 1 is disabled and cleared while group 2 shows the stored
		/// addresses.
		/// </summary>
		private void setIPbox(bool enabled1, bool enabled2) {
			ipAddressLabel1.Enabled = enabled1;
			ipAddressLabel2.Enabled = enabled2;

			subnetmaskLabel1.Enabled = enabled1;
			subnetmaskLabel2.Enabled = enabled2;

			defaultGatewayLabel1.Enabled = enabled1;
			defaultGatewayLabel2.Enabled = enabled2;

			dnsServerLabel1.Enabled = enabled1;
			dnsServerLabel2.Enabled = enabled2;

			ipAddress1.Enabled = enabled1;
			ipAddress2.Enabled = enabled2;

			subnetmask1.Enabled = enabled1;
			subnetmask2.Enabled = enabled2;

			gateway1.Enabled = enabled1;
			gateway2.Enabled = enabled2;

			dnsserver1.Enabled = enabled1;
			dnsserver2.Enabled = enabled2;

			// Every enabled group is loaded from the shared fields, so switching modes shows the
			// caller's values and not edits made in the other group.
			if(enabled1) {
				ipAddress1.SetAddressBytes(ipAddress);
				subnetmask1.SetAddressBytes(subnetmask);
				gateway1.SetAddressBytes(gateway);
				dnsserver1.SetAddressBytes(dnsserver);
			} else {
				ipAddress1.Clear();
				subnetmask1.Clear();
				gateway1.Clear();
				dnsserver1.Clear();
			}
			if(enabled2) {
				ipAddress2.SetAddressBytes(ipAddress);
				subnetmask2.SetAddressBytes(subnetmask);
				gateway2.SetAddressBytes(gateway);
				dnsserver2.SetAddressBytes(dnsserver);
			} else {
				ipAddress2.Clear();
				subnetmask2.Clear();
				gateway2.Clear();
				dnsserver2.Clear();
			}
		}

		#endregion
		
		/// <summary>
		/// First point at which the caller's property values reach the controls.
		/// </summary>
		private void NetworkSettingsForm_Load(object sender, EventArgs e) {
			updateFromData();
		}

		/// <summary>
		/// CheckedChanged also fires when the button is unchecked, so only the checked state acts.
		/// Trace when zeroconf is unavailable: the type becomes DHCP_Zeroconf, checking
		/// staticRadioButton2 switches it to DHCP_Static through that handler, and the final
		/// updateFromData runs with DHCP_Static.
		/// </summary>
		private void dhcpRadioButton_CheckedChanged(object sender, EventArgs e) {
			if(dhcpRadioButton.Checked) {
				ipv4ConfigurationType = Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Zeroconf;
				if(!zeroconfRadioButton.Enabled) {
					staticRadioButton2.Checked = true;
				}
				updateFromData();
			}
		}

		private void staticRadioButton1_CheckedChanged(object sender, EventArgs e) {
			if(staticRadioButton1.Checked) {
				ipv4ConfigurationType = Sensor.Model.SensorGlobal.IPv4ConfigurationType.Static;
				updateFromData();
			}
		}

		/// <summary>
		/// zeroconf sits on the other page from DHCP, so DHCP must also be checked before this
		/// counts as DHCP_Zeroconf.
		/// </summary>
		private void zeroconfRadioButton_CheckedChanged(object sender, EventArgs e) {
			if(zeroconfRadioButton.Checked && dhcpRadioButton.Checked) {
				ipv4ConfigurationType = Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Zeroconf;
				updateFromData();
			}
		}

		private void staticRadioButton2_CheckedChanged(object sender, EventArgs e) {
			if(staticRadioButton2.Checked) {
				ipv4ConfigurationType = Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Static;
				updateFromData();
			}
		}
		
		/// <summary>
		/// Only the two static modes copy bytes back; in any other mode the arrays keep the values
		/// the caller passed in. Setting DialogResult closes the modal dialog, after which the
		/// caller reads the properties.
		/// </summary>
		private void oKbutton_Click(object sender, EventArgs e) {
			switch(ipv4ConfigurationType) {
				case Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Static: {
						ipAddress = ipAddress2.GetAddressBytes();
						subnetmask = subnetmask2.GetAddressBytes();
						gateway = gateway2.GetAddressBytes();
						dnsserver = dnsserver2.GetAddressBytes();
					}break;
				case Sensor.Model.SensorGlobal.IPv4ConfigurationType.Static: {
						ipAddress = ipAddress1.GetAddressBytes();
						subnetmask = subnetmask1.GetAddressBytes();
						gateway = gateway1.GetAddressBytes();
						dnsserver = dnsserver1.GetAddressBytes();
					}break;
			}

			DialogResult = DialogResult.OK;
		}
		
		private void cancelButton_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Wired to the IPChanged event of all eight address controls, but only the address and
		/// mask of the active group decide whether OK is enabled; gateway and DNS are not checked.
		/// Any other mode always enables OK.
		/// </summary>
		private void ipchanged(object sender, EventArgs e) {
			switch(ipv4ConfigurationType) {
				case Sensor.Model.SensorGlobal.IPv4ConfigurationType.DHCP_Static: {
						oKbutton.Enabled = ipAddress2.IsIPAddressValid && subnetmask2.IsIPAddressValid;
					}break;
				case Sensor.Model.SensorGlobal.IPv4ConfigurationType.Static: {
						oKbutton.Enabled = ipAddress1.IsIPAddressValid && subnetmask1.IsIPAddressValid;
					}break;
				default: {
						oKbutton.Enabled = true;
					}break;
			}
		}
		#region dispose
		#region InitializeComponent

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sensor.Forms.NetworkSettingsForm));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.generalTabPage = new System.Windows.Forms.TabPage();
			this.staticRadioButton1 = new System.Windows.Forms.RadioButton();
			this.staticGroupBox1 = new System.Windows.Forms.GroupBox();
			this.dnsserver1 = new Foundation.Windows.Forms.IPAddressControl();
			this.gateway1 = new Foundation.Windows.Forms.IPAddressControl();
			this.subnetmask1 = new Foundation.Windows.Forms.IPAddressControl();
			this.ipAddress1 = new Foundation.Windows.Forms.IPAddressControl();
			this.dnsServerLabel1 = new System.Windows.Forms.Label();
			this.defaultGatewayLabel1 = new System.Windows.Forms.Label();
			this.subnetmaskLabel1 = new System.Windows.Forms.Label();
			this.ipAddressLabel1 = new System.Windows.Forms.Label();
			this.dhcpRadioButton = new System.Windows.Forms.RadioButton();
			this.alternateTabPage = new System.Windows.Forms.TabPage();
			this.staticRadioButton2 = new System.Windows.Forms.RadioButton();
			this.zeroconfRadioButton = new System.Windows.Forms.RadioButton();
			this.staticGroupBox2 = new System.Windows.Forms.GroupBox();
			this.dnsserver2 = new Foundation.Windows.Forms.IPAddressControl();
			this.gateway2 = new Foundation.Windows.Forms.IPAddressControl();
			this.subnetmask2 = new Foundation.Windows.Forms.IPAddressControl();
			this.ipAddress2 = new Foundation.Windows.Forms.IPAddressControl();
			this.dnsServerLabel2 = new System.Windows.Forms.Label();
			this.defaultGatewayLabel2 = new System.Windows.Forms.Label();
			this.subnetmaskLabel2 = new System.Windows.Forms.Label();
			this.ipAddressLabel2 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.oKbutton = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.generalTabPage.SuspendLayout();
			this.staticGroupBox1.SuspendLayout();
			this.alternateTabPage.SuspendLayout();
			this.staticGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Controls.Add(this.generalTabPage);
			this.tabControl.Controls.Add(this.alternateTabPage);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			// 
			// generalTabPage
			// 
			this.generalTabPage.Controls.Add(this.staticRadioButton1);
			this.generalTabPage.Controls.Add(this.staticGroupBox1);
			this.generalTabPage.Controls.Add(this.dhcpRadioButton);
			resources.ApplyResources(this.generalTabPage, "generalTabPage");
			this.generalTabPage.Name = "generalTabPage";
			this.generalTabPage.UseVisualStyleBackColor = true;
			// 
			// staticRadioButton1
			// 
			resources.ApplyResources(this.staticRadioButton1, "staticRadioButton1");
			this.staticRadioButton1.BackColor = System.Drawing.Color.Transparent;
			this.staticRadioButton1.Name = "staticRadioButton1";
			this.staticRadioButton1.TabStop = true;
			this.staticRadioButton1.UseVisualStyleBackColor = false;
			this.staticRadioButton1.CheckedChanged += new System.EventHandler(this.staticRadioButton1_CheckedChanged);
			// 
			// staticGroupBox1
			// 
			resources.ApplyResources(this.staticGroupBox1, "staticGroupBox1");
			this.staticGroupBox1.Controls.Add(this.dnsserver1);
			this.staticGroupBox1.Controls.Add(this.gateway1);
			this.staticGroupBox1.Controls.Add(this.subnetmask1);
			this.staticGroupBox1.Controls.Add(this.ipAddress1);
			this.staticGroupBox1.Controls.Add(this.dnsServerLabel1);
			this.staticGroupBox1.Controls.Add(this.defaultGatewayLabel1);
			this.staticGroupBox1.Controls.Add(this.subnetmaskLabel1);
			this.staticGroupBox1.Controls.Add(this.ipAddressLabel1);
			this.staticGroupBox1.Name = "staticGroupBox1";
			this.staticGroupBox1.TabStop = false;
			// 
			// dnsserver1
			// 
			resources.ApplyResources(this.dnsserver1, "dnsserver1");
			this.dnsserver1.Name = "dnsserver1";
			this.dnsserver1.IPChanged += new System.EventHandler(this.ipchanged);
			// 
			// gateway1
			// 
			resources.ApplyResources(this.gateway1, "gateway1");
			this.gateway1.Name = "gateway1";
			this.gateway1.IPChanged += new System.EventHandler(this.ipchanged);
			// 
			// subnetmask1
			// 
			resources.ApplyResources(this.subnetmask1, "subnetmask1");
			this.subnetmask1.Name = "subnetmask1";
			this.subnetmask1.IPChanged += new System.EventHandler(this.ipchanged);
			// 
			// ipAddress1
			// 
			resources.ApplyResources(this.ipAddress1, "ipAddress1");
			this.ipAddress1.Name = "ipAddress1";
			this.ipAddress1.IPChanged += new System.EventHandler(this.ipchanged);
			// 
			// dnsServerLabel1
			// 
			resources.ApplyResources(this.dnsServerLabel1, "dnsServerLabel1");
			this.dnsServerLabel1.Name = "dnsServerLabel1";
			// 
			// defaultGatewayLabel1
			// 
			resources.ApplyResources(this.defaultGatewayLabel1, "defaultGatewayLabel1");
			this.defaultGatewayLabel1.Name = "defaultGatewayLabel1";
			// 
			// subnetmaskLabel1
			// 
			resources.ApplyResources(this.subnetmaskLabel1, "subnetmaskLabel1");
			this.subnetmaskLabel1.Name = "subnetmaskLabel1";
			// 
			// ipAddressLabel1
			// 
			resources.ApplyResources(this.ipAddressLabel1, "ipAddressLabel1");
			this.ipAddressLabel1.Name = "ipAddressLabel1";
			// 
			// dhcpRadioButton
			// 
			resources.ApplyResources(this.dhcpRadioButton, "dhcpRadioButton");
			this.dhcpRadioButton.Name = "dhcpRadioButton";
			this.dhcpRadioButton.TabStop = true;
			this.dhcpRadioButton.UseVisualStyleBackColor = true;
			this.dhcpRadioButton.CheckedChanged += new System.EventHandler(this.dhcpRadioButton_CheckedChanged);
			// 
			// alternateTabPage
			// 
			this.alternateTabPage.Controls.Add(this.staticRadioButton2);
			this.alternateTabPage.Controls.Add(this.zeroconfRadioButton);
			this.alternateTabPage.Controls.Add(this.staticGroupBox2);
			resources.ApplyResources(this.alternateTabPage, "alternateTabPage");
			this.alternateTabPage.Name = "alternateTabPage";
			this.alternateTabPage.UseVisualStyleBackColor = true;
			// 
			// staticRadioButton2
			// 
			resources.ApplyResources(this.staticRadioButton2, "staticRadioButton2");
			this.staticRadioButton2.BackColor = System.Drawing.Color.Transparent;
			this.staticRadioButton2.Name = "staticRadioButton2";
			this.staticRadioButton2.TabStop = true;
			this.staticRadioButton2.UseVisualStyleBackColor = false;
			this.staticRadioButton2.CheckedChanged += new System.EventHandler(this.staticRadioButton2_CheckedChanged);
			// 
			// zeroconfRadioButton
			// 
			resources.ApplyResources(this.zeroconfRadioButton, "zeroconfRadioButton");
			this.zeroconfRadioButton.Name = "zeroconfRadioButton";
			this.zeroconfRadioButton.TabStop = true;
			this.zeroconfRadioButton.UseVisualStyleBackColor = true;
			this.zeroconfRadioButton.CheckedChanged += new System.EventHandler(this.zeroconfRadioButton_CheckedChanged);
			// 
			// staticGroupBox2
			// 
			resources.ApplyResources(this.staticGroupBox2, "staticGroupBox2");
			this.staticGroupBox2.Controls.Add(this.dnsserver2);
			this.staticGroupBox2.Controls.Add(this.gateway2);
			this.staticGroupBox2.Controls.Add(this.subnetmask2);
			this.staticGroupBox2.Controls.Add(this.ipAddress2);
			this.staticGroupBox2.Controls.Add(this.dnsServerLabel2);
			this.staticGroupBox2.Controls.Add(this.defaultGatewayLabel2);
			this.staticGroupBox2.Controls.Add(this.subnetmaskLabel2);
			this.staticGroupBox2.Controls.Add(this.ipAddressLabel2);
			this.staticGroupBox2.Name = "staticGroupBox2";
			this.staticGroupBox2.TabStop = false;
			// 
			// dnsserver2
			// 
			resources.ApplyResources(this.dnsserver2, "dnsserver2");
			this.dnsserver2.Name = "dnsserver2";
			this.dnsserver2.IPChanged += new System.EventHandler(this.ipchanged);
			// 
			// gateway2
			// 
			resources.ApplyResources(this.gateway2, "gateway2");
			this.gateway2.Name = "gateway2";
			this.gateway2.IPChanged += new System.EventHandler(this.ipchanged);
			// 
			// subnetmask2
			// 
			resources.ApplyResources(this.subnetmask2, "subnetmask2");
			this.subnetmask2.Name = "subnetmask2";
			this.subnetmask2.IPChanged += new System.EventHandler(this.ipchanged);
			// 
			// ipAddress2
			// 
			resources.ApplyResources(this.ipAddress2, "ipAddress2");
			this.ipAddress2.Name = "ipAddress2";
			this.ipAddress2.IPChanged += new System.EventHandler(this.ipchanged);
			// 
			// dnsServerLabel2
			// 
			resources.ApplyResources(this.dnsServerLabel2, "dnsServerLabel2");
			this.dnsServerLabel2.Name = "dnsServerLabel2";
			// 
			// defaultGatewayLabel2
			// 
			resources.ApplyResources(this.defaultGatewayLabel2, "defaultGatewayLabel2");
			this.defaultGatewayLabel2.Name = "defaultGatewayLabel2";
			// 
			// subnetmaskLabel2
			// 
			resources.ApplyResources(this.subnetmaskLabel2, "subnetmaskLabel2");
			this.subnetmaskLabel2.Name = "subnetmaskLabel2";
			// 
			// ipAddressLabel2
			// 
			resources.ApplyResources(this.ipAddressLabel2, "ipAddressLabel2");
			this.ipAddressLabel2.Name = "ipAddressLabel2";
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// oKbutton
			// 
			resources.ApplyResources(this.oKbutton, "oKbutton");
			this.oKbutton.Name = "oKbutton";
			this.oKbutton.UseVisualStyleBackColor = true;
			this.oKbutton.Click += new System.EventHandler(this.oKbutton_Click);
			// 
			// NetworkSettingsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.oKbutton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.NetworkSettingsForm_Load);
			this.tabControl.ResumeLayout(false);
			this.generalTabPage.ResumeLayout(false);
			this.generalTabPage.PerformLayout();
			this.staticGroupBox1.ResumeLayout(false);
			this.staticGroupBox1.PerformLayout();
			this.alternateTabPage.ResumeLayout(false);
			this.alternateTabPage.PerformLayout();
			this.staticGroupBox2.ResumeLayout(false);
			this.staticGroupBox2.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		#endregion
	}
	
	/// <summary>
	/// Picks one program reference from a list and returns it through Selection once the dialog
	/// closes with OK.
	/// </summary>
	public class OpenForm : Form {
		/// <summary>
		/// Holds the caller's list object itself, sorted in place by its default ordering; the cast
		/// means the value passed in must be a List or null.
		/// </summary>
		private System.Collections.Generic.List<Sensor.Model.ProgramReference> programs;

		#region Windows Designer Generated Code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button openButton;
		private System.Windows.Forms.ListView programListView;
		private System.Windows.Forms.ColumnHeader nameHeader;
		private System.Windows.Forms.ColumnHeader identifierHeader;
		#endregion

		/// <summary>
		/// With null the list must be supplied through Programs before Load, because
		/// RegenerateListViewItems iterates it.
		/// </summary>
		public OpenForm() : this(null) { }

		public OpenForm(System.Collections.Generic.IList<Sensor.Model.ProgramReference> programs) {
			this.programs = (System.Collections.Generic.List<Sensor.Model.ProgramReference>)programs;
			if(this.programs != null)
				this.programs.Sort();

			InitializeComponent();
		}

		/// <summary>
		/// Setting this after Load does not refresh the view; the items are rebuilt only in the
		/// Load handler.
		/// </summary>
		public System.Collections.Generic.IList<Sensor.Model.ProgramReference> Programs {
			get { return programs; }
			set {
				programs = (System.Collections.Generic.List<Sensor.Model.ProgramReference>)value;
				if(programs != null)
					programs.Sort();
			}
		}

		public bool HasSelection {
			get { return (this.Selection != null); }
		}

		/// <summary>
		/// MultiSelect is off, so the first selected item is the only one; the result is null when
		/// nothing is selected.
		/// </summary>
		public Sensor.Model.ProgramReference Selection {
			get {
				Sensor.Model.ProgramReference result = null;

				if(this.programListView.SelectedItems.Count > 0)
					result = (this.programListView.SelectedItems[0].Tag as Sensor.Model.ProgramReference);

				return result;
			}
		}

		private void OpenForm_Load(object sender, EventArgs e) {
			RegenerateListViewItems();
			this.programListView.Focus();
		}

		private System.Windows.Forms.ListViewItem CreateProgramListViewItem(Sensor.Model.ProgramReference program) {
			return new System.Windows.Forms.ListViewItem() {
				Text = program.Name,
				SubItems = { program.PlcIdAsString },
				Tag = program,
				Selected = false
			};
		}

		private void RegenerateListViewItems() {
			// Records the selected key before the items are cleared, so that program can be
			// reselected; with no selection NoDomain is used as the key.
			Int16 selectedProgramKey = (this.HasSelection ? this.Selection.Key : Sensor.IO.DomainID.NoDomain);

			// BeginUpdate and EndUpdate must stay paired so redrawing is suppressed only while the
			// list is rebuilt.
			this.programListView.BeginUpdate();

			this.programListView.Items.Clear();
			foreach(Sensor.Model.ProgramReference program in programs) {
				var listViewItem = this.CreateProgramListViewItem(program);

				if(program.Key == selectedProgramKey)
					listViewItem.Selected = true;

				this.programListView.Items.Add(listViewItem);

				// An active program is also selected and scrolled into view.
				if(program.IsActive) {
					listViewItem.Selected = true;
					listViewItem.EnsureVisible();
				}
			}

			this.programListView.EndUpdate();
		}


		/// <summary>
		/// Also reached by Enter, because this is the AcceptButton; without a selection the dialog
		/// stays open.
		/// </summary>
		private void openButton_Click(object sender, EventArgs e) {
			if(this.Selection == null)
				return;

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Double-clicking empty space leaves no selection, so the dialog does not close.
		/// </summary>
		private void programListView_DoubleClick(object sender, EventArgs e) {
			if(this.Selection == null)
				return;

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Keeps the Open button in line with the selection. Until this first fires, the button
		/// keeps its default enabled state, and the guard in openButton_Click covers that case.
		/// </summary>
		private void programListView_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.Selection == null) {
				this.openButton.Enabled = false;
				return;
			}

			this.openButton.Enabled = true;
		}

		#region Clean up
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Sensor.Forms.OpenForm));
			this.cancelButton = new System.Windows.Forms.Button();
			this.openButton = new System.Windows.Forms.Button();
			this.programListView = new System.Windows.Forms.ListView();
			this.nameHeader = new System.Windows.Forms.ColumnHeader();
			this.identifierHeader = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// openButton
			// 
			resources.ApplyResources(this.openButton, "openButton");
			this.openButton.Name = "openButton";
			this.openButton.UseVisualStyleBackColor = true;
			this.openButton.Click += new System.EventHandler(this.openButton_Click);
			// 
			// programListView
			// 
			resources.ApplyResources(this.programListView, "programListView");
			this.programListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader,
            this.identifierHeader});
			this.programListView.FullRowSelect = true;
			this.programListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.programListView.HideSelection = false;
			this.programListView.MultiSelect = false;
			this.programListView.Name = "programListView";
			this.programListView.UseCompatibleStateImageBehavior = false;
			this.programListView.View = System.Windows.Forms.View.Details;
			this.programListView.SelectedIndexChanged += new System.EventHandler(this.programListView_SelectedIndexChanged);
			this.programListView.DoubleClick += new System.EventHandler(this.programListView_DoubleClick);
			// 
			// nameHeader
			// 
			resources.ApplyResources(this.nameHeader, "nameHeader");
			// 
			// identifierHeader
			// 
			resources.ApplyResources(this.identifierHeader, "identifierHeader");
			// 
			// OpenForm
			// 
			this.AcceptButton = this.openButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.programListView);
			this.Controls.Add(this.openButton);
			this.Controls.Add(this.cancelButton);
			this.Name = "OpenForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.OpenForm_Load);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
