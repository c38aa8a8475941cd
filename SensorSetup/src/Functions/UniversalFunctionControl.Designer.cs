using System.Windows.Forms;
using Sensor.Model.Functions;
using Sensor.Properties;

namespace Sensor.Forms.Functions {
	partial class UniversalFunctionControl {
		private System.ComponentModel.IContainer components;

		private TextBox parameterTextBox0;
		private Label parameterLabel0;
		private Label parameterLabel1;
		private TextBox parameterTextBox1;
		private TextBox parameterTextBox2;
		private TextBox parameterTextBox3;
		private TextBox parameterTextBox4;
		private TextBox parameterTextBox9;
		private TextBox parameterTextBox8;
		private TextBox parameterTextBox7;
		private TextBox parameterTextBox6;
		private TextBox parameterTextBox5;
		private Label parameterLabel2;
		private Label parameterLabel5;
		private Label parameterLabel4;
		private Label parameterLabel3;
		private Label parameterLabel8;
		private Label parameterLabel7;
		private Label parameterLabel6;
		private Label parameterLabel9;
		private ErrorProvider errorProvider;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			
			this.parameterLabel0 = new System.Windows.Forms.Label();
			this.parameterTextBox0 = new System.Windows.Forms.TextBox();
			this.parameterLabel1 = new System.Windows.Forms.Label();
			this.parameterTextBox1 = new System.Windows.Forms.TextBox();
			this.parameterTextBox2 = new System.Windows.Forms.TextBox();
			this.parameterTextBox3 = new System.Windows.Forms.TextBox();
			this.parameterTextBox4 = new System.Windows.Forms.TextBox();
			this.parameterTextBox9 = new System.Windows.Forms.TextBox();
			this.parameterTextBox8 = new System.Windows.Forms.TextBox();
			this.parameterTextBox7 = new System.Windows.Forms.TextBox();
			this.parameterTextBox6 = new System.Windows.Forms.TextBox();
			this.parameterTextBox5 = new System.Windows.Forms.TextBox();
			this.parameterLabel2 = new System.Windows.Forms.Label();
			this.parameterLabel5 = new System.Windows.Forms.Label();
			this.parameterLabel4 = new System.Windows.Forms.Label();
			this.parameterLabel3 = new System.Windows.Forms.Label();
			this.parameterLabel8 = new System.Windows.Forms.Label();
			this.parameterLabel7 = new System.Windows.Forms.Label();
			this.parameterLabel6 = new System.Windows.Forms.Label();
			this.parameterLabel9 = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			
			// 
			// parameterLabel0
			// 
			this.parameterLabel0.Location = new System.Drawing.Point(0, 7);
			this.parameterLabel0.Name = "parameterLabel0";
			this.parameterLabel0.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel0.TabIndex = 0;
			this.parameterLabel0.Text = "Parameter 0:";
			this.parameterLabel0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterTextBox0
			// 
			this.parameterTextBox0.Location = new System.Drawing.Point(160, 7);
			this.parameterTextBox0.Name = "parameterTextBox0";
			this.parameterTextBox0.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox0.TabIndex = 1;
			// 
			// parameterLabel1
			// 
			this.parameterLabel1.Location = new System.Drawing.Point(0, 33);
			this.parameterLabel1.Name = "parameterLabel1";
			this.parameterLabel1.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel1.TabIndex = 2;
			this.parameterLabel1.Text = "Parameter 1:";
			this.parameterLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterTextBox1
			// 
			this.parameterTextBox1.Location = new System.Drawing.Point(160, 33);
			this.parameterTextBox1.Name = "parameterTextBox1";
			this.parameterTextBox1.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox1.TabIndex = 3;
			// 
			// parameterTextBox2
			// 
			this.parameterTextBox2.Location = new System.Drawing.Point(160, 59);
			this.parameterTextBox2.Name = "parameterTextBox2";
			this.parameterTextBox2.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox2.TabIndex = 4;
			// 
			// parameterTextBox3
			// 
			this.parameterTextBox3.Location = new System.Drawing.Point(160, 85);
			this.parameterTextBox3.Name = "parameterTextBox3";
			this.parameterTextBox3.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox3.TabIndex = 5;
			// 
			// parameterTextBox4
			// 
			this.parameterTextBox4.Location = new System.Drawing.Point(160, 111);
			this.parameterTextBox4.Name = "parameterTextBox4";
			this.parameterTextBox4.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox4.TabIndex = 6;
			// 
			// parameterTextBox9
			// 
			this.parameterTextBox9.Location = new System.Drawing.Point(160, 241);
			this.parameterTextBox9.Name = "parameterTextBox9";
			this.parameterTextBox9.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox9.TabIndex = 11;
			// 
			// parameterTextBox8
			// 
			this.parameterTextBox8.Location = new System.Drawing.Point(160, 215);
			this.parameterTextBox8.Name = "parameterTextBox8";
			this.parameterTextBox8.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox8.TabIndex = 10;
			// 
			// parameterTextBox7
			// 
			this.parameterTextBox7.Location = new System.Drawing.Point(160, 189);
			this.parameterTextBox7.Name = "parameterTextBox7";
			this.parameterTextBox7.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox7.TabIndex = 9;
			// 
			// parameterTextBox6
			// 
			this.parameterTextBox6.Location = new System.Drawing.Point(160, 163);
			this.parameterTextBox6.Name = "parameterTextBox6";
			this.parameterTextBox6.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox6.TabIndex = 8;
			// 
			// parameterTextBox5
			// 
			this.parameterTextBox5.Location = new System.Drawing.Point(160, 137);
			this.parameterTextBox5.Name = "parameterTextBox5";
			this.parameterTextBox5.Size = new System.Drawing.Size(120, 20);
			this.parameterTextBox5.TabIndex = 7;
			// 
			// parameterLabel2
			// 
			this.parameterLabel2.Location = new System.Drawing.Point(0, 59);
			this.parameterLabel2.Name = "parameterLabel2";
			this.parameterLabel2.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel2.TabIndex = 12;
			this.parameterLabel2.Text = "Parameter 2:";
			this.parameterLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterLabel5
			// 
			this.parameterLabel5.Location = new System.Drawing.Point(0, 137);
			this.parameterLabel5.Name = "parameterLabel5";
			this.parameterLabel5.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel5.TabIndex = 15;
			this.parameterLabel5.Text = "Parameter 5:";
			this.parameterLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterLabel4
			// 
			this.parameterLabel4.Location = new System.Drawing.Point(0, 111);
			this.parameterLabel4.Name = "parameterLabel4";
			this.parameterLabel4.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel4.TabIndex = 14;
			this.parameterLabel4.Text = "Parameter 4:";
			this.parameterLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterLabel3
			// 
			this.parameterLabel3.Location = new System.Drawing.Point(0, 85);
			this.parameterLabel3.Name = "parameterLabel3";
			this.parameterLabel3.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel3.TabIndex = 13;
			this.parameterLabel3.Text = "Parameter 3:";
			this.parameterLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterLabel8
			// 
			this.parameterLabel8.Location = new System.Drawing.Point(0, 215);
			this.parameterLabel8.Name = "parameterLabel8";
			this.parameterLabel8.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel8.TabIndex = 18;
			this.parameterLabel8.Text = "Parameter 8:";
			this.parameterLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterLabel7
			// 
			this.parameterLabel7.Location = new System.Drawing.Point(0, 189);
			this.parameterLabel7.Name = "parameterLabel7";
			this.parameterLabel7.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel7.TabIndex = 17;
			this.parameterLabel7.Text = "Parameter 7:";
			this.parameterLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterLabel6
			// 
			this.parameterLabel6.Location = new System.Drawing.Point(0, 163);
			this.parameterLabel6.Name = "parameterLabel6";
			this.parameterLabel6.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel6.TabIndex = 16;
			this.parameterLabel6.Text = "Parameter 6:";
			this.parameterLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// parameterLabel9
			// 
			this.parameterLabel9.Location = new System.Drawing.Point(0, 241);
			this.parameterLabel9.Name = "parameterLabel9";
			this.parameterLabel9.Size = new System.Drawing.Size(154, 20);
			this.parameterLabel9.TabIndex = 19;
			this.parameterLabel9.Text = "Parameter 9:";
			this.parameterLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			// 
			// UniversalFunctionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.parameterLabel9);
			this.Controls.Add(this.parameterLabel8);
			this.Controls.Add(this.parameterLabel7);
			this.Controls.Add(this.parameterLabel6);
			this.Controls.Add(this.parameterLabel5);
			this.Controls.Add(this.parameterLabel4);
			this.Controls.Add(this.parameterLabel3);
			this.Controls.Add(this.parameterLabel2);
			this.Controls.Add(this.parameterTextBox9);
			this.Controls.Add(this.parameterTextBox8);
			this.Controls.Add(this.parameterTextBox7);
			this.Controls.Add(this.parameterTextBox6);
			this.Controls.Add(this.parameterTextBox5);
			this.Controls.Add(this.parameterTextBox4);
			this.Controls.Add(this.parameterTextBox3);
			this.Controls.Add(this.parameterTextBox2);
			this.Controls.Add(this.parameterTextBox1);
			this.Controls.Add(this.parameterLabel1);
			this.Controls.Add(this.parameterTextBox0);
			this.Controls.Add(this.parameterLabel0);
			this.Name = "UniversalFunctionControl";
			this.Size = new System.Drawing.Size(300, 267);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
