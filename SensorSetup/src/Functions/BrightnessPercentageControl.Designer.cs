#pragma warning disable 1591

namespace Sensor.Forms.Functions {
    partial class BrightnessPercentageControl {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label tolerancePlusUnitLabel;
            System.Windows.Forms.Label toleranceMinusUnitLabel;
            System.Windows.Forms.Label autoAdjustLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrightnessPercentageControl));
            this.nominalLowerTextBox = new System.Windows.Forms.TextBox();
            this.nominalUpperTextBox = new System.Windows.Forms.TextBox();
            this.nominalLowerLabel = new System.Windows.Forms.Label();
            this.nominalUpperLabel = new System.Windows.Forms.Label();
            this.thresholdLabel = new System.Windows.Forms.Label();
            this.searchWindowTypeLabel = new System.Windows.Forms.Label();
            this.searchWindowTypeComboBox = new System.Windows.Forms.ComboBox();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.autoAdjustButton = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.histogramControl = new HistogramControl();
            this.brightnessPercentageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            tolerancePlusUnitLabel = new System.Windows.Forms.Label();
            toleranceMinusUnitLabel = new System.Windows.Forms.Label();
            autoAdjustLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessPercentageBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tolerancePlusUnitLabel
            // 
            resources.ApplyResources(tolerancePlusUnitLabel, "tolerancePlusUnitLabel");
            this.errorProvider.SetIconAlignment(tolerancePlusUnitLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tolerancePlusUnitLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(tolerancePlusUnitLabel, ((int)(resources.GetObject("tolerancePlusUnitLabel.IconPadding"))));
            tolerancePlusUnitLabel.Name = "tolerancePlusUnitLabel";
            // 
            // toleranceMinusUnitLabel
            // 
            resources.ApplyResources(toleranceMinusUnitLabel, "toleranceMinusUnitLabel");
            this.errorProvider.SetIconAlignment(toleranceMinusUnitLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("toleranceMinusUnitLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(toleranceMinusUnitLabel, ((int)(resources.GetObject("toleranceMinusUnitLabel.IconPadding"))));
            toleranceMinusUnitLabel.Name = "toleranceMinusUnitLabel";
            // 
            // autoAdjustLabel
            // 
            resources.ApplyResources(autoAdjustLabel, "autoAdjustLabel");
            this.errorProvider.SetIconAlignment(autoAdjustLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("autoAdjustLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(autoAdjustLabel, ((int)(resources.GetObject("autoAdjustLabel.IconPadding"))));
            autoAdjustLabel.Name = "autoAdjustLabel";
            // 
            // histogramControl
            // 
            resources.ApplyResources(this.histogramControl, "histogramControl");
            this.histogramControl.Function = null;
            this.errorProvider.SetIconAlignment(this.histogramControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("histogramControl.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.histogramControl, ((int)(resources.GetObject("histogramControl.IconPadding"))));
            this.histogramControl.LowerValue = 0;
            this.histogramControl.Name = "histogramControl";
            this.histogramControl.UpperValue = -1;
            this.histogramControl.ValuePattern = 1;
            this.histogramControl.LowerValueChanged += new System.EventHandler(this.histogramControl_LowerValueChanged);
            // 
            // nominalLowerTextBox
            // 
            resources.ApplyResources(this.nominalLowerTextBox, "nominalLowerTextBox");
            this.errorProvider.SetIconAlignment(this.nominalLowerTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nominalLowerTextBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.nominalLowerTextBox, ((int)(resources.GetObject("nominalLowerTextBox.IconPadding"))));
            this.nominalLowerTextBox.Name = "nominalLowerTextBox";
            this.nominalLowerTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.nominalLowerTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // nominalUpperTextBox
            // 
            resources.ApplyResources(this.nominalUpperTextBox, "nominalUpperTextBox");
            this.errorProvider.SetIconAlignment(this.nominalUpperTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nominalUpperTextBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.nominalUpperTextBox, ((int)(resources.GetObject("nominalUpperTextBox.IconPadding"))));
            this.nominalUpperTextBox.Name = "nominalUpperTextBox";
            this.nominalUpperTextBox.TextChanged += new System.EventHandler(this.TextBoxTextChanged);
            this.nominalUpperTextBox.Leave += new System.EventHandler(this.TextBoxLeave);
            // 
            // nominalLowerLabel
            // 
            resources.ApplyResources(this.nominalLowerLabel, "nominalLowerLabel");
            this.errorProvider.SetIconAlignment(this.nominalLowerLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nominalLowerLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.nominalLowerLabel, ((int)(resources.GetObject("nominalLowerLabel.IconPadding"))));
            this.nominalLowerLabel.Name = "nominalLowerLabel";
            // 
            // nominalUpperLabel
            // 
            resources.ApplyResources(this.nominalUpperLabel, "nominalUpperLabel");
            this.errorProvider.SetIconAlignment(this.nominalUpperLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nominalUpperLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.nominalUpperLabel, ((int)(resources.GetObject("nominalUpperLabel.IconPadding"))));
            this.nominalUpperLabel.Name = "nominalUpperLabel";
            // 
            // thresholdLabel
            // 
            resources.ApplyResources(this.thresholdLabel, "thresholdLabel");
            this.errorProvider.SetIconAlignment(this.thresholdLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("thresholdLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.thresholdLabel, ((int)(resources.GetObject("thresholdLabel.IconPadding"))));
            this.thresholdLabel.Name = "thresholdLabel";
            // 
            // searchWindowTypeLabel
            // 
            resources.ApplyResources(this.searchWindowTypeLabel, "searchWindowTypeLabel");
            this.errorProvider.SetIconAlignment(this.searchWindowTypeLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("searchWindowTypeLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.searchWindowTypeLabel, ((int)(resources.GetObject("searchWindowTypeLabel.IconPadding"))));
            this.searchWindowTypeLabel.Name = "searchWindowTypeLabel";
            // 
            // searchWindowTypeComboBox
            // 
            resources.ApplyResources(this.searchWindowTypeComboBox, "searchWindowTypeComboBox");
            this.searchWindowTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.searchWindowTypeComboBox.FormattingEnabled = true;
            this.errorProvider.SetIconAlignment(this.searchWindowTypeComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("searchWindowTypeComboBox.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.searchWindowTypeComboBox, ((int)(resources.GetObject("searchWindowTypeComboBox.IconPadding"))));
            this.searchWindowTypeComboBox.Name = "searchWindowTypeComboBox";
            this.searchWindowTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SearchWindowTypeComboBoxSelectedIndexChanged);
            // 
            // rangeLabel
            // 
            resources.ApplyResources(this.rangeLabel, "rangeLabel");
            this.errorProvider.SetIconAlignment(this.rangeLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("rangeLabel.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.rangeLabel, ((int)(resources.GetObject("rangeLabel.IconPadding"))));
            this.rangeLabel.Name = "rangeLabel";
            // 
            // autoAdjustButton
            // 
            resources.ApplyResources(this.autoAdjustButton, "autoAdjustButton");
            this.errorProvider.SetIconAlignment(this.autoAdjustButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("autoAdjustButton.IconAlignment"))));
            this.errorProvider.SetIconPadding(this.autoAdjustButton, ((int)(resources.GetObject("autoAdjustButton.IconPadding"))));
            this.autoAdjustButton.Name = "autoAdjustButton";
            this.autoAdjustButton.UseVisualStyleBackColor = true;
            this.autoAdjustButton.Click += new System.EventHandler(this.AutoAdjustClicked);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // brightnessPercentageBindingSource
            // 
            this.brightnessPercentageBindingSource.DataSource = typeof(Sensor.Model.Functions.BrightnessPercentage);
            // 
            // BrightnessPercentageControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.histogramControl);
            this.Controls.Add(autoAdjustLabel);
            this.Controls.Add(this.autoAdjustButton);
            this.Controls.Add(this.rangeLabel);
            this.Controls.Add(toleranceMinusUnitLabel);
            this.Controls.Add(tolerancePlusUnitLabel);
            this.Controls.Add(this.searchWindowTypeLabel);
            this.Controls.Add(this.searchWindowTypeComboBox);
            this.Controls.Add(this.nominalLowerTextBox);
            this.Controls.Add(this.nominalUpperTextBox);
            this.Controls.Add(this.nominalLowerLabel);
            this.Controls.Add(this.nominalUpperLabel);
            this.Controls.Add(this.thresholdLabel);
            this.errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "BrightnessPercentageControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessPercentageBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox searchWindowTypeComboBox;
        private System.Windows.Forms.Label searchWindowTypeLabel;
        private System.Windows.Forms.Label thresholdLabel;
        private System.Windows.Forms.Label nominalUpperLabel;
        private System.Windows.Forms.Label nominalLowerLabel;
        private System.Windows.Forms.TextBox nominalUpperTextBox;
        private System.Windows.Forms.TextBox nominalLowerTextBox;
        private System.Windows.Forms.Label rangeLabel;
        private System.Windows.Forms.Button autoAdjustButton;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.BindingSource brightnessPercentageBindingSource;
        private HistogramControl histogramControl;
    }
}
