using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Forms
{
    /// <summary>
    /// Keeps the results of the active program's test cycles as a history and shows them as a tree,
    /// newest first. Results holds the history oldest first, so a batch test counts from the
    /// oldest result. At most MaxResults results are kept, and only the newest MaxImages keep
    /// their image (stored as a file in Workdir).
    /// </summary>
    public class ResultControl : SessionUserControl
    {
        private List<ResultItem> results = new List<ResultItem>();
        private int batchTestResult = -1;
        private int maxImages = 20;
        private int maxResults = 50;
        private bool showResults = true;
        private ViewControl viewControl;
        private string workdir;

        public event EventHandler ResultCountChanged;

        public ResultControl()
        {
            InitializeComponent();

            // The history stays readable after a disconnect.
            ChangeEnableWithConncetion = false;
        }

        #region public properties

        /// <summary>
        /// The history, oldest result first.
        /// </summary>
        public IList<ResultItem> Results
        {
            get { return results; }
        }

        /// <summary>
        /// Index in Results of the result that the running batch test replays, or -1. While it is
        /// 0 or more, a completed cycle updates that result in place instead of adding one.
        /// </summary>
        public int BatchTestResult
        {
            get { return batchTestResult; }
            set { batchTestResult = value; }
        }

        public int MaxImages
        {
            get { return maxImages; }
            set
            {
                maxImages = Math.Max(0, value);
                ApplyLimits();
            }
        }

        public int MaxResults
        {
            get { return maxResults; }
            set
            {
                maxResults = Math.Max(1, value);
                ApplyLimits();
            }
        }

        /// <summary>
        /// While false the history is still recorded, but the tree is not updated; setting it to
        /// true again rebuilds the tree.
        /// </summary>
        public bool ShowResults
        {
            get { return showResults; }
            set
            {
                if (showResults == value)
                    return;
                showResults = value;
                if (showResults)
                    RebuildTree();
            }
        }

        /// <summary>
        /// The viewer that shows the image of a selected result.
        /// </summary>
        public ViewControl ViewControl
        {
            get { return viewControl; }
            set { viewControl = value; }
        }

        /// <summary>
        /// The folder where the result images are stored.
        /// </summary>
        public string Workdir
        {
            get { return workdir; }
            set { workdir = value; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Removes every result and its image file.
        /// </summary>
        public void Menu_ClearHistory()
        {
            foreach (ResultItem item in results)
                item.Image = null;
            results.Clear();
            resultTreeView.Nodes.Clear();
            OnResultCountChanged(EventArgs.Empty);
        }

        #endregion

        #region session hooks

        protected override void ActiveProgramChanging()
        {
            if (SessionController.ConnectedSensor.ActiveProgram != null)
                SessionController.ConnectedSensor.ActiveProgram.CycleCompleted -= ProgramCycleCompleted;
        }

        protected override void ActiveProgramChanged()
        {
            if (SessionController.ConnectedSensor.ActiveProgram != null)
                SessionController.ConnectedSensor.ActiveProgram.CycleCompleted += ProgramCycleCompleted;
        }

        #endregion

        protected virtual void OnResultCountChanged(EventArgs e)
        {
            if (ResultCountChanged != null) ResultCountChanged(this, e);
        }

        private void ProgramCycleCompleted(object sender, EventArgs e)
        {
            Program program = sender as Program;
            if (program == null || SessionController == null || SessionController.ConnectedSensor == null)
                return;

            // A batch test replays a stored image, so its result replaces the stored one and keeps
            // that image and the target type set for it.
            bool inPlace = batchTestResult >= 0 && batchTestResult < results.Count;
            ResultItem item = inPlace ? results[batchTestResult] : new ResultItem();

            item.FunctionResults.Clear();
            foreach (Function function in program.FunctionsWithTracking)
                item.FunctionResults.Add(FunctionResult.CreateFunctionResult(function));
            item.ExecutionTime = program.CycleTime;
            item.IsResultGood = program.Result;
            item.MatchedType = program.Sort;
            item.DateTime = DateTime.Now;

            if (!inPlace)
            {
                item.TargetType = item.MatchedType;
                item.TypesValid = true;
                item.Workdir = workdir;
                item.Image = SessionController.ConnectedSensor.Image;
                results.Add(item);
            }
            item.Title = CreateTitle(item);

            if (inPlace)
            {
                if (showResults)
                    UpdateNode(item);
            }
            else
            {
                if (showResults)
                {
                    TreeNode node = CreateNode(item);
                    resultTreeView.Nodes.Insert(0, node);
                    node.Expand();
                }
                ApplyLimits();
                OnResultCountChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Drops the oldest results beyond MaxResults and the images of all but the newest
        /// MaxImages results.
        /// </summary>
        private void ApplyLimits()
        {
            bool removed = false;
            while (results.Count > maxResults)
            {
                results[0].Image = null;
                RemoveNode(results[0]);
                results.RemoveAt(0);
                removed = true;
            }
            for (int i = 0; i < results.Count - maxImages; i++)
                results[i].Image = null;
            if (removed)
                OnResultCountChanged(EventArgs.Empty);
        }

        private static string CreateTitle(ResultItem item)
        {
            return string.Format("{0:T}   {1} / {2}   {3:N1} ms", item.DateTime, item.MatchedType, item.TargetType, item.ExecutionTime);
        }

        private TreeNode CreateNode(ResultItem item)
        {
            TreeNode node = new TreeNode();
            node.Tag = item;
            FillNode(node, item);
            return node;
        }

        /// <summary>
        /// The result node shows the title, one child per function and one grandchild per value.
        /// Good results and functions are green, bad ones red.
        /// </summary>
        private static void FillNode(TreeNode node, ResultItem item)
        {
            node.Text = item.Title;
            node.ForeColor = item.IsResultGood ? Color.Green : Color.Red;
            node.Nodes.Clear();
            foreach (FunctionResult functionResult in item.FunctionResults)
            {
                TreeNode functionNode = node.Nodes.Add(functionResult.Name);
                functionNode.ForeColor = functionResult.Result ? Color.Green : Color.Red;
                if (functionResult.ValueResults != null)
                    foreach (KeyValuePair<string, string> value in functionResult.ValueResults)
                        functionNode.Nodes.Add(value.Key + ": " + value.Value);
            }
        }

        private void UpdateNode(ResultItem item)
        {
            foreach (TreeNode node in resultTreeView.Nodes)
                if (node.Tag == item)
                {
                    FillNode(node, item);
                    node.Expand();
                    return;
                }
        }

        private void RemoveNode(ResultItem item)
        {
            foreach (TreeNode node in resultTreeView.Nodes)
                if (node.Tag == item)
                {
                    resultTreeView.Nodes.Remove(node);
                    return;
                }
        }

        private void RebuildTree()
        {
            resultTreeView.BeginUpdate();
            resultTreeView.Nodes.Clear();
            for (int i = results.Count - 1; i >= 0; i--)
                resultTreeView.Nodes.Add(CreateNode(results[i]));
            resultTreeView.EndUpdate();
        }

        private void resultTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Any node of a result shows that result's image, unless a batch test is feeding its
            // own images to the viewer.
            TreeNode node = e.Node;
            while (node.Parent != null)
                node = node.Parent;
            ResultItem item = node.Tag as ResultItem;
            if (item == null || viewControl == null || (SessionController != null && SessionController.BatchTestRunning))
                return;
            Image image = item.Image;
            if (image != null)
                viewControl.Image = image;
        }

        private void clearHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Menu_ClearHistory();
        }

        /// <summary>
        /// Sets the target type of a range of results, either to one type or to each result's own
        /// matched type. The batch test stops on a target type failure against this value.
        /// </summary>
        private void setTargetTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (results.Count == 0 || SessionController == null || SessionController.ConnectedSensor == null
                || SessionController.ConnectedSensor.ActiveProgram == null)
                return;

            using (SetTargetTypeForm form = new SetTargetTypeForm())
            {
                form.Min = 1;
                form.Max = results.Count;
                form.To = results.Count;
                form.From = 1;
                // Type 0 is the no-type entry, so the combo index is the type.
                form.Types.Add(Resources.NoType);
                for (int i = 1; i < SessionController.ConnectedSensor.ActiveProgram.SortCount; i++)
                    form.Types.Add(i.ToString());
                form.TypeIndex = 0;
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;

                for (int i = form.From - 1; i < form.To; i++)
                {
                    if (form.TypeType == SetTargetTypeForm.TypeTypes.fixedType)
                        results[i].TargetType = form.TypeIndex;
                    else
                        results[i].TargetType = results[i].MatchedType;
                    results[i].Title = CreateTitle(results[i]);
                }
            }
            if (showResults)
                RebuildTree();
        }

        #region Designer

        private System.ComponentModel.IContainer components;
        private TreeView resultTreeView;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem setTargetTypeToolStripMenuItem;
        private ToolStripMenuItem clearHistoryToolStripMenuItem;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultControl));
            this.resultTreeView = new System.Windows.Forms.TreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setTargetTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // resultTreeView
            // 
            resources.ApplyResources(this.resultTreeView, "resultTreeView");
            this.resultTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.resultTreeView.ContextMenuStrip = this.contextMenuStrip;
            this.resultTreeView.HideSelection = false;
            this.resultTreeView.Name = "resultTreeView";
            this.resultTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.resultTreeView_AfterSelect);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setTargetTypeToolStripMenuItem,
            this.clearHistoryToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            // 
            // setTargetTypeToolStripMenuItem
            // 
            resources.ApplyResources(this.setTargetTypeToolStripMenuItem, "setTargetTypeToolStripMenuItem");
            this.setTargetTypeToolStripMenuItem.Name = "setTargetTypeToolStripMenuItem";
            this.setTargetTypeToolStripMenuItem.Click += new System.EventHandler(this.setTargetTypeToolStripMenuItem_Click);
            // 
            // clearHistoryToolStripMenuItem
            // 
            resources.ApplyResources(this.clearHistoryToolStripMenuItem, "clearHistoryToolStripMenuItem");
            this.clearHistoryToolStripMenuItem.Name = "clearHistoryToolStripMenuItem";
            this.clearHistoryToolStripMenuItem.Click += new System.EventHandler(this.clearHistoryToolStripMenuItem_Click);
            // 
            // ResultControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.resultTreeView);
            this.Name = "ResultControl";
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
