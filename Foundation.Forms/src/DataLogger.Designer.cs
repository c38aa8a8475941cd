using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Foundation;

namespace Foundation.Forms {
    public partial class DataLogger {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // DataLogger
            // 
            ClientSizeChanged += new EventHandler(DataLogger_ClientSizeChanged);
            this.ResumeLayout(false);
        }

        #endregion

    }

}
