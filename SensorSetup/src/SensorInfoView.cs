/*
 * Shows the connected sensor's identity, software version, camera, network and calibration details
 * in labels that are filled from a SessionController. The SessionController setter moves the
 * connect and disconnect handlers from the old controller to the new one. The setter and both
 * handlers end in UpdateFromData and then set Enabled. UpdateFromData reads ConnectedSensor again
 * on each call, so the labels show the sensor as it was at the last event or assignment. The
 * constructor runs InitializeComponent first, because the labels exist only after that call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sensor.Session;

namespace Sensor.Forms
{
  /// <summary>
  /// Shows the connected sensor's details. The control is enabled only while the assigned
  /// controller reports a connected sensor.
  /// </summary>
  public class SensorInfoView : UserControl
  {
    /// <summary>
    /// Null until a controller is assigned; UpdateFromData treats null like a missing sensor and
    /// shows the not-available text.
    /// </summary>
    private SessionController sessionController;

    public SensorInfoView()
    {
      InitializeComponent();
      // No controller is assigned yet, so this fills every label with the not-available text.
      UpdateFromData();
    }

    public SessionController SessionController
    {
      get { return sessionController; }
      set 
      {
        // Re-assigning the same controller returns here, so its handlers are not attached a second
        // time.
        if (sessionController == value) return;

        if (sessionController != null)
        {
          // Removing a newly created delegate still works, because delegate removal matches by
          // target and method, so it finds the handler attached earlier.
          sessionController.ConnectCompletedLockedSensor -= new AsyncCompletedEventHandler(sensorConnected);
          sessionController.DisconnectCompleted -= new AsyncCompletedEventHandler(sensorDisconnected);

          // Clears and disables the view for the outgoing sensor before switching to the new
          // controller.
          if (sessionController.IsOnline) { sessionController = null; sensorDisconnectedToDo(); }
          else Enabled = false;
        }

        // Assigned only after the old controller is detached; if value is null, the view keeps
        // whatever state the outgoing branch left.
        sessionController = value;

        if (sessionController != null)
        {
          sessionController.ConnectCompletedLockedSensor += new AsyncCompletedEventHandler(sensorConnected);
          sessionController.DisconnectCompleted += new AsyncCompletedEventHandler(sensorDisconnected);

          // The connect event has already fired for an online controller, so the view is filled
          // now.
          if (sessionController.IsOnline) sensorConnectedToDo();
          else
          {
            UpdateFromData();
            Enabled = false;
          }
        }
      }
    }

    /// <summary>
    /// The event arguments are not inspected, so a completion that reports an error or cancellation
    /// is handled like a success.
    /// </summary>
    private void sensorConnected(object sender, AsyncCompletedEventArgs e)
    {
      sensorConnectedToDo();
    }
    /// <summary>
    /// Used by the connect event and by the setter, so both paths refresh the labels before
    /// enabling the view.
    /// </summary>
    private void sensorConnectedToDo()
    {
      UpdateFromData();
      Enabled = true;
    }
    private void sensorDisconnected(object sender, AsyncCompletedEventArgs e)
    {
      sensorDisconnectedToDo();
    }
    /// <summary>
    /// Used by the disconnect event and by the setter when it drops an online controller; it
    /// refreshes the labels, then disables the view.
    /// </summary>
    private void sensorDisconnectedToDo()
    {
      UpdateFromData();
      Enabled = false;
    }

    /// <summary>
    /// Picks the unit that keeps the value at 1 or more. For example, 2500 gives "2.50 m" and
    /// 0.0055 gives "5.50 um". Zero and negative values fall through to nanometres, so 0 gives
    /// "0.00 nm".
    /// </summary>
    protected static string getFormatedMm(double mmValue)
    {
      // Thresholds are checked from the largest down and the first match wins; because the
      // comparison is >=, exactly 1000000 gives "1.00 km".
      if (mmValue >= 1000000)
        return (mmValue / 1000000).ToString("N2") + " " + Properties.Resources.km;
      if (mmValue >= 1000)
        return (mmValue / 1000).ToString("N2") + " " + Properties.Resources.m;
      if (mmValue >= 1)
        return mmValue.ToString("N2") + " " + Properties.Resources.mm;
      // Exactly 0.001 gives "1.00 um". Anything smaller, such as 0.0004, is multiplied by 1000000
      // and gives "400.00 nm".
      if (mmValue >= 0.001)
        return (mmValue * 1000).ToString("N2") + " " + Properties.Resources.um;
      return (mmValue * 1000000).ToString("N2") + " " + Properties.Resources.nm;
    }

    /// <summary>
    /// Virtual so a derived view can fill its own fields. The constructor calls it, so an override
    /// runs before the derived constructor body has run.
    /// </summary>
    protected virtual void UpdateFromData()
    {
      string naText = Properties.Resources.NotAvailable;
      // With no controller or no sensor, every field shows the not-available text.
      if ((sessionController == null) || (sessionController.ConnectedSensor == null))
      {
        nameView.Text = naText;
        deviceTypeView.Text = naText;
        serialNumberView.Text = naText;
        softwareVersionView.Text = naText;
        cameraResolutionView.Text = naText;
        cameraTypeView.Text = naText;
        ipAddressView.Text = naText;

        xPixelSizeView.Text = naText;
        yPixelSizeView.Text = naText;

        return;
      }

      nameView.Text = ((Sensor.Core.Domain)sessionController.ConnectedSensor).Name;
      deviceTypeView.Text = sessionController.ConnectedSensor.TypeName;
      serialNumberView.Text = sessionController.ConnectedSensor.SerialNumber;
      // The version is packed into one integer, one byte per part. Bits 16-23, 8-15 and 0-7 are
      // used. For example, 0x010203 gives the parts 1, 2 and 3.
      string version = String.Format(Properties.Resources.VersionFormat,
            ((sessionController.ConnectedSensor.SensorSoftwareVersion >> 16) & 0xFF),
            ((sessionController.ConnectedSensor.SensorSoftwareVersion >> 8) & 0xFF),
            ((sessionController.ConnectedSensor.SensorSoftwareVersion) & 0xFF));

      // A non-empty OS version is appended in parentheses, with line breaks removed.
      if (sessionController.ConnectedSensor.SensorOSVersion != string.Empty)
        version += " (" + sessionController.ConnectedSensor.SensorOSVersion.Replace("\n", "").Trim() + ")";

      softwareVersionView.Text = version;
      cameraTypeView.Text = sessionController.ConnectedSensor.CameraInfo.CameraTypeName;
      cameraResolutionView.Text = sessionController.ConnectedSensor.CameraInfo.SizeInfo;

      // The address and mask are shown only if at least one supported configuration type is
      // non-zero.
      bool hasIP = false;
      if (sessionController.ConnectedSensor.IPv4Supported)
        foreach (int confType in sessionController.ConnectedSensor.IPv4SupportedConfigurationTypes)
          if (confType != 0) hasIP = true;
      if (hasIP)
        ipAddressView.Text = string.Format("{0}.{1}.{2}.{3} / {4}.{5}.{6}.{7}",
          sessionController.ConnectedSensor.IPv4CurrentAddress[0], sessionController.ConnectedSensor.IPv4CurrentAddress[1], sessionController.ConnectedSensor.IPv4CurrentAddress[2], sessionController.ConnectedSensor.IPv4CurrentAddress[3],
          sessionController.ConnectedSensor.IPv4CurrentSubnetMask[0], sessionController.ConnectedSensor.IPv4CurrentSubnetMask[1], sessionController.ConnectedSensor.IPv4CurrentSubnetMask[2], sessionController.ConnectedSensor.IPv4CurrentSubnetMask[3]);
      else ipAddressView.Text = naText;

      // The calibration multipliers are formatted as millimetre values.
      xPixelSizeView.Text = getFormatedMm(sessionController.ConnectedSensor.CalibrationMultiplyX);
      yPixelSizeView.Text = getFormatedMm(sessionController.ConnectedSensor.CalibrationMultiplyY);
    }

    /// <summary>
    /// Handlers on the assigned controller are removed only through the SessionController setter,
    /// not here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) components.Dispose();
      base.Dispose(disposing);
    }

    #region Designer

    /// <summary>
    /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
    /// </summary>
    private IContainer components = null;
    private Label nameView;
    private Label softwareVersionView;
    private Label cameraTypeView;
    private Label cameraResolutionView;
    private Label serialNumberView;
    private Label xPixelSizeView;
    private Label yPixelSizeView;
    private Label deviceTypeView;
    private Label ipAddressView;

    /// <summary>
    /// Creates the value labels as fields and the caption labels as locals. It applies each label's
    /// text and layout from the control's resources, then adds all of them to Controls between
    /// SuspendLayout and ResumeLayout.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorInfoView));
      this.nameView = new System.Windows.Forms.Label();
      this.softwareVersionView = new System.Windows.Forms.Label();
      this.cameraTypeView = new System.Windows.Forms.Label();
      this.cameraResolutionView = new System.Windows.Forms.Label();
      this.serialNumberView = new System.Windows.Forms.Label();
      this.xPixelSizeView = new System.Windows.Forms.Label();
      this.yPixelSizeView = new System.Windows.Forms.Label();
      this.deviceTypeView = new System.Windows.Forms.Label();
      this.ipAddressView = new System.Windows.Forms.Label();
      System.Windows.Forms.Label serialNumberLabel;
      serialNumberLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label nameLabel;
      nameLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label softwareVersionLabel;
      softwareVersionLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label cameraResolutionLabel;
      cameraResolutionLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label cameraTypeLabel;
      cameraTypeLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label deviceTypeLabel;
      deviceTypeLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label calibrationLabel;
      calibrationLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label xPixelSizeLabel;
      xPixelSizeLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label yPixelSizeLabel;
      yPixelSizeLabel = new System.Windows.Forms.Label();
      System.Windows.Forms.Label ipAddressLabel;
      ipAddressLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // serialNumberLabel
      // 
      resources.ApplyResources(serialNumberLabel, "serialNumberLabel");
      serialNumberLabel.Name = "serialNumberLabel";
      // 
      // nameLabel
      // 
      resources.ApplyResources(nameLabel, "nameLabel");
      nameLabel.Name = "nameLabel";
      // 
      // softwareVersionLabel
      // 
      resources.ApplyResources(softwareVersionLabel, "softwareVersionLabel");
      softwareVersionLabel.Name = "softwareVersionLabel";
      // 
      // cameraResolutionLabel
      // 
      resources.ApplyResources(cameraResolutionLabel, "cameraResolutionLabel");
      cameraResolutionLabel.Name = "cameraResolutionLabel";
      // 
      // cameraTypeLabel
      // 
      resources.ApplyResources(cameraTypeLabel, "cameraTypeLabel");
      cameraTypeLabel.Name = "cameraTypeLabel";
      // 
      // deviceTypeLabel
      // 
      resources.ApplyResources(deviceTypeLabel, "deviceTypeLabel");
      deviceTypeLabel.Name = "deviceTypeLabel";
      // 
      // calibrationLabel
      // 
      resources.ApplyResources(calibrationLabel, "calibrationLabel");
      calibrationLabel.Name = "calibrationLabel";
      // 
      // xPixelSizeLabel
      // 
      resources.ApplyResources(xPixelSizeLabel, "xPixelSizeLabel");
      xPixelSizeLabel.Name = "xPixelSizeLabel";
      // 
      // yPixelSizeLabel
      // 
      resources.ApplyResources(yPixelSizeLabel, "yPixelSizeLabel");
      yPixelSizeLabel.Name = "yPixelSizeLabel";
      // 
      // ipAddressLabel
      // 
      resources.ApplyResources(ipAddressLabel, "ipAddressLabel");
      ipAddressLabel.Name = "ipAddressLabel";
      // 
      // nameView
      // 
      resources.ApplyResources(this.nameView, "nameView");
      this.nameView.Name = "nameView";
      // 
      // softwareVersionView
      // 
      resources.ApplyResources(this.softwareVersionView, "softwareVersionView");
      this.softwareVersionView.Name = "softwareVersionView";
      // 
      // cameraTypeView
      // 
      resources.ApplyResources(this.cameraTypeView, "cameraTypeView");
      this.cameraTypeView.Name = "cameraTypeView";
      // 
      // cameraResolutionView
      // 
      resources.ApplyResources(this.cameraResolutionView, "cameraResolutionView");
      this.cameraResolutionView.Name = "cameraResolutionView";
      // 
      // serialNumberView
      // 
      resources.ApplyResources(this.serialNumberView, "serialNumberView");
      this.serialNumberView.Name = "serialNumberView";
      // 
      // xPixelSizeView
      // 
      resources.ApplyResources(this.xPixelSizeView, "xPixelSizeView");
      this.xPixelSizeView.Name = "xPixelSizeView";
      // 
      // yPixelSizeView
      // 
      resources.ApplyResources(this.yPixelSizeView, "yPixelSizeView");
      this.yPixelSizeView.Name = "yPixelSizeView";
      // 
      // deviceTypeView
      // 
      resources.ApplyResources(this.deviceTypeView, "deviceTypeView");
      this.deviceTypeView.Name = "deviceTypeView";
      // 
      // ipAddressView
      // 
      resources.ApplyResources(this.ipAddressView, "ipAddressView");
      this.ipAddressView.Name = "ipAddressView";
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.ipAddressView);
      this.Controls.Add(ipAddressLabel);
      this.Controls.Add(this.deviceTypeView);
      this.Controls.Add(deviceTypeLabel);
      this.Controls.Add(this.yPixelSizeView);
      this.Controls.Add(this.xPixelSizeView);
      this.Controls.Add(yPixelSizeLabel);
      this.Controls.Add(xPixelSizeLabel);
      this.Controls.Add(calibrationLabel);
      this.Controls.Add(this.serialNumberView);
      this.Controls.Add(this.cameraResolutionView);
      this.Controls.Add(this.cameraTypeView);
      this.Controls.Add(this.softwareVersionView);
      this.Controls.Add(this.nameView);
      this.Controls.Add(cameraTypeLabel);
      this.Controls.Add(cameraResolutionLabel);
      this.Controls.Add(softwareVersionLabel);
      this.Controls.Add(nameLabel);
      this.Controls.Add(serialNumberLabel);
      this.Name = "SensorInfoView";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
  }
}
