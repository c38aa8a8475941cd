/*
 * Shows the devices known to a device controller's TCP transport in a list with a colored status
 * icon per row. It lets the user add, edit and delete manually entered network devices, or ask for
 * a device's IP address to be changed. Each row's Tag holds its device object and its ImageIndex
 * doubles as its status. The command handlers and updateEditingControls read both back to decide
 * what is allowed. Assigning DeviceController starts a one-second timer whose ticks refresh the
 * controller and merge the new device states into the existing rows, while add, edit and delete
 * change the controller's NetworkDevices collection and then merge the list at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Foundation.IO;
using Foundation.IO.Ports;
using Sensor.Core;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Forms
{
	public class NetworkDevicesManager : Form
	{
		/// <summary>
		/// The source of every row: its NetworkDevices collection is changed by add, edit and
		/// delete, and its ConnectedDevice is kept out of address changes.
		/// </summary>
		private DeviceController deviceController;
		/// <summary>
		/// May stay null, in which case the change-address command returns without doing anything.
		/// </summary>
		private UnconnectedRequestController unconnectedRequestController;
		/// <summary>
		/// The member order must match the image order in statusImageList, because the values are
		/// cast straight to ImageIndex. changeIPAddress and updateEditingControls also compare
		/// ImageIndex against these values, so reordering changes which devices may be
		/// re-addressed.
		/// </summary>
		private enum StateLED { Green, Red, Yellow, Green_Key, Yellow_Key, Green_User, Yellow_User }

		private IContainer components;
		private ToolStrip toolStrip1;
		private ToolStripButton addToolStripButton;
		private ToolStripButton editToolStripButton;
		private ToolStripButton deleteToolStripButton;
		/// <summary>
		/// Each row's Tag is the device it shows and its ImageIndex is a StateLED value, and the
		/// command handlers read both back.
		/// </summary>
		private ListView listView;
		private Button closeButton;
		private ColumnHeader deviceNameVolumnHeader;
		private ColumnHeader ipAddressColumnHeader;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem addDeviceToolStripMenuItem;
		private ToolStripMenuItem editDeviceToolStripMenuItem;
		private ToolStripMenuItem deleteDevicesToolStripMenuItem;
		private ImageList statusImageList;
		private ToolStripButton changeIPAddressButton;
		private ToolStripMenuItem changeIPAddressToolStripMenuItem;
		private ToolStrip toolStrip2;
		/// <summary>
		/// A Windows Forms timer, so its ticks run on the UI thread and may touch listView
		/// directly; it is created stopped with a 1000 ms interval.
		/// </summary>
		private Timer DeviceUpdateTimer;

		public NetworkDevicesManager() {
			InitializeComponent();
		}

		public DeviceController DeviceController {
			get { return deviceController; }
			// Setting the controller also starts the one-second refresh, and setting null stops
			// it.
			set {
				deviceController = value;
				if (deviceController == null) {
					DeviceUpdateTimer.Stop();
					return;
				}
				DeviceUpdateTimer.Start();
			}
		}

		public UnconnectedRequestController UnconnectedRequestController {
			get { return unconnectedRequestController; }
			set { unconnectedRequestController = value; }
		}

		/// <summary>
		/// The button also carries DialogResult.Cancel and is the form's CancelButton, and the
		/// button applies Cancel before raising Click, so this handler leaves the dialog with OK
		/// whether the button is clicked or Escape is pressed.
		/// </summary>
		private void closeButton_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// DeviceController must be set before the form loads, because updateListView dereferences
		/// it.
		/// </summary>
		private void NetworkDevicesManager_Load(object sender, EventArgs e) {
			updateListView();
		}

		/// <summary>
		/// Builds a fresh item for every reported device, then merges them into the shown rows
		/// instead of replacing them. For example, with rows A and B shown and devices B and C
		/// reported, A's row is removed, B's row is patched and C is appended at the end; new rows
		/// are not sorted.
		/// </summary>
		private void updateListView() 
		{
			List<ListViewItem> items = new List<ListViewItem>();

			foreach (Foundation.IO.Ports.Device device in deviceController.TcpTransport.Devices)
			{
				ListViewItem item = new ListViewItem();
				item.Text = device.ToString();
				if (device.Type == Foundation.IO.Ports.Device.DeviceType.NetworkDevice && (device.Status == Foundation.IO.Ports.Device.StatusType.Available || device.Status == Foundation.IO.Ports.Device.StatusType.RightServerWrongCredentials))
				{
					if (!String.IsNullOrEmpty(device.DynamicConnectionParameters))
						item.SubItems.Add(device.DynamicConnectionParameters.Split(':')[0]);
					else
						item.SubItems.Add(device.ConnectionParameters.Split(':')[0]);
				}
				else
				{
					item.SubItems.Add(device.ConnectionParameters.Split(':')[0]);
				}
				// This device reference is what the merge matches rows on through Equals and what
				// every command handler reads back.
				item.Tag = device;
				switch (device.Status)
				{
					case Foundation.IO.Ports.Device.StatusType.Available:
						// Below level 100 the device shows the key icon. At 100 or above, the user
						// icon appears only while the GUI is connected.
						if (device.NoAuthUserLevel >= (int)UserEntry.UserLevelType.Root)
						{
							if (device.GuiConnected)
							{
								item.ImageIndex = (int)StateLED.Green_User;
								item.ToolTipText = Resources.NetworkDeviceManagerToolTipGreenUser;
							}
							else
							{
								item.ImageIndex = (int)StateLED.Green;
								item.ToolTipText = Resources.NetworkDeviceManagerToolTipGreen;
							}
						}
						else
						{
							item.ImageIndex = (int)StateLED.Green_Key;
							item.ToolTipText = Resources.NetworkDeviceManagerToolTipGreenKey;
						}
						break;
					case Foundation.IO.Ports.Device.StatusType.RightServerWrongCredentials:
						if (device.NoAuthUserLevel >= (int)UserEntry.UserLevelType.Root)
						{
							if (device.GuiConnected)
							{
								item.ImageIndex = (int)StateLED.Yellow_User;
								item.ToolTipText = Resources.NetworkDeviceManagerToolTipYellowUser;
							}
							else
							{
								item.ImageIndex = (int)StateLED.Yellow;
								item.ToolTipText = Resources.NetworkDeviceManagerToolTipYellow;
							}
						}
						else
						{
							item.ImageIndex = (int)StateLED.Yellow_Key;
							item.ToolTipText = Resources.NetworkDeviceManagerToolTipYellowKey;
						}
						break;
					// Any other status, including unknown ones, shows the red icon.
					default:
						item.ImageIndex = (int)StateLED.Red;
						item.ToolTipText = Resources.NetworkDeviceManagerToolTipRed;
						break;
				}
				items.Add(item);
			}

			// Walk backwards so that RemoveAt does not shift rows that are still to be visited.
			// Rows are patched in place rather than the list being cleared, so surviving rows keep
			// their selection.
			for (int index = listView.Items.Count - 1; index >= 0;  index--) {
				bool found = false;
				// Rows whose Tag is not a Device are skipped and so are never removed.
				Device oldDevice = listView.Items[index].Tag as Device;
				if (oldDevice != null)
				{
					foreach (ListViewItem newItem in items)
					{
						if (oldDevice.Equals(newItem.Tag))
						{
							found = true;
							if (listView.Items[index].Text != newItem.Text)
								listView.Items[index].Text = newItem.Text;
							if (listView.Items[index].ImageIndex != newItem.ImageIndex)
								listView.Items[index].ImageIndex = newItem.ImageIndex;
							// Only the address column is replaced. The name, icon and address are
							// the only fields merged into existing rows.
							if (listView.Items[index].SubItems[1].ToString() != newItem.SubItems[1].ToString())
								listView.Items[index].SubItems[1] = newItem.SubItems[1];
							break;
						}
					}
					if (!found)
						listView.Items.RemoveAt(index);
				}
			}

			// Add devices that have no row yet. Matching uses Device.Equals, so an equal device
			// already shown is never added twice.
			foreach (ListViewItem newItem in items)
			{
				Device newDevice = newItem.Tag as Device;
				if (newDevice != null)
				{
					bool found = false;
					// A linear scan of all rows for each reported device, so one merge costs about
					// shown rows times reported devices.
					foreach (ListViewItem item in listView.Items)
					{
						if (newDevice.Equals(item.Tag))
						{
							found = true;
							break;
						}
					}

					if (!found)
						listView.Items.Add(newItem);
				}
			}

			// Re-evaluated here because removed rows and changed icons can change which commands
			// apply to the current selection.
			updateEditingControls();
		}

		/// <summary>
		/// Opens the add dialog, prefilled from a single selected NetworkAddress row, and on OK
		/// adds a new NetworkDevice to the controller before merging the list. Rows of type
		/// NetworkAddress are distinct from the NetworkDevice-backed rows that edit and delete act
		/// on.
		/// </summary>
		private void addNetworkDevice(object sender, EventArgs e) {
			AddNetworkDeviceForm form = new AddNetworkDeviceForm();
			if (listView.SelectedItems.Count == 1)
			{
				Foundation.IO.Ports.Device port = listView.SelectedItems[0].Tag as Foundation.IO.Ports.Device;
				if (port != null && port.Type == Foundation.IO.Ports.Device.DeviceType.NetworkAddress)
				{
					form.DeviceName = port.Name;
					try
					{
						// If the stored parameters do not parse, the address field is left empty
						// and only the name is prefilled.
						ClientConfiguration configuration = new ClientConfiguration(port.ConnectionParameters);
						form.IPAddressBytes = IPAddress.Parse(configuration.Server).GetAddressBytes();
					}
					catch { }
				}
			}
			form.NetworkDevices = deviceController.NetworkDevices;
			form.ShowDialog();
			if (form.DialogResult == DialogResult.OK) {
				// IPAddress accepts 4 or 16 bytes, so the length of the dialog's byte array
				// decides between IPv4 and IPv6, and any other length throws.
				IPAddress address = new IPAddress(form.IPAddressBytes);
				// Manually added devices always use port 57005.
				deviceController.NetworkDevices.Add(new NetworkDevice(address, 57005, form.DeviceName));

				updateListView();
			}
		}

		private void editNetworkDevice(object sender, EventArgs e) {
			editNetworkDevice();
		}

		/// <summary>
		/// Acts only when exactly one row is selected and its device wraps a NetworkDevice. The
		/// dialog is prefilled from that object and, on OK, the hostname and address are written
		/// back before the list is merged.
		/// </summary>
		private void editNetworkDevice() {
			if (listView.SelectedItems.Count != 1)
			{
				return;
			}
			Device device = listView.SelectedItems[0].Tag as Device;
			if (device == null)
				return;
			// Only rows backed by a NetworkDevice can be edited. The existing object is changed in
			// place and is not replaced.
			NetworkDevice networkDevice = device.Tag as NetworkDevice;
			if (networkDevice == null)
				return;
			
			AddNetworkDeviceForm deviceForm = new AddNetworkDeviceForm();
			deviceForm.DeviceName = networkDevice.Hostname;
			deviceForm.IPAddressBytes = networkDevice.IpAddress.GetAddressBytes();
			deviceForm.Text = Resources.EditItem;
			deviceForm.NetworkDevices = deviceController.NetworkDevices;
			deviceForm.ShowDialog();
			if (deviceForm.DialogResult == DialogResult.OK) {
				networkDevice.Hostname = deviceForm.DeviceName;
				networkDevice.IpAddress = new IPAddress(deviceForm.IPAddressBytes);

				updateListView();
			}
		}

		/// <summary>
		/// All selected rows are handled in one pass and the list is merged only once afterwards.
		/// Removing from NetworkDevices does not touch listView.SelectedItems while the loop runs.
		/// </summary>
		private void deleteNetworkDevices(object sender, EventArgs e) {
			foreach (ListViewItem itm in listView.SelectedItems)
			{
				Device port = itm.Tag as Device;
				if (port != null)
				{
					// Rows without a NetworkDevice tag are skipped, so discovered devices are
					// never removed here.
					NetworkDevice networkDevice = port.Tag as NetworkDevice;
					if (networkDevice != null)
						deviceController.NetworkDevices.Remove(networkDevice);
				}
			}
			
			updateListView();
		}

		private void changeIPAddress(object sender, EventArgs e) {
			changeIPAddress();
		}

		/// <summary>
		/// Sends an address change for the selected row through unconnectedRequestController. It
		/// uses a new Device on the UDP transport that copies the selected device's ID, name, GUID
		/// and last-seen time, with its type set to Unknown.
		/// </summary>
		private void changeIPAddress() 
		{
			if (unconnectedRequestController == null)
				return;
			if (listView.SelectedItems.Count != 1)
				return;

			Foundation.IO.Ports.Device device = listView.SelectedItems[0].Tag as Foundation.IO.Ports.Device;
			if (device == null)
				return;

			// The device the GUI is currently connected to must not be re-addressed from here.
			if (device == deviceController.ConnectedDevice)
			{
				ErrorBox.Show(Resources.ChangeIPYouConnected);
				return;
			}
			
			Foundation.IO.Ports.Device targetDevice;

			// A yellow device is reached by a UDP broadcast to port 57005 on its interface
			// address. Every other device is reached at its own connection parameters.
			if (listView.SelectedItems[0].ImageIndex == (int)StateLED.Yellow)
				targetDevice = new Foundation.IO.Ports.Device(deviceController.UdpTransport, device.DeviceID, "255.255.255.255:57005", device.Name, Foundation.IO.Ports.Device.DeviceType.Unknown, device.GUID, device.LastSeen, Foundation.IO.Ports.Device.StatusType.Unknown, 0, false, "", device.InterfaceAddress);
			else
				targetDevice = new Foundation.IO.Ports.Device(deviceController.UdpTransport, device.DeviceID, device.ConnectionParameters, device.Name, Foundation.IO.Ports.Device.DeviceType.Unknown, 
					device.GUID, device.LastSeen);
			unconnectedRequestController.ChangeIPAddress(targetDevice);
		}

		private void listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
			updateEditingControls();
		}

		/// <summary>
		/// Virtual, so a subclass can change which commands are enabled for a given selection.
		/// </summary>
		protected virtual void updateEditingControls() {
			bool editingAllowed = false;
			// Delete is enabled when at least one selected row is a network device or cognitive
			// engine. Edit requires exactly one such row.
			foreach (ListViewItem item in listView.SelectedItems)
				if (item.Tag is Device)
				{
					Device itemDevice = item.Tag as Device;
					if (itemDevice.Type == Foundation.IO.Ports.Device.DeviceType.NetworkDevice || itemDevice.Type == Foundation.IO.Ports.Device.DeviceType.CognitiveEngine)
					{
						editingAllowed = true;
						break;
					}
				}

			// Edit needs exactly one selected row, and the same NetworkDevice or CognitiveEngine
			// type test as above is repeated for that row.
			bool editing = listView.SelectedItems.Count == 1 && listView.SelectedItems[0].Tag is Device && (((Device) listView.SelectedItems[0].Tag).Type == Foundation.IO.Ports.Device.DeviceType.NetworkDevice || ((Device)listView.SelectedItems[0].Tag).Type == Foundation.IO.Ports.Device.DeviceType.CognitiveEngine);
			// A change of address is offered only for plain Green or Yellow rows, never for the
			// _Key, _User or Red states.
			bool changeIP = listView.SelectedItems.Count == 1 && (listView.SelectedItems[0].ImageIndex == (int)StateLED.Green
				|| listView.SelectedItems[0].ImageIndex == (int)StateLED.Yellow);

			editToolStripButton.Enabled = editing;
			editDeviceToolStripMenuItem.Enabled = editing;
			deleteToolStripButton.Enabled = editingAllowed;
			deleteDevicesToolStripMenuItem.Enabled = editingAllowed;
			
			changeIPAddressButton.Enabled = changeIP;
			changeIPAddressToolStripMenuItem.Enabled = changeIP;
		}

		/// <summary>
		/// Runs once per second while a controller is assigned and the form is open.
		/// </summary>
		private void DeviceUpdateTimer_Tick(object sender, EventArgs e)
		{
			// The controller is refreshed first so that the list shows the newest device states.
			deviceController.RefreshDevices();
			updateListView();
		}

		private void NetworkDevicesManager_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Stops ticks from refreshing the list after the form has closed.
			DeviceUpdateTimer.Stop();
		}

		protected override void Dispose(bool disposing)
		{
			// The components container owns the timer, context menu and image list.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, wires the toolbar buttons and the context menu items to the same
		/// handlers, and loads texts and layout from the form's resources. The timer is left
		/// stopped until a controller is assigned.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NetworkDevicesManager));
			toolStrip1 = new ToolStrip();
			addToolStripButton = new ToolStripButton();
			editToolStripButton = new ToolStripButton();
			deleteToolStripButton = new ToolStripButton();
			changeIPAddressButton = new ToolStripButton();
			listView = new ListView();
			deviceNameVolumnHeader = new ColumnHeader();
			ipAddressColumnHeader = new ColumnHeader();
			contextMenuStrip = new ContextMenuStrip(components);
			addDeviceToolStripMenuItem = new ToolStripMenuItem();
			editDeviceToolStripMenuItem = new ToolStripMenuItem();
			deleteDevicesToolStripMenuItem = new ToolStripMenuItem();
			changeIPAddressToolStripMenuItem = new ToolStripMenuItem();
			statusImageList = new ImageList(components);
			closeButton = new Button();
			toolStrip2 = new ToolStrip();
			DeviceUpdateTimer = new Timer(components);
			toolStrip1.SuspendLayout();
			contextMenuStrip.SuspendLayout();
			toolStrip2.SuspendLayout();
			SuspendLayout();
			// 
			// toolStrip1
			// 
			resources.ApplyResources(toolStrip1, "toolStrip1");
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip1.Items.AddRange(new ToolStripItem[] { addToolStripButton, editToolStripButton, deleteToolStripButton });
			toolStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			toolStrip1.Name = "toolStrip1";
			toolStrip1.TabStop = true;
			// 
			// addToolStripButton
			// 
			resources.ApplyResources(addToolStripButton, "addToolStripButton");
			addToolStripButton.Image = Resources.AddDeviceSH;
			addToolStripButton.Name = "addToolStripButton";
			addToolStripButton.Click += new EventHandler(addNetworkDevice);
			// 
			// editToolStripButton
			// 
			resources.ApplyResources(editToolStripButton, "editToolStripButton");
			editToolStripButton.Image = Resources.EditDevice;
			editToolStripButton.Name = "editToolStripButton";
			editToolStripButton.Click += new EventHandler(editNetworkDevice);
			// 
			// deleteToolStripButton
			// 
			resources.ApplyResources(deleteToolStripButton, "deleteToolStripButton");
			deleteToolStripButton.Image = Resources.DeleteDevice;
			deleteToolStripButton.Name = "deleteToolStripButton";
			deleteToolStripButton.Click += new EventHandler(deleteNetworkDevices);
			// 
			// changeIPAddressButton
			// 
			resources.ApplyResources(changeIPAddressButton, "changeIPAddressButton");
			changeIPAddressButton.Image = Resources.EditNetworkCamatSH;
			changeIPAddressButton.Name = "changeIPAddressButton";
			changeIPAddressButton.Click += new EventHandler(changeIPAddress);
			// 
			// listView
			// 
			resources.ApplyResources(listView, "listView");
			listView.Columns.AddRange(new ColumnHeader[] { deviceNameVolumnHeader, ipAddressColumnHeader });
			listView.ContextMenuStrip = contextMenuStrip;
			listView.FullRowSelect = true;
			listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			listView.HideSelection = false;
			listView.Name = "listView";
			listView.ShowItemToolTips = true;
			listView.SmallImageList = statusImageList;
			listView.UseCompatibleStateImageBehavior = false;
			listView.View = View.Details;
			listView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(listView_ItemSelectionChanged);
			// 
			// deviceNameVolumnHeader
			// 
			resources.ApplyResources(deviceNameVolumnHeader, "deviceNameVolumnHeader");
			// 
			// ipAddressColumnHeader
			// 
			resources.ApplyResources(ipAddressColumnHeader, "ipAddressColumnHeader");
			// 
			// contextMenuStrip
			// 
			resources.ApplyResources(contextMenuStrip, "contextMenuStrip");
			contextMenuStrip.Items.AddRange(new ToolStripItem[] { addDeviceToolStripMenuItem, editDeviceToolStripMenuItem, deleteDevicesToolStripMenuItem, changeIPAddressToolStripMenuItem });
			contextMenuStrip.Name = "contextMenuStrip";
			// 
			// addDeviceToolStripMenuItem
			// 
			resources.ApplyResources(addDeviceToolStripMenuItem, "addDeviceToolStripMenuItem");
			addDeviceToolStripMenuItem.Image = Resources.AddDeviceSH;
			addDeviceToolStripMenuItem.Name = "addDeviceToolStripMenuItem";
			addDeviceToolStripMenuItem.Click += new EventHandler(addNetworkDevice);
			// 
			// editDeviceToolStripMenuItem
			// 
			resources.ApplyResources(editDeviceToolStripMenuItem, "editDeviceToolStripMenuItem");
			editDeviceToolStripMenuItem.Image = Resources.EditDevice;
			editDeviceToolStripMenuItem.Name = "editDeviceToolStripMenuItem";
			editDeviceToolStripMenuItem.Click += new EventHandler(editNetworkDevice);
			// 
			// deleteDevicesToolStripMenuItem
			// 
			resources.ApplyResources(deleteDevicesToolStripMenuItem, "deleteDevicesToolStripMenuItem");
			deleteDevicesToolStripMenuItem.Image = Resources.DeleteDevice;
			deleteDevicesToolStripMenuItem.Name = "deleteDevicesToolStripMenuItem";
			deleteDevicesToolStripMenuItem.Click += new EventHandler(deleteNetworkDevices);
			// 
			// changeIPAddressToolStripMenuItem
			// 
			resources.ApplyResources(changeIPAddressToolStripMenuItem, "changeIPAddressToolStripMenuItem");
			changeIPAddressToolStripMenuItem.Image = Resources.EditNetworkCamatSH;
			changeIPAddressToolStripMenuItem.Name = "changeIPAddressToolStripMenuItem";
			changeIPAddressToolStripMenuItem.Click += new EventHandler(changeIPAddress);
			// 
			// statusImageList
			// 
			statusImageList.ColorDepth = ColorDepth.Depth32Bit;
			resources.ApplyResources(statusImageList, "statusImageList");
			// The images in the order of StateLED.
			statusImageList.Images.AddRange(new Image[] { Resources.Green, Resources.Red, Resources.Yellow, Resources.Green, Resources.Yellow, Resources.Green, Resources.Yellow });
			statusImageList.TransparentColor = Color.Transparent;
			// 
			// closeButton
			// 
			resources.ApplyResources(closeButton, "closeButton");
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.Name = "closeButton";
			closeButton.UseVisualStyleBackColor = true;
			closeButton.Click += new EventHandler(closeButton_Click);
			// 
			// toolStrip2
			// 
			resources.ApplyResources(toolStrip2, "toolStrip2");
			toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip2.Items.AddRange(new ToolStripItem[] { changeIPAddressButton });
			toolStrip2.Name = "toolStrip2";
			toolStrip2.TabStop = true;
			// 
			// DeviceUpdateTimer
			// 
			DeviceUpdateTimer.Interval = 1000;
			DeviceUpdateTimer.Tick += new EventHandler(DeviceUpdateTimer_Tick);
			// 
			// NetworkDevicesManager
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = closeButton;
			Controls.Add(toolStrip2);
			Controls.Add(closeButton);
			Controls.Add(listView);
			Controls.Add(toolStrip1);
			Name = "NetworkDevicesManager";
			ShowIcon = false;
			ShowInTaskbar = false;
			FormClosed += new FormClosedEventHandler(NetworkDevicesManager_FormClosed);
			Load += new EventHandler(NetworkDevicesManager_Load);
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			contextMenuStrip.ResumeLayout(false);
			toolStrip2.ResumeLayout(false);
			toolStrip2.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
