/*
 * Provides the editor panel for a gray value test function, binding a histogram's lower and upper
 * bounds and a search window type combo box to the attached GrayValueTest. Histogram bound changes
 * are written to the function and committed straight away. UpdateFromData pushes the function's
 * values back into the controls, and SearchAreaChanged re-selects the matching combo item. The
 * auto adjust button lets the function determine its own parameters and run a test cycle before
 * the display is refreshed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sensor.Core;
using Sensor.Model.Functions;

namespace Sensor.Forms.Functions {
	/// <summary>A control for test functions.</summary>
	public class GrayValueTestControl : FunctionControl {
		/// <summary>
		/// Owns the error provider and is disposed in Dispose.
		/// </summary>
		private IContainer components;
		private ComboBox searchWindowTypeComboBox;
		private Label searchWindowTypeLabel;
		private Label rangeLabel;
		private Button autoAdjustButton;
		private ErrorProvider errorProvider;
		private HistogramControl histogramControl;

		/// <summary>Creates a new gray value test control.</summary>
		public GrayValueTestControl()
			: base() {
			InitializeComponent();
			// Syncs the display with the current function at once; with no function the whole
			// control is disabled.
			UpdateFromData();			
		}
		
		/// <summary>Gets the function's type code.</summary>
		public override short TypeCode {
			get {
				return GrayValueTest.GrayValueTestTypeCode;
			}
		}

		/// <summary>Gets the function's type.</summary>
		public override Type FunctionType {
			get {
				return typeof(GrayValueTest);
			}
		}

		/// <summary>Called after the function's search area has been changed.</summary>
		/// <param name="sender">The object that send this event.</param>
		/// <param name="args">Event related arguments.</param>
		protected override void SearchAreaChanged(object sender, EventArgs args) {
			// Each item is treated as a GeometryElementDisplayReference; if no builder type code
			// matches the search area, the selection stays as it was.
			foreach(object b in searchWindowTypeComboBox.Items) {
				if((b as GeometryElementDisplayReference).ElementBuilder.TypeCode == function.SearchArea.TypeCode) {
					searchWindowTypeComboBox.SelectedItem = b;
					break;
				}
			}
		}

		private void histogramControl_UpperValueChanged(object sender, EventArgs e) {
			// Nothing is written without a function or while the updating flag is set; otherwise
			// the new bound is stored and committed immediately.
			if(function == null || updating) {
				return;
			}

			(function as GrayValueTest).GrayValueUpper = histogramControl.UpperValue;
			function.Commit();
		}

		private void histogramControl_LowerValueChanged(object sender, EventArgs e) {
			if(function == null || updating) {
				return;
			}

			(function as GrayValueTest).GrayValueLower = histogramControl.LowerValue;
			function.Commit();
		}

		// Called when the search window type has changed.
		private void SearchWindowTypeComboBoxSelectedIndexChanged(object sender, System.EventArgs e) {
			SearchWindowTypeComboBoxSelectedIndexChanged(searchWindowTypeComboBox);
		}

		// Called when the auto adjust button has been pressed.
		private void AutoAdjustClicked(object sender, System.EventArgs e) {
			if(function != null) {
				// Parameters are determined before the test cycle runs, and the display is
				// refreshed last so it shows the adjusted bounds.
				function.DetermineParameters();
				function.StartTestCycle();
				UpdateFromData();
			}
		}

		// Fills all geometry element type comboboxes.
		protected override void fillGeometryElementTypesComboBoxes() {
			fillGeometryElementTypesComboBox(searchWindowTypeComboBox);
		}

		// Called after the function has been changed.
		protected override void functionChanged() {
			// call base method
			base.functionChanged();

			// update child
			histogramControl.Function = function;
		}

		// Applies the current function's data to the control.
		protected override void UpdateFromData() {
			// check whether we have a function
			if (function == null) {
				// disable the control and do nothing else
				Enabled = false;
				return;
			}

			// enable the control
			Enabled = true;

			// set up lower and upper limit in histogram control
			if(histogramControl.LowerValue > (function as GrayValueTest).GrayValueUpper) {
				histogramControl.LowerValue = (function as GrayValueTest).GrayValueLower;
				histogramControl.UpperValue = (function as GrayValueTest).GrayValueUpper;
			} else {
				histogramControl.UpperValue = (function as GrayValueTest).GrayValueUpper;
				histogramControl.LowerValue = (function as GrayValueTest).GrayValueLower;
			}
			
			// search for search area type name
			foreach(object b in searchWindowTypeComboBox.Items) {
				if((b as GeometryElementDisplayReference).ElementBuilder.TypeCode == function.SearchArea.TypeCode) {
					searchWindowTypeComboBox.SelectedItem = b;
					break;
				}
			}
		}
				
		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
       		
		#region Component Designer generated code

		/// <summary>
		/// The histogram starts at 0..255, and its change handlers are attached here.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GrayValueTestControl));
			this.searchWindowTypeLabel = new System.Windows.Forms.Label();
			this.searchWindowTypeComboBox = new System.Windows.Forms.ComboBox();
			this.rangeLabel = new System.Windows.Forms.Label();
			this.autoAdjustButton = new System.Windows.Forms.Button();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.histogramControl = new HistogramControl();
			System.Windows.Forms.Label autoAdjustLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// autoAdjustLabel
			// 
			resources.ApplyResources(autoAdjustLabel, "autoAdjustLabel");
			autoAdjustLabel.Name = "autoAdjustLabel";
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
			// rangeLabel
			// 
			resources.ApplyResources(this.rangeLabel, "rangeLabel");
			this.rangeLabel.Name = "rangeLabel";
			// 
			// autoAdjustButton
			// 
			resources.ApplyResources(this.autoAdjustButton, "autoAdjustButton");
			this.autoAdjustButton.Name = "autoAdjustButton";
			this.autoAdjustButton.UseVisualStyleBackColor = true;
			this.autoAdjustButton.Click += new System.EventHandler(this.AutoAdjustClicked);
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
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
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.histogramControl);
			this.Controls.Add(autoAdjustLabel);
			this.Controls.Add(this.autoAdjustButton);
			this.Controls.Add(this.rangeLabel);
			this.Controls.Add(this.searchWindowTypeLabel);
			this.Controls.Add(this.searchWindowTypeComboBox);
			this.Name = "GrayValueTestControl";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
