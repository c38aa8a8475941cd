/*
 * Edits the settings of a pixel-count inspection function: a gray-value band chosen on a
 * histogram, a lower and an upper nominal pixel count typed into two text boxes, and the
 * search-window geometry type picked in a combo box. UpdateFromData copies the function's stored
 * values into these views. The event handlers write user changes back to the function and call
 * Commit. Each read and write casts the base class's function field to Model.Functions.PixelCount.
 * One ErrorProvider shows the messages for invalid or out-of-order nominal counts, and the Leave
 * handler puts the stored values back when the user exits a text box.
 */
#region

using System;
using System.Windows.Forms;
using Sensor.Properties;
using Timer = System.Windows.Forms.Timer;

#endregion

namespace Sensor.Forms.Functions
{
    /// <summary>
    ///   Pixelanzahl Bedienfäche.
    /// </summary>
    public class PixelCountControl : FunctionControl
    {
        #region Fields

        /// <summary>
        ///   Zur Auswahl vorhandener Merkmalsfenster.
        /// </summary>
        private System.Windows.Forms.ComboBox searchWindowTypeComboBox;

        /// <summary>
        ///   Auswahltext für vorhandene Merkmalsfenster.
        /// </summary>
        private System.Windows.Forms.Label searchWindowTypeLabel;

        /// <summary>
        ///   Zur Eingabe der unteren Sollanzahl.
        /// </summary>
        private System.Windows.Forms.TextBox nominalLowerTextBox;

        /// <summary>
        ///   Zur Eingabe der oberen Sollanzahl.
        /// </summary>
        private System.Windows.Forms.TextBox nominalUpperTextBox;

        /// <summary>
        ///   Auswahltext für die untere Sollanzahl.
        /// </summary>
        private System.Windows.Forms.Label nominalLowerLabel;

        /// <summary>
        ///   Auswahltext für die obere Sollanzahl.
        /// </summary>
        private System.Windows.Forms.Label nominalUpperLabel;

        /// <summary>
        ///   Auswahltext für den Grauwertbereich.
        /// </summary>
        private System.Windows.Forms.Label rangeLabel;

        /// <summary>
        ///   Button zur Ausführung der Funktion.
        /// </summary>
        private System.Windows.Forms.Button autoAdjustButton;

        /// <summary>
        /// Shared by both nominal-count text boxes. Passing an empty string to SetError removes a
        /// box's message, and the handlers set or clear these messages on every edit and on Leave.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider;

        /// <summary>
        ///   Auswahltext für den Schwellwert.
        /// </summary>
        private System.Windows.Forms.Label label1;

        /// <summary>
        ///   Auswahltext für die Grenzwerte.
        /// </summary>
        private System.Windows.Forms.Label label2;

        /// <summary>
        ///   Auswahltext für die Sollwerte.
        /// </summary>
        private System.Windows.Forms.Label label3;

        #endregion

        #region Konstruktor

