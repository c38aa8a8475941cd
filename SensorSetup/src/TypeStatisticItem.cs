/*
 * Groups a type label, a quantity label and a count bar that together show one statistic row, and
 * keeps the bar and quantity text in step with a single stored number. Setting Quantity writes the
 * field, the label text and the bar value together. Type reads and writes the type label text
 * directly. The constructor creates the three controls, which are exposed for a caller to place on
 * a form.
 */
using System;
using System.Windows.Forms;

using Foundation.Forms;

namespace Sensor.Forms
{
    public class TypeStatisticItem
    {
        private Label typeLabel;
        private Label quantityLabel;
        private CountBar quantityCountBar;
        /// <summary>
        /// Backing value for Quantity; the label holds only its string form.
        /// </summary>
        private int quantity;

        public TypeStatisticItem()
        {
            typeLabel = new Label();
            quantityLabel = new Label();
            quantityCountBar = new CountBar();
        }

        public Label TypeLabel
        {
            get
            {
                return typeLabel;
            }
        }

        public Label QuantityLabel
        {
            get
            {
                return quantityLabel;
            }
        }

        public CountBar QuantityCountBar
        {
            get
            {
                return quantityCountBar;
            }
        }

        public string Type
        {
            get
            {
                return typeLabel.Text;
            }
            set
            {
                typeLabel.Text = value;
            }
        }

        public int Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
                quantityLabel.Text = value.ToString();
                // The bar gets the raw number, so a quantity of 5 shows the text "5" and a bar
                // value of 5.
                quantityCountBar.Value = value;
            }
        }
    }
}
