/*
 * Shows per-type result counts as rows of label, count and bar under the header row that the
 * designer builds. setTypeCount must run first: it drops any earlier rows and builds the items
 * array. In that array, index 0 is the no-type row, 1 to count-1 are the numbered type rows, and
 * the last index is the failed row. addResult then counts one result against its type row. When
 * the type differs from the target, it also counts it against the failed row, and it keeps every
 * bar on one shared maximum held in max.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sensor.Properties;
using Foundation;

namespace Sensor.Forms
{
    /// <summary>
    /// Steuerung, um die Tstatistikseite anzuzeigen.
    /// </summary>
    public partial class TypeStatisticControl : UserControl
    {
        /// <summary>
        /// Indexed by type number; the last element is the failed row, not a type.
        /// </summary>
        TypeStatisticItem[] items;
        /// <summary>
        /// Largest count in any row, used as the Maximum of every bar.
        /// </summary>
        int max;

        public TypeStatisticControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Anzahl der Typen zur Initialisierung den die Tsts gehen.
        /// </summary>
        public void setTypeCount(int count)
        {
            tableLayoutPanel.SuspendLayout();
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.Size = new System.Drawing.Size(tableLayoutPanel.Size.Width, 24);

            // A negative count only resets the table to the header row and keeps the old items.
            if (count >= 0)
            {
                // Removes the previous rows' controls so that a second call does not leave them in
                // the table; the designer's header labels stay.
                if (items != null)
                {
                    for (int i = 0; i < items.Length; i++)
                    {
                        tableLayoutPanel.Controls.Remove(items[i].TypeLabel);
                        tableLayoutPanel.Controls.Remove(items[i].QuantityLabel);
                        tableLayoutPanel.Controls.Remove(items[i].QuantityCountBar);
                    }
                }
                // One slot per type plus one for the failed row. For count 3, items[1] and
                // items[2] are types "1" and "2", items[0] is no type and items[3] is failed.
                items = new TypeStatisticItem[count+1];
                // Label fürs No Typ hinzufügen
                items[0] = new TypeStatisticItem();
                items[0].TypeLabel.Text = Resources.NoType;
                items[0].Quantity = 0;
                max = 0;

                tableLayoutPanel.RowCount = count+1;
                tableLayoutPanel.RowStyles.Clear();
                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));

                for (int i = 1; i < count; i++)
                {
                    items[i] = new TypeStatisticItem();
                    items[i].TypeLabel.Dock = DockStyle.Fill;
                    items[i].TypeLabel.TextAlign = ContentAlignment.MiddleRight;
                    items[i].QuantityLabel.Dock = DockStyle.Fill;
                    items[i].QuantityLabel.TextAlign = ContentAlignment.MiddleRight;
                    items[i].QuantityCountBar.Dock = DockStyle.Fill;

                    tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
                    tableLayoutPanel.Controls.Add(items[i].TypeLabel, 0, i);
                    tableLayoutPanel.Controls.Add(items[i].QuantityLabel, 1, i);
                    tableLayoutPanel.Controls.Add(items[i].QuantityCountBar, 2, i);
                    items[i].QuantityCountBar.ForeColor = Color.Green;
                    items[i].Quantity = 0;
                    items[i].Type = i.ToString();
                }
                // Fügen die No Type Zeile hinzu
                tableLayoutPanel.Controls.Add(items[0].TypeLabel, 0, count);
                tableLayoutPanel.Controls.Add(items[0].QuantityLabel, 1, count);
                tableLayoutPanel.Controls.Add(items[0].QuantityCountBar, 2, count);
                // The no-type row sits in table row count, after the numbered type rows, even
                // though it is element 0 of items.
                items[0].TypeLabel.Dock = DockStyle.Fill;
                items[0].TypeLabel.TextAlign = ContentAlignment.MiddleRight;
                items[0].QuantityLabel.Dock = DockStyle.Fill;
                items[0].QuantityLabel.TextAlign = ContentAlignment.MiddleRight;
                items[0].QuantityCountBar.Dock = DockStyle.Fill;
                items[0].QuantityCountBar.ForeColor = Color.Red;

                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
                // Durchgefallen Zeile hinzufügen.
                items[count] = new TypeStatisticItem();
                items[count].TypeLabel.Dock = DockStyle.Fill;
                items[count].TypeLabel.TextAlign = ContentAlignment.MiddleRight;
                items[count].QuantityLabel.Dock = DockStyle.Fill;
                items[count].QuantityLabel.TextAlign = ContentAlignment.MiddleRight;
                items[count].QuantityCountBar.Dock = DockStyle.Fill;

                tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
                tableLayoutPanel.Controls.Add(items[count].TypeLabel, 0, count+1);
                tableLayoutPanel.Controls.Add(items[count].QuantityLabel, 1, count+1);
                tableLayoutPanel.Controls.Add(items[count].QuantityCountBar, 2, count+1);
                items[count].QuantityCountBar.ForeColor = Color.Red;
                items[count].Quantity = 0;
                items[count].Type = Resources.TargetTypeFailed;
            }
            tableLayoutPanel.ResumeLayout();
        }
        /// <summary>
        /// Fügt ein Ergebnis hinzu
        /// </summary>
        public void addResult(int type, int target)
        {
            tableLayoutPanel.SuspendLayout();
            // Fails when setTypeCount has not run yet or when the type lies past the failed row.
            if (items == null || type >= items.Length)
                throw new ArgumentOutOfRangeException();

            // The counts after this result are worked out before any Quantity changes, so the
            // shared Maximum is raised first.
            int quantity = items[type].Quantity + 1;
            int quantityFailed = 0;
            if (type != target)
                quantityFailed = items[items.Length - 1].Quantity + 1;

            // Example: max is 3, the type row is at 3, and a mismatched result arrives with the
            // failed row at 1. That gives 4 and 2, so max becomes 4 and every bar gets Maximum 4.
            if (quantity > max || quantityFailed > max)
            {
                max = Math.Max(quantity, quantityFailed);
                for (int i = 0; i < items.Length; i++)
                    items[i].QuantityCountBar.Maximum = max;
            }

            items[type].Quantity++;

            // A mismatch is counted twice: once in its own type row and once in the failed row.
            if (type != target)
            {
                items[items.Length - 1].Quantity++;
            }
            tableLayoutPanel.ResumeLayout();
            // Refresh repaints at once, so each result shows as it arrives.
            tableLayoutPanel.Refresh();
        }
    }
}
