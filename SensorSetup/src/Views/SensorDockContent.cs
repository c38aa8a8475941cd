/*
 * Base dock window that holds one session user control and forwards the session and UI controllers
 * to it. Setting SessionController or UiController stores the value and pushes it through a
 * virtual hook, so SessionUserControl has to be assigned before either property is set. Dock-state
 * changes and activation re-run the session hook, which detaches the control while the window is
 * hidden or its state is unknown. On activation, a window that doesn't set the selected function
 * clears it when it shares a pane with one that does.
 */
using Sensor.Session;
using WeifenLuo.WinFormsUI.Docking;

namespace Sensor.Forms.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class SensorDockContent : DockContent, ISessionController, IUiController
    {
        /// <summary>
        /// Target of the forwarded controllers; subclasses assign it in their own
        /// InitializeComponent.
        /// </summary>
        private SessionUserControl sessionUserControl;
        private Sensor.Session.SessionController sessionController;
        private UiController uiController;
        private bool setsSelectedFunction;
        private IContainer components;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem fixedWidthToolStripMenuItem;

        public SensorDockContent()
        {
            this.InitializeComponent();
        }

        public SessionUserControl SessionUserControl
        {
            get
            {
                return this.sessionUserControl;
            }
            set
            {
                this.sessionUserControl = value;
            }
        }

        public Sensor.Session.SessionController SessionController
        {
            get
            {
                return this.sessionController;
            }
            set
            {
                this.sessionController = value;
                this.SetSessionController();
            }
        }

        /// <summary>
        /// Hidden or Unknown gives the control null, so an unseen window holds no session; when it
        /// is shown again, DockStateChanged or Activated calls this again and reattaches the stored
        /// controller.
        /// </summary>
        protected virtual void SetSessionController()
        {
            if (base.DockState == DockState.Unknown || base.DockState == DockState.Hidden)
            {
                this.sessionUserControl.SessionController = null;
            }
            else
            {
                this.sessionUserControl.SessionController = this.SessionController;
            }
        }

        public UiController UiController
        {
            get
            {
                return this.uiController;
            }
            set
            {
                this.uiController = value;
                this.SetUiController();
            }
        }

        protected virtual void SetUiController()
        {
            this.sessionUserControl.UiController = this.UiController;
        }

        /// <summary>
        /// Read by the other windows in the same pane during activation; only subclasses can change
        /// it.
        /// </summary>
        public bool SetsSelectedFunction
        {
            get
            {
                return this.setsSelectedFunction;
            }
            protected set
            {
                this.setsSelectedFunction = value;
            }
        }

        private void SensorDockContent_DockStateChanged(object sender, EventArgs e)
        {
            this.DockContent_DockStateChanged();
        }

        protected virtual void DockContent_DockStateChanged()
        {
            this.SetSessionController();
        }

        private void SensorDockContent_Activated(object sender, EventArgs e)
        {
            // Windows that set the selected function themselves skip the reset and keep the
            // current selection.
            if (!this.setsSelectedFunction)
            {
                this.ResetSelectedFunctionIfNecessary();
            }

            this.DockContent_Activated();
        }

        /// <summary>
        /// Acts only when the pane holds at least two contents and a session controller exists.
        /// Example: this window shares a pane with one whose SetsSelectedFunction is true, so
        /// SelectedFunction becomes null and this window becomes the current dock panel.
        /// </summary>
        private void ResetSelectedFunctionIfNecessary()
        {
            if (this.Pane == null) return;
            if (this.Pane.Contents.Count <= 1) return;
            if (this.SessionController == null) return;

            foreach (IDockContent content in this.Pane.Contents)
            {
                SensorDockContent ws = (content as SensorDockContent);
                if (ws.SetsSelectedFunction)
                {
                    this.SessionController.SelectedFunction = null;
                    this.UiController.CurrentDockPanel = this;
                    // Stops at the first match, so the selection is cleared at most once per
                    // activation.
                    break;
                }
            }
        }

        /// <summary>
        /// Public and virtual so subclasses can replace it; the base version reapplies the
        /// dock-state rule above.
        /// </summary>
        public virtual void DockContent_Activated()
        {
            SetSessionController();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The context menu is created inside the components container, so Dispose releases it; the
        /// two event handlers wired here drive the hooks above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.fixedWidthToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            base.SuspendLayout();

            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] { this.fixedWidthToolStripMenuItem });
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(137, 26);

            this.fixedWidthToolStripMenuItem.Name = "fixedWidthToolStripMenuItem";
            this.fixedWidthToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.fixedWidthToolStripMenuItem.Text = "Fixed Width";

            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(284, 262);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            base.Name = "SensorDockContent";
            this.Text = "SensorDockContent";
            base.DockStateChanged += new EventHandler(this.SensorDockContent_DockStateChanged);
            this.Activated += new EventHandler(this.SensorDockContent_Activated);

            this.contextMenuStrip.ResumeLayout(false);
            base.ResumeLayout(false);

        }
    }
}