        /// <summary>
        /// The controls must be built first because UpdateFromData reads and writes them. If no
        /// function is attached yet, UpdateFromData disables the whole control.
        /// </summary>
        public PixelCountControl()
        {   
            InitializeComponent();
            this.UpdateFromData();
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        ///   Der Typ-Code der Funktion.
        /// </summary>
        public override short TypeCode
        {
            // Returns the constant defined on the model class rather than a value of its own.
            get { return Model.Functions.PixelCount.PixelCountTypeCode; }
        }

        /// <summary>
        ///   Der Typ der Funktion.
        /// </summary>
        public override Type FunctionType
        {
            // Names the model type that this control casts its function to throughout.
            get { return typeof (Model.Functions.PixelCount); }
        }
        #endregion

        #region Methoden
        /// <summary>
        ///   Setzt alle Ansichtselemente auf die richtige Auswahl, wenn sich das Suchbereich geaendert hat.
        /// </summary>
        /// <param name="sender"> not used. </param>
        /// <param name="args"> not used. </param>
        protected override void SearchAreaChanged(object sender, EventArgs args)
        {
            // search for the geometry element display reference of the search area
            foreach (object item in this.searchWindowTypeComboBox.Items)
            {
                // The cast assumes the combo box holds only GeometryElementDisplayReference
                // entries; any other item would throw InvalidCastException.
                var fuer = (GeometryElementDisplayReference) item;
                // The first entry whose builder type code equals the search area's type code is
                // selected. If none matches, the previous selection stays.
                if (fuer.ElementBuilder.TypeCode == this.function.SearchArea.TypeCode)
                {
                    // Assigning SelectedItem raises SelectedIndexChanged when the index actually
                    // changes, which leads into SearchWindowTypeComboBoxSelectedIndexChanged.
                    this.searchWindowTypeComboBox.SelectedItem = item;
                    break;
                }
            }
        }

        /// <see cref="FunctionControl.functionChanged"/>
        protected override void functionChanged()
        {
            base.functionChanged();
            // The base call runs first. Afterwards the histogram is given the same function
            // object, so it works on the function now being edited.
            this.histogramControl.Function = this.function;
        }

        private void histogramControl_LowerValueChanged(object sender, EventArgs e)
        {
            // Nothing is written back when no function is attached or the base class's updating
            // flag is set. Otherwise the lower bar value becomes GrayValueLower and the function
            // is committed at once, so each bar move is stored on its own.
            if (this.function == null || updating)
            {
                return;
            }
            ((Model.Functions.PixelCount) this.function).GrayValueLower =
                this.histogramControl.LowerValue;
            ((Model.Functions.PixelCount) this.function).Commit();
        }

        /// <summary>
        /// Mirrors the lower handler for the upper bar and GrayValueUpper.
        /// </summary>
        private void histogramControl_UpperValueChanged(object sender, EventArgs e)
        {
            if (this.function == null || updating)
            {
                return;
            }
            ((Model.Functions.PixelCount) this.function).GrayValueUpper =
                this.histogramControl.UpperValue;
            ((Model.Functions.PixelCount) this.function).Commit();
        }

        /// <summary>
        ///   Handler für die Änderung der oberen Sollanzahl.
        /// </summary>
        /// <param name="sender"> Das Textelement, wo geändert wurde. </param>
        /// <param name="e"> not used. </param>
        private void nominalUpperTextChanged(Object sender, EventArgs e)
        {
            // Only TextBox senders are handled; any other sender leaves the handler without
            // effect.
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                try
                {
                    // int.Parse throws FormatException for empty text or letters and
                    // OverflowException for numbers outside the Int32 range; the catch blocks
                    // below turn these into messages. A value like "-3" parses and is handled by
                    // the sign check.
                    int val = int.Parse(textBox.Text);
                    // A successful parse clears any earlier message on this box before the checks
                    // below may set a new one.
                    this.errorProvider.SetError(textBox, "");
                    // Equal values are skipped, so writing the stored number back into the box, as
                    // UpdateFromData and TextBoxLeave do, does not commit again.
                    if (((Model.Functions.PixelCount) this.function).NominalCountUpper != val)
                    {
                        if (val >= 0)
                        {
                            // When the new upper count is at least the lower count, a message left
                            // on the lower box by an earlier ordering error no longer applies and
                            // is removed. An upper count below the lower one is still stored and
                            // committed; the conflict is flagged only when the box is left.
                            // Example: with lower 10, typing 5 stores 5 with no message yet.
                            if (val >=
                                ((Model.Functions.PixelCount) this.function).NominalCountLower)
                            {
                                this.errorProvider.SetError(this.nominalLowerTextBox, "");
                            }
                            ((Model.Functions.PixelCount) this.function).NominalCountUpper = val;
                            this.function.Commit();
                        }
                        else
                        {
                            // Negative counts are refused and not stored. The message names the
                            // allowed range, 0 to int.MaxValue.
                            this.errorProvider.SetError(
                                textBox, string.Format(Resources.FromToIntegerError, 0, int.MaxValue));
                        }
                    }
                }
                catch (OverflowException)
                {
                    this.errorProvider.SetError(
                        textBox, string.Format(Resources.FromToIntegerError, 0, int.MaxValue));
                }
                catch (FormatException)
                {
                    // Empty text also lands here, so clearing the box shows the digits message
                    // while the stored count keeps its old value.
                    this.errorProvider.SetError(textBox, Resources.OnlyDigitsError);
                }
                catch
                {
                    // Any other exception ends the handler without showing a message.
                    return;
                }
            }
        }

