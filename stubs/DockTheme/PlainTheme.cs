// Stand-in for a DockPanelSuite theme package (none is served for DockPanelSuite 3.1.1): a plain
// theme that borrows the library's default factories and draws its own pane captions and tab
// strips, so that docked windows show their titles and can be switched by their tabs.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    public class PlainTheme : ThemeBase
    {
        public PlainTheme()
        {
            // The default theme is internal; its factories serve for everything not drawn here.
            ThemeBase defaults = (ThemeBase)Activator.CreateInstance(typeof(DockPanel).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme"), true);
            foreach (PropertyInfo factory in typeof(DockPanelExtender).GetProperties())
            {
                object value = factory.GetValue(defaults.Extender, null);
                if (value != null) factory.SetValue(Extender, value, null);
            }
            Extender.AutoHideStripFactory = new Factory();
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.DockPaneStripFactory = new Factory();
        }

        private class Factory : DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneStripFactory
        {
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new HiddenAutoHideStrip(panel); }
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new TabStrip(pane); }
        }

        /// <summary>
        /// No auto-hide tabs. It keeps no size, since under Mono it would cover the docked windows.
        /// </summary>
        private class HiddenAutoHideStrip : AutoHideStripBase
        {
            public HiddenAutoHideStrip(DockPanel panel) : base(panel) { }
            protected override int MeasureHeight() { return 0; }
            protected override Rectangle GetTabBounds(Tab tab) { return Rectangle.Empty; }
            protected override IDockContent HitTest(Point point) { return null; }
            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) { base.SetBoundsCore(0, 0, 0, 0, specified); }
        }

        /// <summary>
        /// The pane's caption text on a bar, highlighted while the pane is active.
        /// </summary>
        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }
            protected override int MeasureHeight() { return Font.Height + 6; }
            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(DockPane.IsActivated ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, ClientRectangle);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, new Rectangle(4, 3, Width - 8, Height - 6),
                    DockPane.IsActivated ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// One tab of equal width per content; a click on a tab activates its content.
        /// </summary>
        private class TabStrip : DockPaneStripBase
        {
            public TabStrip(DockPane pane) : base(pane) { }
            protected override int MeasureHeight() { return Font.Height + 8; }
            protected override void EnsureTabVisible(IDockContent content) { }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int width = Tabs.Count == 0 ? Width : Width / Tabs.Count;
                return new Rectangle(Tabs.IndexOf(tab) * width, 0, width, Height);
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                    if (GetTabBounds(Tabs[i]).Contains(point)) return i;
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
                foreach (Tab tab in Tabs)
                {
                    Rectangle bounds = GetTabBounds(tab);
                    bool active = tab.Content == DockPane.ActiveContent;
                    e.Graphics.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.ControlLight, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }
    }
}
