/*
 * Dialog that collects a numeric From–To range and a choice between a fixed type picked from a
 * combo box and the most recent type, and closes with OK or Cancel. The caller sets Min and Max,
 * fills Types, sets TypeIndex and the range, shows the dialog, then reads From, To, TypeIndex and
 * TypeType. The two ValueChanged handlers keep From no greater than To by pulling back whichever
 * control was just changed. So when raising the range, set To before From: with both at 1, setting
 * From to 5 first is clamped back to 1.
 */
using System;
using System.Windows.Forms;

namespace Sensor.Forms
{
    /// <summary>
    /// Ein Dialog, um ein Typfenster einzustellen
    /// </summary>
    public partial class SetTargetTypeForm : Form
    {
        /// <summary>
        /// Which radio button is checked, as read back through TypeType.
        /// </summary>
        public enum TypeTypes
        {
            fixedType,
            mostRecentType
        };

        public SetTargetTypeForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Minimum
        /// </summary>
        public int Min
        {
            set
            {
                fromNumericUpDown.Minimum = value;
                toNumericUpDown.Minimum = value;
            }
        }
        /// <summary>
        /// Maximum
        /// </summary>
        public int Max
        {
            set
            {
                fromNumericUpDown.Maximum = value;
                toNumericUpDown.Maximum = value;
            }
        }
        /// <summary>
        /// Von
        /// </summary>
        public int From
        {
            get
            {
                return (int)fromNumericUpDown.Value;
            }
            set
            {
                fromNumericUpDown.Value = (decimal)value;
            }
        }
        /// <summary>
        /// Bis
        /// </summary>
        public int To
        {
            get
            {
                return (int)toNumericUpDown.Value;
            }
            set
            {
                toNumericUpDown.Value = (decimal)value;
            }
        }
        /// <summary>
        /// Ausgewählter Index in ComboBox
        /// </summary>
        public int TypeIndex
        {
            // Returns -1 while nothing is selected, as ComboBox does.
            get
            {
                return typeComboBox.SelectedIndex;
            }
            set
            {
                typeComboBox.SelectedIndex = value;
            }
        }
        /// <summary>
        /// Liste der populierten Typen
        /// </summary>
        public ComboBox.ObjectCollection Types
        {
            // Hands out the combo box's own item list, so callers fill it directly; TypeIndex
            // indexes into this list.
            get
            {
                return typeComboBox.Items;
            }
        }
        /// <summary>
        /// Welcher Radiobutton ist selektiert?
        /// </summary>
        public TypeTypes TypeType
        {
            get
            {
                if (setFixedTypeRadioButton.Checked)
                    return TypeTypes.fixedType;
                else
                    return TypeTypes.mostRecentType;
            }
        }

        /// <summary>
        /// Setting Value here raises ValueChanged again, but From then equals To, so the check
        /// stops there.
        /// </summary>
        private void fromNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (fromNumericUpDown.Value > toNumericUpDown.Value)
                fromNumericUpDown.Value = toNumericUpDown.Value;
        }

        private void toNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (toNumericUpDown.Value < fromNumericUpDown.Value)
                toNumericUpDown.Value = fromNumericUpDown.Value;
        }

        /// <summary>
        /// The type list can only be edited in fixed-type mode; the fixed button starts checked, so
        /// the list starts enabled.
        /// </summary>
        private void setFixedTypeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            typeComboBox.Enabled = true;
        }

        private void setCurrentTypeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            typeComboBox.Enabled = false;
        }
    }
}