        /// <summary>
        ///   Handler für die Änderung der unteren Sollanzahl.
        /// </summary>
        /// <param name="sender"> Das Textelement, wo geändert wurde. </param>
        /// <param name="e"> not used. </param>
        private void nominalLowerTextChanged(Object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                try
                {
                    // Same parsing and message rules as nominalUpperTextChanged, applied to
                    // NominalCountLower.
                    int val = int.Parse(textBox.Text);
                    this.errorProvider.SetError(textBox, "");
                    if (((Model.Functions.PixelCount) this.function).NominalCountLower != val)
                    {
                        if (val >= 0)
                        {
                            // A lower count at or below the upper count resolves an ordering
                            // message on the upper box, so that message is cleared. A larger lower
                            // count is still stored and committed. Example: with upper 100, typing
                            // 120 stores 120 and leaves the conflict to TextBoxLeave.
                            if (val <=
                                ((Model.Functions.PixelCount) this.function).NominalCountUpper)
                            {
                                this.errorProvider.SetError(this.nominalUpperTextBox, "");
                            }
                            ((Model.Functions.PixelCount) this.function).NominalCountLower = val;
                            this.function.Commit();
                        }
                        else
                        {
                            this.errorProvider.SetError(
                                textBox, string.Format(Resources.FromToIntegerError, 0, int.MaxValue));
                        }
                    }
                }
                catch (OverflowException)
                {
                    this.errorProvider.SetError(
                        textBox, string.Format(Resources.FromToIntegerError, 0, int.MaxValue));
                }
                catch (FormatException)
                {
                    this.errorProvider.SetError(textBox, Resources.OnlyDigitsError);
                }
                catch
                {
                    return;
                }
            }
        }

