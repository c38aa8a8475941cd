namespace Sensor.Forms
{
    partial class DeviceInfoForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceInfoForm));
            this.sensorInfoView = new Sensor.Forms.SensorInfoView();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // sensorInfoView
            // 
            resources.ApplyResources(this.sensorInfoView, "sensorInfoView");
            this.sensorInfoView.Name = "sensorInfoView";
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            // 
            // DeviceInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceInfoForm";
            this.ShowInTaskbar = false;
            this.CancelButton = this.closeButton;
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.sensorInfoView, this.closeButton });
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Sensor.Forms.SensorInfoView sensorInfoView;
        private System.Windows.Forms.Button closeButton;
    }
}
