/*
 * Holds the name, location, visibility and display style of a toolbar, and orders such records by
 * position. The comparer sorts top to bottom, then left to right, which lets a list of records be
 * put into screen order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sensor.Forms.Views
{
    /// <summary>
    /// Layout model of a toolbar for saing and resotoring the three toolbar panels in
    /// the main form of console.
    /// </summary>

    public class ToolStripData
    {
        private string name;
        private Point location;
        private bool visible;
        private ToolStripItemDisplayStyle displayStyle;

        public ToolStripData()
        {}

        /// <summary>
        /// DisplayStyle is not a parameter here, so it keeps the enum default, None.
        /// </summary>
        public ToolStripData(string name, Point location, bool visible)
        {
            this.name = name;
            this.location = location;
            this.visible = visible;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Point Location
        {
            get { return location; }
            set { location = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public ToolStripItemDisplayStyle DisplayStyle
        {
            get { return displayStyle; }
            set { displayStyle = value; }
        }

        public override string ToString()
        {
            // Example: a record named Main at (10, 25) prints as Main({X=10,Y=25}), using Point's
            // own text form.
            return name + "(" + location + ")";
        }

        // A copy of name, location and visibility of a ToolStripData object

        public ToolStripData Clone()
        {
            // DisplayStyle is not passed on, so the copy's display style falls back to None.
            return new ToolStripData(name, location, visible);
        }
    }

    /// <summary>
    /// Comparer class for toolstrip data objects.
    /// </summary>

    public class ToolStripDataLocationComparer : IComparer<ToolStripData>
    {
        /// <summary>
        /// Both arguments must be non-null, since Location is read from each of them.
        /// </summary>
        public int Compare(ToolStripData a, ToolStripData b)
        {
            // Y decides first and X only breaks ties on the same row. Example: (50, 0) sorts
            // before (10, 20) because 0 < 20, while (10, 20) sorts before (50, 20).
            if (a.Location.Y == b.Location.Y)
            {
                if (a.Location.X == b.Location.X)
                {
                    return 0;
                }
                else if (a.Location.X < b.Location.X)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else if (a.Location.Y < b.Location.Y)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
    }
}
