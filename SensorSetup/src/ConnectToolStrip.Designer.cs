namespace Sensor.Forms
{
    partial class ConnectToolStrip
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectToolStrip));
            this.deviceToolStripComboBox = new Foundation.Forms.ToolStripImageComboBox();
            this.connectToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DeviceUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // deviceToolStripComboBox
            // 
            this.deviceToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deviceToolStripComboBox.ImageList = null;
            this.deviceToolStripComboBox.Name = "deviceToolStripComboBox";
            resources.ApplyResources(this.deviceToolStripComboBox, "deviceToolStripComboBox");
            // 
            // connectToolStripButton
            // 
            resources.ApplyResources(this.connectToolStripButton, "connectToolStripButton");
            this.connectToolStripButton.Name = "connectToolStripButton";
            this.connectToolStripButton.Click += new System.EventHandler(this.connectToolStripButtonClicked);
            // 
            // DeviceUpdateTimer
            // 
            this.DeviceUpdateTimer.Interval = 1000;
            this.DeviceUpdateTimer.Tick += new System.EventHandler(this.DeviceUpdateTimer_Tick);
            // 
            // imageList
            // 
            // The images in the order of StateLED.
            this.imageList.Images.AddRange(new System.Drawing.Image[] {
            global::Sensor.Properties.Resources.Blue, global::Sensor.Properties.Resources.Gray, global::Sensor.Properties.Resources.Green,
            global::Sensor.Properties.Resources.Red, global::Sensor.Properties.Resources.Yellow, global::Sensor.Properties.Resources.Green,
            global::Sensor.Properties.Resources.Green, global::Sensor.Properties.Resources.Yellow, global::Sensor.Properties.Resources.Blue});
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Blue.png");
            this.imageList.Images.SetKeyName(1, "Gray.png");
            this.imageList.Images.SetKeyName(2, "Green_NET.png");
            this.imageList.Images.SetKeyName(3, "Red_NET.png");
            this.imageList.Images.SetKeyName(4, "Yellow_NET.png");
            this.imageList.Images.SetKeyName(5, "Green_USB.png");
            this.imageList.Images.SetKeyName(6, "Green_NET_USER.png");
            this.imageList.Images.SetKeyName(7, "Yellow_NET_USER.png");
            this.imageList.Images.SetKeyName(8, "Simulator.png");
            // 
            // ConnectToolStrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceToolStripComboBox,
            this.connectToolStripButton});
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripButton connectToolStripButton;
        private System.Windows.Forms.Timer DeviceUpdateTimer;
        private System.Windows.Forms.ImageList imageList;
        private Foundation.Forms.ToolStripImageComboBox deviceToolStripComboBox;
    }
}
