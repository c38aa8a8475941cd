/*
 * A WinForms editor for a calibration field of view. It lets the user view and change a width and
 * a height held by the CalibrationFieldOfView model, which the base class keeps in its function
 * field. Both text boxes share one TextChanged handler. That handler parses and range-checks the
 * text, shows problems through an ErrorProvider and writes accepted numbers to the model. The
 * model's change events flow back into the boxes unless the disableEvents flag is set. When the
 * function is replaced, the subscriptions move from the old model to the new one.
 */
using System;
using System.Windows.Forms;
using Sensor.Model.Functions;
namespace Sensor.Forms.Functions
{
    public class CalibrationFieldOfViewControl : FunctionControl
    {
        private System.ComponentModel.IContainer components;
        private Label mmLabel1;
        private Label mmLabel2;
        private TextBox FieldOfViewHeightTextBox;
        private TextBox FieldOfViewWidthTextBox;
        private Label FieldOfViewLabel;
        private ErrorProvider errorProvider;
        /// <summary>
        /// Shared guard between the text handler and the model's change handlers. It is true only
        /// while a parsed value is being assigned to the model, and it is reset in a finally block
        /// so a throwing setter cannot leave it stuck.
        /// </summary>
        private bool disableEvents = false;
        private Label heightLabel;
        private Label widthLabel;
        private Label hintLabel;
        public CalibrationFieldOfViewControl()
            : base()
        {
            InitializeComponent();
            // InitializeComponent has already wired TextChanged, so any text this call changes
            // goes through the validation handler.
            UpdateFromData();
        }
        /// <summary>
        /// Returns the model's own type constant, so this control and CalibrationFieldOfView agree
        /// on the code.
        /// </summary>
        public override short TypeCode
        {
            get
            {
                return Sensor.Model.Functions.CalibrationFieldOfView.CalibrationFieldOfViewTypeCode;
            }
        }

