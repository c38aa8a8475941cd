/*
 * Lets the user pick the sensor's serial baud rate from a drop-down list filled with the rates the
 * sensor reports. updateFromData builds the list and selects the stored rate. Commit reads the
 * selection, and writes it and calls the sensor's Commit only when it differs from the stored
 * rate.
 */
using System.Windows.Forms;
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for the serial interface: the baud rate, chosen from the rates the sensor supports.
    /// </summary>
    public class InterfaceRS232Control : InterfaceControl
    {
        private SensorGlobal sensor;
        private Label baudRateLabel;
        private ComboBox baudRateComboBox;

        public override SensorGlobal.InterfaceTypes InterfaceType
        {
            get { return SensorGlobal.InterfaceTypes.RS232; }
        }

        public InterfaceRS232Control(SensorGlobal sensor)
        {
            InitializeComponent();

            this.sensor = sensor;

            // Runs after InitializeComponent, because the combo box must exist before it is
            // filled.
            updateFromData();
        }

        private void updateFromData()
        {
            // The stored rate is listed even when the sensor does not report it as supported, so
            // it can always be shown.
            baudRateComboBox.Items.Clear();
            int[] rates = sensor.RS232BautRates;
            // A null rate list leaves only the stored rate in the combo box.
            if (rates != null)
            {
                foreach (int rate in rates)
                {
                    baudRateComboBox.Items.Add(rate);
                }
            }
            if (!baudRateComboBox.Items.Contains(sensor.RS232BaudRate))
            {
                baudRateComboBox.Items.Add(sensor.RS232BaudRate);
            }
            // The items are boxed ints that match by value, and the stored rate was added above if
            // it was missing, so this selection always finds an item.
            baudRateComboBox.SelectedItem = sensor.RS232BaudRate;
        }

        /// <returns>true if the baud rate changed</returns>
        public override bool Commit()
        {
            // The int cast matches the boxed ints held in the items. The drop-down-list style
            // stops free text from being typed in place of a listed rate.
            int rate = (int)baudRateComboBox.SelectedItem;
            if (rate == sensor.RS232BaudRate)
            {
                return false;
            }

            sensor.RS232BaudRate = rate;
            sensor.Commit();
            return true;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InterfaceRS232Control));
            this.baudRateLabel = new System.Windows.Forms.Label();
            this.baudRateComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // baudRateLabel
            // 
            resources.ApplyResources(this.baudRateLabel, "baudRateLabel");
            this.baudRateLabel.Name = "baudRateLabel";
            // 
            // baudRateComboBox
            // 
            this.baudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.baudRateComboBox, "baudRateComboBox");
            this.baudRateComboBox.Name = "baudRateComboBox";
            // 
            // InterfaceRS232Control
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.baudRateComboBox);
            this.Controls.Add(this.baudRateLabel);
            this.Name = "InterfaceRS232Control";
            this.ResumeLayout(false);
        }
    }
}
