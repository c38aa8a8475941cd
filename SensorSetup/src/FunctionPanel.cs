using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Sensor.Model;
using Sensor.Model.Functions;
using Sensor.Forms.Functions;

namespace Sensor.Forms {
	/// <summary>
	/// Zusammenfassung für FunctionPanel.
	/// Die Panels haben keine Abhängigkeit von ihren Funktionen! (Die Funktions-ModelDaten-Repräsentationen sind aber bekannt, da ausführlich!)
	/// Sie kennen nur den Aufbau der Funktion und können direkt ihre Params setzen. Alles weitere muss von außen getan werden.
	/// FunctionPanels haben Zugriff auf den Setter der Funktion, da sie ja alle Params abgreifen müssen. Serialisieren wird von außen gemacht.
	/// </summary>
	public class FunctionPanel : UserControl {
		protected Function function;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// One editor instance per type code, reused across selections. Add overwrites an existing
		/// key.
		/// </summary>
		private IDictionary<short, FunctionControl> roster = new Dictionary<short,FunctionControl>();

		public FunctionPanel() {
			InitializeComponent();

			// add all known function controls:
			Add(new CalibrationFieldOfViewControl());
			Add(new PixelCountControl());
			Add(new BrightnessPercentageControl());
			Add(new CorrelationControl());
			Add(new GrayValueTestControl());
			Add(new AngleControl());
			Add(new CaliperControl());
			Add(new CornerControl());
			Add(new LocateCircleControl());
			Add(new EdgePositionControl());
			Add(new EdgeRotationControl());
			Add(new MeasureCircleControl());
			Add(new CalibrationCaliperControl());
			Add(new CalibrationEdgePositionControl());
			Add(new CalibrationCircleControl());
			Add(new UniversalFunctionControl());
		}
		
		/// <summary>
		/// Shows at most one editor. All universal functions share the editor registered under
		/// UniversalFunctionTypeCode, and ZeroTracking shows nothing.
		/// </summary>
		public virtual Function Function {
			get {
				return this.function;
			}
			set {
				// The same reference returns early, which keeps the editor and the scroll
				// position.
				if (value == this.function) {
					// the same function, do nothing!
					return;
				}
				if (this.function != null && this.roster.ContainsKey(this.function.TypeCode)) {
					// remove old function from this control
					this.roster[this.function.TypeCode].Function = null;
				}
				// The universal editor is keyed by the shared code, not the function's own
				// TypeCode, so it is detached separately.
				if (this.function is UniversalFunction) {
					this.roster[UniversalFunction.UniversalFunctionTypeCode].Function = null;
				}
				this.function = value;
				if (this.function != null && this.function.TypeCode == ZeroTracking.ZeroTrackingTypeCode) {
					this.function = null;
				}

				this.Controls.Clear();
				this.AutoScrollPosition = new Point(0, 0);
				this.AutoScrollMinSize = new Size(10, 10);
				if (this.function != null) {
					short typeCode;
					if (this.function is UniversalFunction) {
						typeCode = UniversalFunction.UniversalFunctionTypeCode;
					} else {
						typeCode = this.function.TypeCode;
					}
					if (!this.roster.ContainsKey(typeCode)) {
						// Thrown after the old editor is removed and the field is already
						// assigned, which leaves the panel empty.
						throw new System.ArgumentException("function not known");
					}
					// The scroll area matches the editor size. An empty panel keeps the 10x10
					// minimum.
					this.AutoScrollMinSize = this.roster[typeCode].Size;
					this.roster[typeCode].Location = new Point(0, 0);
					this.roster[typeCode].Function = this.function;
					this.Controls.Add(this.roster[typeCode]);
				}
			}
		}

		private void Add(FunctionControl ctrl) {
			this.roster[ctrl.TypeCode] = ctrl;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// FunctionPanel
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Name = "FunctionPanel";
			this.ResumeLayout(false);
		}
	}
}
