/*
 * Edits up to ten numeric parameters of a UniversalFunction through a fixed grid of label and text
 * box pairs. The constructor gathers the pairs into index-ordered arrays and tags each box with
 * its index, so one TextChanged and one Leave handler serve all ten. UpdateFromData shows a row
 * only when the function gives that index a non-empty name; typing parses and commits at once, and
 * leaving a box rewrites it from the model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sensor.Model.Functions;
using Sensor.Properties;

namespace Sensor.Forms.Functions {
	public partial class UniversalFunctionControl : FunctionControl {
		private Label[] parameterLabels;
		private TextBox[] parameterTextBoxes;
		
		public UniversalFunctionControl() {
			InitializeComponent();
			
			parameterLabels = new Label[10];
			parameterLabels[0] = parameterLabel0;
			parameterLabels[1] = parameterLabel1;
			parameterLabels[2] = parameterLabel2;
			parameterLabels[3] = parameterLabel3;
			parameterLabels[4] = parameterLabel4;
			parameterLabels[5] = parameterLabel5;
			parameterLabels[6] = parameterLabel6;
			parameterLabels[7] = parameterLabel7;
			parameterLabels[8] = parameterLabel8;
			parameterLabels[9] = parameterLabel9;
			
			for (int i = 0; i < parameterLabels.Length; ++i) {
				parameterLabels[i].Tag = i;
			}
			
			parameterTextBoxes = new TextBox[10];
			parameterTextBoxes[0] = parameterTextBox0;
			parameterTextBoxes[1] = parameterTextBox1;
			parameterTextBoxes[2] = parameterTextBox2;
			parameterTextBoxes[3] = parameterTextBox3;
			parameterTextBoxes[4] = parameterTextBox4;
			parameterTextBoxes[5] = parameterTextBox5;
			parameterTextBoxes[6] = parameterTextBox6;
			parameterTextBoxes[7] = parameterTextBox7;
			parameterTextBoxes[8] = parameterTextBox8;
			parameterTextBoxes[9] = parameterTextBox9;
			
			for (int i = 0; i < parameterTextBoxes.Length; ++i) {
				// The Tag holds the array index, which both shared handlers unbox to pick the
				// parameter.
				parameterTextBoxes[i].Tag = i;
				parameterTextBoxes[i].TextChanged += new EventHandler(parameterTextBox_TextChanged);
				parameterTextBoxes[i].Leave += new EventHandler(parameterTextBox_Leave);
			}
			
			UpdateFromData();
		}
		
		public override short TypeCode {
			get { return Sensor.Model.Functions.UniversalFunction.UniversalFunctionTypeCode; }
		}
		public override Type FunctionType {
			get { return typeof(Sensor.Model.Functions.UniversalFunction); }
		}
		
		protected override void UpdateFromData() {
			if (base.function == null) {
				this.Enabled = false;
				return;
			} else {
				this.Enabled = true;
			}
			
			UniversalFunction universalFunction = (base.function as UniversalFunction);
			IList<string> names = universalFunction.ParameterNameList;
			
			// Reads exactly ten names, so ParameterNameList must hold at least ten entries; an
			// empty name clears the label text and hides the box.
			for (int i = 0; i < 10; ++i) {
				if (names[i] == "") {
					parameterLabels[i].Text = "";
					parameterTextBoxes[i].Text = "";
					parameterTextBoxes[i].Visible = false;
				} else {
					parameterLabels[i].Text = names[i] + " :";
					// Setting Text raises TextChanged, which writes nothing while the function
					// is being shown.
					parameterTextBoxes[i].Text = universalFunction.getParameter(i).ToString();
					parameterTextBoxes[i].Visible = true;
				}
			}
		}
		
		private void parameterTextBox_TextChanged(object sender, EventArgs e) {
			TextBox textBox = sender as TextBox;
			if (textBox == null || base.function == null || updating) { return; }
			
			try {
				// Clears any earlier error mark first, so a box whose text parses again loses its
				// icon; each successful parse is stored and committed straight away.
				errorProvider.SetError(textBox, "");
				double tempParameter = double.Parse(textBox.Text);
				int index = (int)textBox.Tag;
				
				(base.function as UniversalFunction).setParameter(index, tempParameter);
				base.function.Commit();
				
			} catch (OverflowException) {
				// A parse error flags the box and leaves the model at its last good value; any
				// other exception is swallowed.
				errorProvider.SetError(textBox, string.Format(Resources.FromToNumbersError, double.MinValue, double.MaxValue));
			} catch (FormatException) {
				errorProvider.SetError(textBox, Resources.OnlyNumbersError);
			} catch { }
		}
		
		private void parameterTextBox_Leave(object sender, EventArgs e) {
			TextBox textBox = sender as TextBox;
			if (textBox == null || base.function == null) { return; }
			
			try {
				// Replaces typed text with the stored value, so invalid text does not survive
				// leaving the box; if the text changes, TextChanged runs again on the valid
				// number.
				textBox.Text = (base.function as UniversalFunction).getParameter((int)textBox.Tag).ToString();
			} catch { }
		}
	}
}