        /// <summary>
        /// Used alongside TypeCode to say which model type this editor handles.
        /// </summary>
        public override Type FunctionType
        {
            get
            {
                return typeof(Sensor.Model.Functions.CalibrationFieldOfView);
            }
        }
        /// <summary>
        /// Subscribe to the new model, then show its current values.
        /// </summary>
        protected override void functionChanged()
        {
            base.functionChanged();
            if (function != null)
            {
                // A function of another type gets no subscriptions, because the cast yields null.
                CalibrationFieldOfView s = function as CalibrationFieldOfView;
                if (s != null)
                {
                    s.FieldOfViewWidthChanged += functionS_FieldOfViewWidthChanged;
                    s.FieldOfViewHeightChanged += functionS_FieldOfViewHeightChanged;
                }
            }
            UpdateFromData();
        }
        /// <summary>
        /// Unsubscribe before the function is replaced so that events from the old model no longer
        /// update this control.
        /// </summary>
        protected override void functionChanging()
        {
            base.functionChanging();
            if (function != null)
            {
                CalibrationFieldOfView s = function as CalibrationFieldOfView;
                if (s != null)
                {
                    s.FieldOfViewWidthChanged -= functionS_FieldOfViewWidthChanged;
                    s.FieldOfViewHeightChanged -= functionS_FieldOfViewHeightChanged;
                }
            }
        }
        private void functionS_FieldOfViewHeightChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                // The value is read from the current function rather than from the sender.
                FieldOfViewHeightTextBox.Text = (function as CalibrationFieldOfView).FieldOfViewHeight.ToString();
            }
        }

        private void functionS_FieldOfViewWidthChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                FieldOfViewWidthTextBox.Text = (function as CalibrationFieldOfView).FieldOfViewWidth.ToString();
            }
        }
        private void FieldOfViewTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                try
                {
                    // Parsing uses the current culture. Empty text fails here, so an empty box
                    // shows the numbers-only error.
                    double d = double.Parse(box.Text);
                    // Accepted range is 0 exclusive to 100000000 inclusive, so 0 and negative
                    // numbers are rejected. Rejected text never reaches the model, which keeps its
                    // last valid value.
                    if (d > 0 &&
                        d <= 100000000)
                    {
                        // An empty message clears the icon shown earlier for this box.
                        errorProvider.SetError(box, "");
                        // These cases must match the Name values set in InitializeComponent. A box
                        // whose Name matches neither case is checked but never written to the
                        // model.
                        switch (box.Name)
                        {
                            case "FieldOfViewWidthTextBox":
                                // While this flag is set, the model's change handlers leave the
                                // box alone. The user's text then stays exactly as typed, and the
                                // box is not rewritten inside its own TextChanged.
                                disableEvents = true;
                                // Example: typing "1e3" stores 1000 in the model. The model's
                                // change event then finds the flag set, so the box keeps "1e3"
                                // instead of being rewritten to "1000".
                                try { (function as CalibrationFieldOfView).FieldOfViewWidth = d; }
                                finally { disableEvents = false; }
                                break;
                            case "FieldOfViewHeightTextBox":
                                disableEvents = true;
                                try { (function as CalibrationFieldOfView).FieldOfViewHeight = d; }
                                finally { disableEvents = false; }
                                break;
                        }
                    }
                    else
                    {
                        // The upper limit is passed as the format argument, so the message always
                        // shows the same bound as the range check above.
                        errorProvider.SetError(box, string.Format(Sensor.Properties.Resources.Greater0NumbersError, 100000000));
                    }
                }
                catch (System.OverflowException )
                {
                    // A number too large for a double lands either here or in the range branch
                    // above, depending on whether the runtime throws or returns infinity. Either
                    // way the user sees the same range message.
                    errorProvider.SetError(box, string.Format(Sensor.Properties.Resources.Greater0NumbersError, 100000000));
                }
                catch (System.FormatException)
                {
                    // Text that is not a number lands here, for example letters, stray separators
                    // or an empty box.
                    errorProvider.SetError(box, Sensor.Properties.Resources.OnlyNumbersError);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Leaving the box clears its error and puts back the model's value, dropping any invalid
        /// text. This assignment raises TextChanged again, which parses the model value.
        /// </summary>
        private void FieldOfViewWidthTextBox_Leave(object sender, EventArgs e)
        {
            errorProvider.SetError(FieldOfViewWidthTextBox, string.Empty);
            CalibrationFieldOfView fovf = function as CalibrationFieldOfView;
            if (fovf != null)
            {
                FieldOfViewWidthTextBox.Text = fovf.FieldOfViewWidth.ToString();
            }
        }

        /// <summary>
        /// Mirrors the width handler for the height box.
        /// </summary>
        private void FieldOfViewHeightTextBox_Leave(object sender, EventArgs e)
        {
            errorProvider.SetError(FieldOfViewHeightTextBox, string.Empty);
            CalibrationFieldOfView fovf = function as CalibrationFieldOfView;
            if (fovf != null)
            {
                FieldOfViewHeightTextBox.Text = fovf.FieldOfViewHeight.ToString();
            }
        }

        /// <summary>
        /// With no function, both boxes are emptied.
        /// </summary>
        protected override void UpdateFromData()
        {
            if (function != null)
            {
                // ToString uses the current culture, the same culture double.Parse uses, so the
                // text can be parsed back. Setting Text raises TextChanged, which writes the
                // parsed value back to the model with the guard set.
                FieldOfViewWidthTextBox.Text = (function as CalibrationFieldOfView).FieldOfViewWidth.ToString();
                FieldOfViewHeightTextBox.Text = (function as CalibrationFieldOfView).FieldOfViewHeight.ToString();
            }
            else
            {
                // Emptying a box that already holds text raises TextChanged, and an empty box
                // fails parsing.
                FieldOfViewWidthTextBox.Text = string.Empty;
                FieldOfViewHeightTextBox.Text = string.Empty;
            }

        }

        /// <summary>
        /// components owns the ErrorProvider created in InitializeComponent, so disposing it also
        /// releases the provider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets the Name strings that the TextChanged switch compares against. It also wires both
        /// boxes to the single TextChanged handler and gives each box its own Leave handler. Text
        /// and layout come from the resource file through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationFieldOfViewControl));
            this.mmLabel1 = new System.Windows.Forms.Label();
            this.mmLabel2 = new System.Windows.Forms.Label();
            this.FieldOfViewHeightTextBox = new System.Windows.Forms.TextBox();
            this.FieldOfViewWidthTextBox = new System.Windows.Forms.TextBox();
            this.FieldOfViewLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.widthLabel = new System.Windows.Forms.Label();
            this.heightLabel = new System.Windows.Forms.Label();
            this.hintLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // mmLabel1
            // 
            resources.ApplyResources(this.mmLabel1, "mmLabel1");
            this.mmLabel1.Name = "mmLabel1";
            // 
            // mmLabel2
            // 
            resources.ApplyResources(this.mmLabel2, "mmLabel2");
            this.mmLabel2.Name = "mmLabel2";
            // 
            // FieldOfViewHeightTextBox
            // 
            resources.ApplyResources(this.FieldOfViewHeightTextBox, "FieldOfViewHeightTextBox");
            this.FieldOfViewHeightTextBox.Name = "FieldOfViewHeightTextBox";
            this.FieldOfViewHeightTextBox.TextChanged += new System.EventHandler(this.FieldOfViewTextBox_TextChanged);
            this.FieldOfViewHeightTextBox.Leave += new System.EventHandler(this.FieldOfViewHeightTextBox_Leave);
            // 
            // FieldOfViewWidthTextBox
            // 
            resources.ApplyResources(this.FieldOfViewWidthTextBox, "FieldOfViewWidthTextBox");
            this.FieldOfViewWidthTextBox.Name = "FieldOfViewWidthTextBox";
            this.FieldOfViewWidthTextBox.TextChanged += new System.EventHandler(this.FieldOfViewTextBox_TextChanged);
            this.FieldOfViewWidthTextBox.Leave += new System.EventHandler(this.FieldOfViewWidthTextBox_Leave);
            // 
            // FieldOfViewLabel
            // 
            resources.ApplyResources(this.FieldOfViewLabel, "FieldOfViewLabel");
            this.FieldOfViewLabel.Name = "FieldOfViewLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // widthLabel
            // 
            resources.ApplyResources(this.widthLabel, "widthLabel");
            this.widthLabel.Name = "widthLabel";
            // 
            // heightLabel
            // 
            resources.ApplyResources(this.heightLabel, "heightLabel");
            this.heightLabel.Name = "heightLabel";
            // 
            // hintLabel
            // 
            resources.ApplyResources(this.hintLabel, "hintLabel");
            this.hintLabel.Name = "hintLabel";
            // 
            // CalibrationFieldOfViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.heightLabel);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.mmLabel1);
            this.Controls.Add(this.mmLabel2);
            this.Controls.Add(this.FieldOfViewHeightTextBox);
            this.Controls.Add(this.FieldOfViewWidthTextBox);
            this.Controls.Add(this.FieldOfViewLabel);
            this.Name = "CalibrationFieldOfViewControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
