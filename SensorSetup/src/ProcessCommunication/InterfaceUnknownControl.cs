using System.Windows.Forms;
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for an interface this program does not know; it only shows the notice text from its
    /// resources. The form falls back to it for unregistered interface types.
    /// </summary>
    public class InterfaceUnknownControl : InterfaceControl
    {
        private Label label;

        public override SensorGlobal.InterfaceTypes InterfaceType
        {
            get { return SensorGlobal.InterfaceTypes.Unknown; }
        }

        public InterfaceUnknownControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceUnknownControl));
            this.label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.Name = "label";
            // 
            // InterfaceUnknownControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label);
            this.Name = "InterfaceUnknownControl";
            this.ResumeLayout(false);
        }
    }
}