        /// <summary>
        ///   Handler zur Erkennung beim Verlassen des Textes einer Sollanzahl.
        /// </summary>
        /// <param name="sender"> Das geänderte Textfeld. </param>
        /// <param name="e"> not used. </param>
        private void TextBoxLeave(Object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null && (this.function != null))
            {
                // The box is recognised by its Name string, which InitializeComponent sets to
                // "nominalUpperTextBox" and "nominalLowerTextBox". Renaming either control stops
                // this handler from acting on it.
                string text = textBox.Name;
                if (text == "nominalUpperTextBox")
                {
                    // Writing the stored count back discards rejected text, so after typing "abc"
                    // or "-3" the box shows the last valid value again.
                    this.nominalUpperTextBox.Text = (
                        (Model.Functions.PixelCount) this.function).NominalCountUpper.ToString();
                    // The ordering is checked only after the text is restored, and a lower count
                    // above the upper one marks the box just left. Example: lower 10 and upper 5
                    // put ErrorUpperValue on the upper box.
                    if (((Model.Functions.PixelCount) this.function).NominalCountLower >
                        ((Model.Functions.PixelCount) this.function).NominalCountUpper)
                    {
                        this.errorProvider.SetError(this.nominalUpperTextBox, Resources.ErrorUpperValue);
                    }
                    else
                    {
                        // This return only ends the handler; no message is set or cleared when the
                        // counts are in order.
                        return;
                    }
                }
                else
                {
                    if (text == "nominalLowerTextBox")
                    {
                        this.nominalLowerTextBox.Text = (
                            (Model.Functions.PixelCount) this.function).NominalCountLower.ToString();
                        if (((Model.Functions.PixelCount) this.function).NominalCountLower >
                            ((Model.Functions.PixelCount) this.function).NominalCountUpper)
                        {
                            // Same check as for the upper box, with ErrorLowerValue placed on the
                            // lower box.
                            this.errorProvider.SetError(this.nominalLowerTextBox, Resources.ErrorLowerValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   Handler für Änderung des Inhaltes des Combo-Box
        ///   für das Suchfenster.
        /// </summary>
        /// <param name="sender"> Das Kombofeld. </param>
        /// <param name="e"> not used. </param>
        private void SearchWindowTypeComboBoxSelectedIndexChanged(Object sender, EventArgs e)
        {
            // The base class overload does the selection handling, given this control's
            // search-window combo box.
            this.SearchWindowTypeComboBoxSelectedIndexChanged(this.searchWindowTypeComboBox);
        }

        /// <summary>
        ///   Handler für die Auto-Einstellen-Button.
        /// </summary>
        /// <param name="sender"> Der Button . </param>
        /// <param name="e"> not used. </param>
        private void AutoAdjustButtonClicked(Object sender, EventArgs e)
        {
            // Nothing happens without a function.
            if (this.function != null)
            {
                // Parameters are determined before the test cycle starts. UpdateFromData then
                // shows the values the function now holds in the text boxes, histogram and combo
                // box.
                this.function.DetermineParameters();
                // trigger a test
                this.function.StartTestCycle();
                this.UpdateFromData();
            }
        }
        #endregion

        #region Methoden

        /// <summary>
        ///   Füllt das Kombofeld für die Suchfenstertypen.
        /// </summary>
        protected override void fillGeometryElementTypesComboBoxes()
        {
            // This control has one geometry combo box, the one for the search window.
            this.fillGeometryElementTypesComboBox(this.searchWindowTypeComboBox);
        }

        /// <see cref="FunctionControl.UpdateFromData()"/>
        protected override void UpdateFromData()
        {
            // Without a function the control is disabled as a whole, and nothing below is read.
            if (this.function == null)
            {
                this.Enabled = false;
                return;
            }

            this.Enabled = true;

            // Any TextChanged this raises finds the value equal to the stored count, so the
            // handlers do not commit.
            this.nominalUpperTextBox.Text =
                ((Model.Functions.PixelCount) this.function).NominalCountUpper.ToString();
            this.nominalLowerTextBox.Text =
                ((Model.Functions.PixelCount) this.function).NominalCountLower.ToString();

            // the order of setting the bar values depends on the current lower value,
            // so that the lower value never exceeds the upper value while setting them.
            if (this.histogramControl.LowerValue >
                ((Model.Functions.PixelCount) this.function).GrayValueUpper)
            {
                // Example: with bars at 200 and 250 and stored values 50 and 100, the current
                // lower value 200 exceeds the new upper value 100. The lower bar therefore moves
                // to 50 first and the upper bar to 100; the other order would briefly put lower
                // 200 above upper 100.
                this.histogramControl.LowerValue =
                    ((Model.Functions.PixelCount) this.function).GrayValueLower;
                this.histogramControl.UpperValue =
                    ((Model.Functions.PixelCount) this.function).GrayValueUpper;
            }
            else
            {
                // Example: with bars at 50 and 60 and stored values 150 and 200, the upper bar
                // moves to 200 before the lower bar moves to 150, so lower never passes upper.
                this.histogramControl.UpperValue =
                    ((Model.Functions.PixelCount) this.function).GrayValueUpper;
                this.histogramControl.LowerValue =
                    ((Model.Functions.PixelCount) this.function).GrayValueLower;
            }

            // set the views to the proper values
            // we're searching the search area geometry element
            foreach (object item in this.searchWindowTypeComboBox.Items)
            {
                // Same lookup as SearchAreaChanged: the first entry whose builder type code equals
                // the search area's code is selected, and no match leaves the selection unchanged.
                var fuer = (GeometryElementDisplayReference) item;
                if (fuer.ElementBuilder.TypeCode == this.function.SearchArea.TypeCode)
                {
                    this.searchWindowTypeComboBox.SelectedItem = item;
                    break;
                }
            }
        }
        #endregion

        #region Windows Forms Designer generated code

        /// <summary>
        ///   Benötigte Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent with its range preset to 0 and 255 and its two
        /// value-changed events wired to the handlers above.
        /// </summary>
        private HistogramControl histogramControl;

        /// <summary>
        ///   Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">
        ///   True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The ErrorProvider is created with components as its container, so disposing the
                // container also disposes the provider. base.Dispose runs whether or not disposing
                // is true.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Erforderliche Methode für die Designerunterstützung.
        ///   Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(PixelCountControl));
            this.histogramControl = new HistogramControl();
            this.label1 = new System.Windows.Forms.Label();
            this.autoAdjustButton = new System.Windows.Forms.Button();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.searchWindowTypeLabel = new System.Windows.Forms.Label();
            this.searchWindowTypeComboBox = new System.Windows.Forms.ComboBox();
            this.nominalLowerTextBox = new System.Windows.Forms.TextBox();
            this.nominalUpperTextBox = new System.Windows.Forms.TextBox();
            this.nominalLowerLabel = new System.Windows.Forms.Label();
            this.nominalUpperLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label autoAdjustLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // autoAdjustLabel
            // 
            resources.ApplyResources(autoAdjustLabel, "autoAdjustLabel");
            autoAdjustLabel.Name = "autoAdjustLabel";
            // 
            // histogramControl
            // 
            this.histogramControl.Function = null;
            resources.ApplyResources(this.histogramControl, "histogramControl");
            this.histogramControl.LowerValue = 0;
            this.histogramControl.Name = "histogramControl";
            this.histogramControl.UpperValue = 255;
            this.histogramControl.ValuePattern = 3;
            this.histogramControl.LowerValueChanged += new System.EventHandler(this.histogramControl_LowerValueChanged);
            this.histogramControl.UpperValueChanged += new System.EventHandler(this.histogramControl_UpperValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // autoAdjustButton
            // 
            resources.ApplyResources(this.autoAdjustButton, "autoAdjustButton");
            this.autoAdjustButton.Name = "autoAdjustButton";
            this.autoAdjustButton.UseVisualStyleBackColor = true;
            this.autoAdjustButton.Click += new System.EventHandler(this.AutoAdjustButtonClicked);
            // 
            // rangeLabel
            // 
            resources.ApplyResources(this.rangeLabel, "rangeLabel");
            this.rangeLabel.Name = "rangeLabel";
            // 
            // searchWindowTypeLabel
            // 
            resources.ApplyResources(this.searchWindowTypeLabel, "searchWindowTypeLabel");
            this.searchWindowTypeLabel.Name = "searchWindowTypeLabel";
            // 
            // searchWindowTypeComboBox
            // 
            this.searchWindowTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.searchWindowTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.searchWindowTypeComboBox, "searchWindowTypeComboBox");
            this.searchWindowTypeComboBox.Name = "searchWindowTypeComboBox";
            this.searchWindowTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SearchWindowTypeComboBoxSelectedIndexChanged);
            // 
            // nominalLowerTextBox
            // 
            resources.ApplyResources(this.nominalLowerTextBox, "nominalLowerTextBox");
            this.nominalLowerTextBox.Name = "nominalLowerTextBox";
            this.nominalLowerTextBox.TextChanged += new System.EventHandler(this.nominalLowerTextChanged);
            this.nominalLowerTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // nominalUpperTextBox
            // 
            resources.ApplyResources(this.nominalUpperTextBox, "nominalUpperTextBox");
            this.nominalUpperTextBox.Name = "nominalUpperTextBox";
            this.nominalUpperTextBox.TextChanged += new System.EventHandler(this.nominalUpperTextChanged);
            this.nominalUpperTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // nominalLowerLabel
            // 
            resources.ApplyResources(this.nominalLowerLabel, "nominalLowerLabel");
            this.nominalLowerLabel.Name = "nominalLowerLabel";
            // 
            // nominalUpperLabel
            // 
            resources.ApplyResources(this.nominalUpperLabel, "nominalUpperLabel");
            this.nominalUpperLabel.Name = "nominalUpperLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // PixelCountControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.histogramControl);
            this.Controls.Add(this.label1);
            this.Controls.Add(autoAdjustLabel);
            this.Controls.Add(this.autoAdjustButton);
            this.Controls.Add(this.rangeLabel);
            this.Controls.Add(this.searchWindowTypeLabel);
            this.Controls.Add(this.searchWindowTypeComboBox);
            this.Controls.Add(this.nominalLowerTextBox);
            this.Controls.Add(this.nominalUpperTextBox);
            this.Controls.Add(this.nominalLowerLabel);
            this.Controls.Add(this.nominalUpperLabel);
            this.Name = "PixelCountControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
