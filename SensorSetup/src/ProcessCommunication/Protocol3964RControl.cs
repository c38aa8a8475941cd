using System;
using System.Windows.Forms;
using Sensor.Model;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// Panel for the 3964R serial link: byte order, coordinate system, two timeouts and two retry
    /// counts.
    /// </summary>
    public class Protocol3964RControl : ProtocolControl
    {
        /// <summary>
        /// Container created in InitializeComponent that owns the error provider; Dispose releases
        /// it when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupBox CoordinateSystemGroupBox;
        private RadioButton WorldRadioButton;
        private RadioButton ImageRadioButton;
        private GroupBox ByteOrderGroupBox;
        private RadioButton LittleEndianRadioButton;
        private RadioButton BigEndianRadioButton;
        private Foundation.Forms.AdvancedNumericUpDown DataRetryUpDown;
        private Label DataRetryLabel;
        private Foundation.Forms.AdvancedNumericUpDown ConnectRetryUpDown;
        private Label ConnectRetryLabel;
        private Label ms2;
        private Label ms1;
        private Foundation.Forms.AdvancedNumericUpDown ReplyTimeoutUpDown;
        private Label ReplyTimeoutLabel;
        private Foundation.Forms.AdvancedNumericUpDown CharacterTimeoutUpDown;
        private Label CharacterTimeoutLabel;
        private ErrorProvider errorProvider;
        private GroupBox connectionGroupBox;

        public override string ProtocolName
        {
            // The display name comes from the project's string resources rather than a literal, so
            // it follows the resource culture.
            get { return Properties.Resources.Protocol3964RName; }
        }

        public override SensorGlobal.ProtocolTypes ProtocolType
        {
            // Identifies this panel as the 3964R editor among the ProtocolControl subclasses.
            get { return SensorGlobal.ProtocolTypes.Protocol3964R; }
        }

        /// <summary>
        /// Set only by the sensor constructor; while it stays null, updateFromData and Commit both
        /// return early without touching any control value or sensor field.
        /// </summary>
        private SensorGlobal sensor;

        public Protocol3964RControl()
        {
            InitializeComponent();
            // With no sensor there is nothing to show or save, so the whole panel is disabled and
            // the up-downs keep their designer defaults.
            this.Enabled = false;
        }

        public Protocol3964RControl(SensorGlobal sensor)
        {
            InitializeComponent();

            this.sensor = sensor;

            // Must follow InitializeComponent, because it writes to the radio buttons and up-downs
            // that method creates.
            updateFromData();
        }

        /// <summary>
        /// Shows the sensor's values; nothing is written before Commit.
        /// </summary>
        private void updateFromData()
        {
            if (sensor == null)
            {
                return;
            }

            // Each button is set by its own comparison; if the stored byte order is neither value,
            // neither button is checked, and Commit then saves LittleEndian.
            BigEndianRadioButton.Checked = sensor.P3964RByteOrder == SensorGlobal.ByteOrder.BigEndian;
            LittleEndianRadioButton.Checked = sensor.P3964RByteOrder == SensorGlobal.ByteOrder.LittleEndian;

            // Likewise, a coordinate system other than Image or World leaves both buttons
            // unchecked, which Commit turns into World.
            ImageRadioButton.Checked =
                sensor.ProcessCommunicationCoordinateSystem == SensorGlobal.CoordinateSystem.Image;
            WorldRadioButton.Checked =
                sensor.ProcessCommunicationCoordinateSystem == SensorGlobal.CoordinateSystem.World;

            // The stored value is 1000 times what the up-down shows; 500000 maps to its Maximum of
            // 500, so the displayed value never exceeds the control's range. Out-of-range values
            // are shown clamped, and only Commit writes them to the sensor.
            // Integer division truncates: 1500 shows as 1 and is saved back as 1000 on Commit.
            CharacterTimeoutUpDown.Value = Math.Min(Math.Max(sensor.P3964RCharackterTimeout, 0), 500000) / 1000;

            // 5000000 maps to the up-down Maximum of 5000.
            ReplyTimeoutUpDown.Value = Math.Min(Math.Max(sensor.P3964RReplyTimeout, 0), 5000000) / 1000;

            // Retries are stored as 0..9 but shown as 1..10, the up-down's Minimum and Maximum.
            ConnectRetryUpDown.Value = Math.Min(Math.Max(sensor.P3964RConnectRetry, 0), 9) + 1;
            // Example: a stored 12 is clamped to 9 and shown as 10; Commit then saves 9, not 12.
            DataRetryUpDown.Value = Math.Min(Math.Max(sensor.P3964RDataRetry, 0), 9) + 1;
        }

        /// <summary>
        /// Writes all six control values to the sensor, converting them back from display units,
        /// then calls sensor.Commit; with no sensor set it returns false without writing.
        /// </summary>
        public override bool Commit()
        {
            if (sensor == null)
            {
                return false;
            }

            // With neither button checked, LittleEndian is saved.
            if (BigEndianRadioButton.Checked)
            {
                sensor.P3964RByteOrder = SensorGlobal.ByteOrder.BigEndian;
            }
            else
            {
                sensor.P3964RByteOrder = SensorGlobal.ByteOrder.LittleEndian;
            }

            // Image is saved only when its button is checked; any other state saves World.
            if (ImageRadioButton.Checked)
            {
                sensor.ProcessCommunicationCoordinateSystem = SensorGlobal.CoordinateSystem.Image;
            }
            else
            {
                sensor.ProcessCommunicationCoordinateSystem = SensorGlobal.CoordinateSystem.World;
            }

            // The int cast applies before the multiply; 5000 * 1000 still fits in int.
            sensor.P3964RCharackterTimeout = (int)CharacterTimeoutUpDown.Value * 1000;
            // Example: a shown 5000 saves 5000000, the same upper bound that updateFromData clamps
            // to.
            sensor.P3964RReplyTimeout = (int)ReplyTimeoutUpDown.Value * 1000;
            // Subtract 1 to undo the display offset: shown 1 saves 0.
            sensor.P3964RConnectRetry = (int)ConnectRetryUpDown.Value - 1;
            // A shown 10 saves 9, the top of the stored range.
            sensor.P3964RDataRetry = (int)DataRetryUpDown.Value - 1;

            // Persist after all fields are set; returns false whether or not anything was saved.
            sensor.Commit();
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose; base.Dispose then
            // handles the rest of the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Protocol3964RControl));
            this.CoordinateSystemGroupBox = new System.Windows.Forms.GroupBox();
            this.WorldRadioButton = new System.Windows.Forms.RadioButton();
            this.ImageRadioButton = new System.Windows.Forms.RadioButton();
            this.ByteOrderGroupBox = new System.Windows.Forms.GroupBox();
            this.LittleEndianRadioButton = new System.Windows.Forms.RadioButton();
            this.BigEndianRadioButton = new System.Windows.Forms.RadioButton();
            this.DataRetryUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.DataRetryLabel = new System.Windows.Forms.Label();
            this.ConnectRetryUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.ConnectRetryLabel = new System.Windows.Forms.Label();
            this.ms2 = new System.Windows.Forms.Label();
            this.ms1 = new System.Windows.Forms.Label();
            this.ReplyTimeoutUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.ReplyTimeoutLabel = new System.Windows.Forms.Label();
            this.CharacterTimeoutUpDown = new Foundation.Forms.AdvancedNumericUpDown();
            this.CharacterTimeoutLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.connectionGroupBox = new System.Windows.Forms.GroupBox();
            this.CoordinateSystemGroupBox.SuspendLayout();
            this.ByteOrderGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataRetryUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConnectRetryUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReplyTimeoutUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CharacterTimeoutUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.connectionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // CoordinateSystemGroupBox
            // 
            resources.ApplyResources(this.CoordinateSystemGroupBox, "CoordinateSystemGroupBox");
            this.CoordinateSystemGroupBox.Controls.Add(this.WorldRadioButton);
            this.CoordinateSystemGroupBox.Controls.Add(this.ImageRadioButton);
            this.errorProvider.SetIconAlignment(this.CoordinateSystemGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("CoordinateSystemGroupBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.CoordinateSystemGroupBox, ((int)(resources.GetObject("CoordinateSystemGroupBox.IconPadding"))));
            this.CoordinateSystemGroupBox.Name = "CoordinateSystemGroupBox";
            this.CoordinateSystemGroupBox.TabStop = false;
            // 
            // WorldRadioButton
            // 
            resources.ApplyResources(this.WorldRadioButton, "WorldRadioButton");
            this.errorProvider.SetIconAlignment(this.WorldRadioButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("WorldRadioButton.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.WorldRadioButton, ((int)(resources.GetObject("WorldRadioButton.IconPadding"))));
            this.WorldRadioButton.Name = "WorldRadioButton";
            this.WorldRadioButton.TabStop = true;
            this.WorldRadioButton.UseVisualStyleBackColor = true;
            // 
            // ImageRadioButton
            // 
            resources.ApplyResources(this.ImageRadioButton, "ImageRadioButton");
            this.errorProvider.SetIconAlignment(this.ImageRadioButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ImageRadioButton.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.ImageRadioButton, ((int)(resources.GetObject("ImageRadioButton.IconPadding"))));
            this.ImageRadioButton.Name = "ImageRadioButton";
            this.ImageRadioButton.TabStop = true;
            this.ImageRadioButton.UseVisualStyleBackColor = true;
            // 
            // ByteOrderGroupBox
            // 
            resources.ApplyResources(this.ByteOrderGroupBox, "ByteOrderGroupBox");
            this.ByteOrderGroupBox.Controls.Add(this.LittleEndianRadioButton);
            this.ByteOrderGroupBox.Controls.Add(this.BigEndianRadioButton);
            this.errorProvider.SetIconAlignment(this.ByteOrderGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ByteOrderGroupBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.ByteOrderGroupBox, ((int)(resources.GetObject("ByteOrderGroupBox.IconPadding"))));
            this.ByteOrderGroupBox.Name = "ByteOrderGroupBox";
            this.ByteOrderGroupBox.TabStop = false;
            // 
            // LittleEndianRadioButton
            // 
            resources.ApplyResources(this.LittleEndianRadioButton, "LittleEndianRadioButton");
            this.errorProvider.SetIconAlignment(this.LittleEndianRadioButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("LittleEndianRadioButton.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.LittleEndianRadioButton, ((int)(resources.GetObject("LittleEndianRadioButton.IconPadding"))));
            this.LittleEndianRadioButton.Name = "LittleEndianRadioButton";
            this.LittleEndianRadioButton.TabStop = true;
            this.LittleEndianRadioButton.UseVisualStyleBackColor = true;
            // 
            // BigEndianRadioButton
            // 
            resources.ApplyResources(this.BigEndianRadioButton, "BigEndianRadioButton");
            this.errorProvider.SetIconAlignment(this.BigEndianRadioButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("BigEndianRadioButton.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.BigEndianRadioButton, ((int)(resources.GetObject("BigEndianRadioButton.IconPadding"))));
            this.BigEndianRadioButton.Name = "BigEndianRadioButton";
            this.BigEndianRadioButton.TabStop = true;
            this.BigEndianRadioButton.UseVisualStyleBackColor = true;
            // 
            // DataRetryUpDown
            // 
            resources.ApplyResources(this.DataRetryUpDown, "DataRetryUpDown");
            this.errorProvider.SetIconAlignment(this.DataRetryUpDown, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("DataRetryUpDown.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.DataRetryUpDown, ((int)(resources.GetObject("DataRetryUpDown.IconPadding"))));
            this.DataRetryUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.DataRetryUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.DataRetryUpDown.Name = "DataRetryUpDown";
            this.DataRetryUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.DataRetryUpDown.WaitingTime = 10;
            // 
            // DataRetryLabel
            // 
            resources.ApplyResources(this.DataRetryLabel, "DataRetryLabel");
            this.errorProvider.SetIconAlignment(this.DataRetryLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("DataRetryLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.DataRetryLabel, ((int)(resources.GetObject("DataRetryLabel.IconPadding"))));
            this.DataRetryLabel.Name = "DataRetryLabel";
            // 
            // ConnectRetryUpDown
            // 
            resources.ApplyResources(this.ConnectRetryUpDown, "ConnectRetryUpDown");
            this.errorProvider.SetIconAlignment(this.ConnectRetryUpDown, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ConnectRetryUpDown.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.ConnectRetryUpDown, ((int)(resources.GetObject("ConnectRetryUpDown.IconPadding"))));
            this.ConnectRetryUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ConnectRetryUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ConnectRetryUpDown.Name = "ConnectRetryUpDown";
            this.ConnectRetryUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ConnectRetryUpDown.WaitingTime = 10;
            // 
            // ConnectRetryLabel
            // 
            resources.ApplyResources(this.ConnectRetryLabel, "ConnectRetryLabel");
            this.errorProvider.SetIconAlignment(this.ConnectRetryLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ConnectRetryLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.ConnectRetryLabel, ((int)(resources.GetObject("ConnectRetryLabel.IconPadding"))));
            this.ConnectRetryLabel.Name = "ConnectRetryLabel";
            // 
            // ms2
            // 
            resources.ApplyResources(this.ms2, "ms2");
            this.errorProvider.SetIconAlignment(this.ms2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ms2.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.ms2, ((int)(resources.GetObject("ms2.IconPadding"))));
            this.ms2.Name = "ms2";
            // 
            // ms1
            // 
            resources.ApplyResources(this.ms1, "ms1");
            this.errorProvider.SetIconAlignment(this.ms1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ms1.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.ms1, ((int)(resources.GetObject("ms1.IconPadding"))));
            this.ms1.Name = "ms1";
            // 
            // ReplyTimeoutUpDown
            // 
            resources.ApplyResources(this.ReplyTimeoutUpDown, "ReplyTimeoutUpDown");
            this.errorProvider.SetIconAlignment(this.ReplyTimeoutUpDown, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ReplyTimeoutUpDown.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.ReplyTimeoutUpDown, ((int)(resources.GetObject("ReplyTimeoutUpDown.IconPadding"))));
            this.ReplyTimeoutUpDown.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.ReplyTimeoutUpDown.Name = "ReplyTimeoutUpDown";
            this.ReplyTimeoutUpDown.WaitingTime = 10;
            // 
            // ReplyTimeoutLabel
            // 
            resources.ApplyResources(this.ReplyTimeoutLabel, "ReplyTimeoutLabel");
            this.errorProvider.SetIconAlignment(this.ReplyTimeoutLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ReplyTimeoutLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.ReplyTimeoutLabel, ((int)(resources.GetObject("ReplyTimeoutLabel.IconPadding"))));
            this.ReplyTimeoutLabel.Name = "ReplyTimeoutLabel";
            // 
            // CharacterTimeoutUpDown
            // 
            resources.ApplyResources(this.CharacterTimeoutUpDown, "CharacterTimeoutUpDown");
            this.errorProvider.SetIconAlignment(this.CharacterTimeoutUpDown, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("CharacterTimeoutUpDown.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.CharacterTimeoutUpDown, ((int)(resources.GetObject("CharacterTimeoutUpDown.IconPadding"))));
            this.CharacterTimeoutUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.CharacterTimeoutUpDown.Name = "CharacterTimeoutUpDown";
            this.CharacterTimeoutUpDown.WaitingTime = 10;
            // 
            // CharacterTimeoutLabel
            // 
            resources.ApplyResources(this.CharacterTimeoutLabel, "CharacterTimeoutLabel");
            this.errorProvider.SetIconAlignment(this.CharacterTimeoutLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("CharacterTimeoutLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.CharacterTimeoutLabel, ((int)(resources.GetObject("CharacterTimeoutLabel.IconPadding"))));
            this.CharacterTimeoutLabel.Name = "CharacterTimeoutLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // connectionGroupBox
            // 
            resources.ApplyResources(this.connectionGroupBox, "connectionGroupBox");
            this.connectionGroupBox.Controls.Add(this.CharacterTimeoutLabel);
            this.connectionGroupBox.Controls.Add(this.CharacterTimeoutUpDown);
            this.connectionGroupBox.Controls.Add(this.ReplyTimeoutLabel);
            this.connectionGroupBox.Controls.Add(this.DataRetryUpDown);
            this.connectionGroupBox.Controls.Add(this.ReplyTimeoutUpDown);
            this.connectionGroupBox.Controls.Add(this.DataRetryLabel);
            this.connectionGroupBox.Controls.Add(this.ms1);
            this.connectionGroupBox.Controls.Add(this.ConnectRetryUpDown);
            this.connectionGroupBox.Controls.Add(this.ms2);
            this.connectionGroupBox.Controls.Add(this.ConnectRetryLabel);
            this.errorProvider.SetIconAlignment(this.connectionGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("connectionGroupBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.connectionGroupBox, ((int)(resources.GetObject("connectionGroupBox.IconPadding"))));
            this.connectionGroupBox.Name = "connectionGroupBox";
            this.connectionGroupBox.TabStop = false;
            // 
            // Protocol3964RControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.connectionGroupBox);
            this.Controls.Add(this.CoordinateSystemGroupBox);
            this.Controls.Add(this.ByteOrderGroupBox);
            this.errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "Protocol3964RControl";
            this.CoordinateSystemGroupBox.ResumeLayout(false);
            this.CoordinateSystemGroupBox.PerformLayout();
            this.ByteOrderGroupBox.ResumeLayout(false);
            this.ByteOrderGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataRetryUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConnectRetryUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReplyTimeoutUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CharacterTimeoutUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.connectionGroupBox.ResumeLayout(false);
            this.connectionGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
