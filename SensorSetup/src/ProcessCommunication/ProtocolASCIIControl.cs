/*
 * Settings panel for the ASCII protocol: the coordinate system for process communication, the
 * character that ends each number, and the block-end byte sequence typed as hex. The sensor
 * constructor fills the boxes through updateFromData. Each TextChanged handler validates its box
 * and stores only accepted input in a lastValid field, and each Leave handler writes that field
 * back into the box. Commit copies the radio choice and the accepted values to the sensor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Forms.ProcessCommunication
{
    public class ProtocolASCIIControl : ProtocolControl
    {
        private SensorGlobal sensor;
        /// <summary>
        /// Holds the last number-end entry that passed validation and stays null until one does.
        /// Filling the box in updateFromData fires TextChanged, so a valid stored value becomes the
        /// first accepted one.
        /// </summary>
        private string lastValidNumberEndCharacter;
        /// <summary>
        /// The last accepted block end, decoded to one char per byte. It is seeded the same way
        /// when updateFromData fills the box.
        /// </summary>
        private string lastValidBlockEnd;

        private IContainer components;
        private GroupBox CoordinateSystemGroupBox;
        private RadioButton WorldRadioButton;
        private RadioButton ImageRadioButton;
        private GroupBox characterGroupBox;
        private TextBox numberEndCharacterTextBox;
        private Label label1;
        private Label label3;
        private TextBox blockEndTextBox;
        private ErrorProvider errorProvider;

        public override string ProtocolName
        {
            get { return Sensor.Properties.Resources.ProtocolASCII; }
        }

        public override SensorGlobal.ProtocolTypes ProtocolType
        {
            get { return SensorGlobal.ProtocolTypes.ASCII; }
        }

        public ProtocolASCIIControl()
            : base()
        {
            InitializeComponent();
            // Without a sensor the control is disabled, and Commit writes nothing.
            Enabled = false;
        }

        public ProtocolASCIIControl(SensorGlobal sensor)
            : base()
        {
            InitializeComponent();
            this.sensor = sensor;
            // Each byte is shown as two hex digits and a space, so the box needs three characters
            // per allowed byte: with StringMaxLength 4 it takes up to 12, as in "0d 0a 0d 0a ".
            blockEndTextBox.MaxLength = (sensor.StringMaxLength * 3);

            updateFromData();
        }

        private void updateFromData()
        {
            if (sensor == null)
            {
                return;
            }

            ImageRadioButton.Checked = (sensor.ProcessCommunicationCoordinateSystem == SensorGlobal.CoordinateSystem.Image);
            WorldRadioButton.Checked = (sensor.ProcessCommunicationCoordinateSystem == SensorGlobal.CoordinateSystem.World);
            numberEndCharacterTextBox.Text = sensor.AsciiNumberEnd.ToString();

            // Blockende Bytes als HEX-Codes darstellen
            string bt = "";
            // Keeps the low byte of each char and prints it as two lowercase hex digits plus a
            // space, so a carriage return and line feed become "0d 0a ".
            foreach (char c in sensor.AsciiBlockEnd)
            {
                bt += String.Format("{0:x2} ", (byte)c);
            }
            blockEndTextBox.Text = bt;
        }

        /// <summary>
        /// Informiert das Interface-Control, dass die übergebenen Einstellung per Commit gespeichert
        /// werden sollen.
        /// </summary>
        /// <returns>Gibt an, ob der Wert die Sensorverbindung unterbricht, falls er nicht in die Datenbank committed wird.</returns>
        public override bool Commit()
        {
            if (sensor == null)
            {
                return false;
            }

            if (ImageRadioButton.Checked)
            {
                sensor.ProcessCommunicationCoordinateSystem = SensorGlobal.CoordinateSystem.Image;
            }
            else
            {
                sensor.ProcessCommunicationCoordinateSystem = SensorGlobal.CoordinateSystem.World;
            }

            // Uses the last accepted values rather than the text boxes, so an entry still flagged
            // as invalid is never written. With none accepted yet, the stored value stays.
            if (lastValidNumberEndCharacter != null)
            {
                sensor.AsciiNumberEnd = lastValidNumberEndCharacter[0];
            }
            if (lastValidBlockEnd != null)
            {
                sensor.AsciiBlockEnd = lastValidBlockEnd;
            }

            sensor.Commit();

            // Always returns false, so ASCII settings alone never set the change flag in the OK
            // handler.
            return false;
        }

        #region EventHandler

        private void numberEndCharacterTextBox_TextChanged(object sender, EventArgs e)
        {
            // Empty or multi-character text is flagged, and the previously accepted character is
            // kept.
            if (numberEndCharacterTextBox.Text.Length == 1)
            {
                // Characters that can occur inside a number are refused, so "e" is flagged while
                // ";" is accepted.
                string forbidden = "+-.eE0123456789";
                bool forbiddenFound = false;

                foreach (var token in forbidden)
                {
                    if (numberEndCharacterTextBox.Text == token.ToString())
                    {
                        errorProvider.SetError(numberEndCharacterTextBox, Resources.ForbiddenCharError);
                        forbiddenFound = true;
                        break;
                    }
                }

                if (!forbiddenFound)
                {
                    lastValidNumberEndCharacter = numberEndCharacterTextBox.Text;
                    errorProvider.SetError(numberEndCharacterTextBox, "");
                }
            }
            else
            {
                errorProvider.SetError(numberEndCharacterTextBox, Resources.ExactOneCharError);
            }
        }

        private void numberEndCharacterTextBox_Leave(object sender, EventArgs e)
        {
            // Puts the last accepted character back in the box, which discards an entry that is
            // still flagged as invalid.
            numberEndCharacterTextBox.Text = lastValidNumberEndCharacter;
        }

        // Blockende kann mehrere Bytes haben
        // die Bytes sind durch Leerzeichen getrennt, z.B.
        // "1 F2 3B" entspricht "0x01 0xF2 0x3B"
        // Zeichenkombinationen werden am Stück interpretiert, z.B.
        // "0102" entspricht "0x01 0x02"
        private void blockEndTextBox_TextChanged(object sender, EventArgs e)
        {
            // Tokens of one or two digits become one byte, and longer tokens must have even length
            // and are read in pairs, so "0d0a 3b" gives three bytes. A zero byte, an odd length or
            // a non-hex digit throws, and the catch flags the box while the previous value is
            // kept.
            string[] bts = blockEndTextBox.Text.Split(' ');
            string temp = "";

            try
            {
                foreach (var bt in bts)
                {
                    if (bt.Length == 0)
                    {
                        continue;
                    }
                    else if (bt.Length <= 2)
                    {
                        byte b = byte.Parse(bt, System.Globalization.NumberStyles.HexNumber);

                        if (b == 0)
                        {
                            throw new Exception();
                        }

                        temp += ((char)b).ToString();
                    }
                    else
                    {
                        string byteString = bt;

                        if (byteString.Length % 2 == 1)
                        {
                            throw new Exception();
                        }

                        for (int i = 0; i < byteString.Length; i += 2)
                        {
                            byte b = byte.Parse(byteString.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);

                            if (b == 0)
                            {
                                throw new Exception();
                            }

                            temp += ((char)b).ToString();
                        }
                    }
                }

                // The limit applies to the decoded bytes, not to the typed characters.
                if (temp.Length > sensor.StringMaxLength)
                {
                    errorProvider.SetError(blockEndTextBox, String.Format(Resources.BlockEndLengthError, sensor.StringMaxLength));
                }
                else
                {
                    lastValidBlockEnd = temp;
                    errorProvider.SetError(blockEndTextBox, "");
                }
            }
            catch
            {
                errorProvider.SetError(blockEndTextBox, Resources.BlockEndError);
                return;
            }
        }

        private void blockEndTextBox_Leave(object sender, EventArgs e)
        {
            string bt = "";
            // Rewrites the box in its standard form, so "1 f2" becomes "01 f2 ".
            foreach (char c in lastValidBlockEnd)
            {
                bt += String.Format("{0:x2} ", (byte)c);
            }
            blockEndTextBox.Text = bt;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// blockEndTextBox forces lowercase input, and the hex parse accepts either case.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProtocolASCIIControl));
            this.characterGroupBox = new GroupBox();
            this.label3 = new Label();
            this.blockEndTextBox = new TextBox();
            this.numberEndCharacterTextBox = new TextBox();
            this.label1 = new Label();
            this.CoordinateSystemGroupBox = new GroupBox();
            this.WorldRadioButton = new RadioButton();
            this.ImageRadioButton = new RadioButton();
            this.errorProvider = new ErrorProvider(this.components);
            this.characterGroupBox.SuspendLayout();
            this.CoordinateSystemGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            //
            // characterGroupBox
            //
            this.characterGroupBox.Controls.Add(this.label3);
            this.characterGroupBox.Controls.Add(this.blockEndTextBox);
            this.characterGroupBox.Controls.Add(this.numberEndCharacterTextBox);
            this.characterGroupBox.Controls.Add(this.label1);
            resources.ApplyResources(this.characterGroupBox, "characterGroupBox");
            this.characterGroupBox.Name = "characterGroupBox";
            this.characterGroupBox.TabStop = false;
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // blockEndTextBox
            //
            this.blockEndTextBox.CharacterCasing = CharacterCasing.Lower;
            resources.ApplyResources(this.blockEndTextBox, "blockEndTextBox");
            this.blockEndTextBox.Name = "blockEndTextBox";
            this.blockEndTextBox.TextChanged += new EventHandler(this.blockEndTextBox_TextChanged);
            this.blockEndTextBox.Leave += new EventHandler(this.blockEndTextBox_Leave);
            //
            // numberEndCharacterTextBox
            //
            resources.ApplyResources(this.numberEndCharacterTextBox, "numberEndCharacterTextBox");
            this.numberEndCharacterTextBox.Name = "numberEndCharacterTextBox";
            this.numberEndCharacterTextBox.TextChanged += new EventHandler(this.numberEndCharacterTextBox_TextChanged);
            this.numberEndCharacterTextBox.Leave += new EventHandler(this.numberEndCharacterTextBox_Leave);
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // CoordinateSystemGroupBox
            //
            this.CoordinateSystemGroupBox.Controls.Add(this.WorldRadioButton);
            this.CoordinateSystemGroupBox.Controls.Add(this.ImageRadioButton);
            resources.ApplyResources(this.CoordinateSystemGroupBox, "CoordinateSystemGroupBox");
            this.CoordinateSystemGroupBox.Name = "CoordinateSystemGroupBox";
            this.CoordinateSystemGroupBox.TabStop = false;
            //
            // WorldRadioButton
            //
            resources.ApplyResources(this.WorldRadioButton, "WorldRadioButton");
            this.WorldRadioButton.Name = "WorldRadioButton";
            this.WorldRadioButton.TabStop = true;
            this.WorldRadioButton.UseVisualStyleBackColor = true;
            //
            // ImageRadioButton
            //
            resources.ApplyResources(this.ImageRadioButton, "ImageRadioButton");
            this.ImageRadioButton.Name = "ImageRadioButton";
            this.ImageRadioButton.TabStop = true;
            this.ImageRadioButton.UseVisualStyleBackColor = true;
            //
            // errorProvider
            //
            this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            //
            // ProtocolASCIIControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.characterGroupBox);
            this.Controls.Add(this.CoordinateSystemGroupBox);
            this.Name = "ProtocolASCIIControl";
            this.characterGroupBox.ResumeLayout(false);
            this.characterGroupBox.PerformLayout();
            this.CoordinateSystemGroupBox.ResumeLayout(false);
            this.CoordinateSystemGroupBox.PerformLayout();
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
