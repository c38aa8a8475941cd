/*
 * Tracks the current view type and dock panel for the UI and raises change events around a
 * view-type switch. Events are delivered through a synchronization context captured at
 * construction. Setting CurrentViewType to a new value raises CurrentViewChanging while the old
 * value is still stored, then assigns it, then raises CurrentViewChanged. CurrentDockPanel is a
 * plain stored reference that raises no events.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Sensor.Forms.Views;

namespace Sensor.Forms
{
    public class UiController : Component
    {
        /// <summary>
        /// Captured once in the constructor; both event raisers post through it.
        /// </summary>
        private SynchronizationContext context;

        private ViewType currentViewType;
        private SensorDockContent currentDockPanel;

        private System.ComponentModel.IContainer components;

        public UiController()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UIController class.
        /// </summary>
        /// <param name="container">A System.ComponentModel.IContainer that represents the container for the UIController.</param>
        public UiController(System.ComponentModel.IContainer container)
        {
            // A null container is allowed, as the parameterless constructor passes one; the
            // component is then not added to any container.
            if (container != null)
            {
                container.Add(this);
            }
            InitializeComponent();
            context = Foundation.Threading.CustomizedThread.SynchronizationContext;
        }

        public event EventHandler CurrentViewChanging;
        public event EventHandler CurrentViewChanged;

        public ViewType CurrentViewType
        {
            get
            {
                return currentViewType;
            }
            set
            {
                // Assigning the current value again is a no-op, so neither event fires.
                if (currentViewType != value)
                {
                    // Raised before the assignment so Changing handlers still read the old
                    // CurrentViewType.
                    OnCurrentViewChanging(EventArgs.Empty);
                    currentViewType = value;
                    OnCurrentViewChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnCurrentViewChanging(EventArgs args)
        {
            if (CurrentViewChanging != null)
            {
                // Send runs the handler on the captured context and waits, so the setter does not
                // continue until handlers return.
                context.Send((state) => { CurrentViewChanging(this, (EventArgs)state); }, args);
            }
        }

        protected virtual void OnCurrentViewChanged(EventArgs args)
        {
            if (CurrentViewChanged != null)
            {
                context.Send((state) => { CurrentViewChanged(this, (EventArgs)state); }, args);
            }
        }

        public SensorDockContent CurrentDockPanel
        {
            get
            {
                return currentDockPanel;
            }
            set
            {
                currentDockPanel = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
