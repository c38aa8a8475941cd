/*
 * Shows a modal dialog where the user picks a function type from a tree grouped by function class
 * and names the new function. Before showing it, the caller fills the parallel type arrays, Edited
 * and MaxFunctionNameLength, and may also set FunctionType and FunctionName or FunctionNumber.
 * Load builds the tree, and selecting a type leaf proposes a numbered name. After OK, the caller
 * reads FunctionName and FunctionType. The OK button is enabled only while the name is non-blank
 * and a type leaf is selected.
 */
namespace Sensor.Forms {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Text.RegularExpressions;

	using Foundation.Forms;

	using Sensor;
	using Sensor.Session;
	using Sensor.Model;
	using Sensor.Properties;

	public class CreateFunctionForm : Form {
		/// <summary>
		/// Program whose functions are scanned for the next free number of a generated name; it
		/// must be set before a type leaf is selected.
		/// </summary>
		private Program edited;
		/// <summary>
		/// Copied into the text box's UTF8MaxLength on Load, replacing the designer's 32767.
		/// </summary>
		private int maxFunctionNameLength;
		/// <summary>
		/// The four arrays below are parallel: index i describes one function type, and the tree
		/// code reads all four at that index for every i below _functionTypeNames.Length.
		/// </summary>
		private String[] _functionTypeNames;
		private short[] _functionTypes;
		/// <summary>
		/// Classes for type i; a type listing several classes gets one leaf under each of them.
		/// </summary>
		private List<FunctionClass> [] _functionClasses;
		private Image[] _functionImages;
		private int functionNumber;

		/// <summary>
		/// a constant to indicate invalidity
		/// </summary>
		protected static short INVALID = -1;

		/// <summary>
		/// the function type
		/// </summary>
		protected short _functionType;
		
		/// <summary>
		/// the function name
		/// </summary>
		protected string _functionName;
		
		/// <summary>
		/// the function unique identifier
		/// </summary>
		protected short _functionID;

		private IContainer components;
		private UTF8TextBox functionNameTextBox;
		private Label functionNameLabel;
		private Label chooseLabel;
		private Button cancelButton;
		private Button OKButton;
		private TreeView functionTypesTreeView;
		private ImageList functionTypeImageList;

		public CreateFunctionForm() {
			_functionType = INVALID;
			_functionName = string.Empty;
			_functionID = INVALID;

			InitializeComponent();
			// TextChanged has not run for the initial text, so the OK state for it is set here.
			if (functionNameTextBox.Text.Trim().Equals(string.Empty)) {
				OKButton.Enabled = false;
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		public Program Edited {
			get {
				return this.edited;
			}
			set {
				this.edited = value;
			}
		}

		// //////////////////////////////////////////////////////////////////
		public int MaxFunctionNameLength {
			get {
				return this.maxFunctionNameLength;
			}
			set {
				this.maxFunctionNameLength = value;
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		public String[] FunctionTypeNames {
			get {
				return _functionTypeNames;
			}
			set {
				_functionTypeNames = value;
			}
		}

		// //////////////////////////////////////////////////////////////////
		public short[] FunctionTypes {
			get {
				return _functionTypes;
			}
			set {
				_functionTypes = value;
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		public List<FunctionClass> [] FunctionClasses {
			get {
				return _functionClasses;
			}
			set {
				_functionClasses = value;
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		public Image[] FunctionImages {
			get {
				return _functionImages;
			}
			set {
				_functionImages = value;
			}
		}

		// //////////////////////////////////////////////////////////////////
		public int FunctionNumber {
			get {
				return this.functionNumber;
			}
			set {
				this.functionNumber = value;
				// Supplies only a fallback name: number 3 with an empty name gives "3", which the
				// FunctionName setter then shows in the text box.
				if (this.FunctionName == null || this.FunctionName.Equals(string.Empty)) {
					this.FunctionName = value.ToString();
				}
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		public short FunctionType {
			get {
				return _functionType;
			}
			set {
				_functionType = value;
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		public string FunctionName {
			get {
				return _functionName;
			}
			set {
				this._functionName = value;
				// Null or empty values are stored but leave the text box untouched; non-empty ones
				// are shown fully selected so typing replaces them.
				if (this.FunctionName != null && !this.FunctionName.Equals(string.Empty)) {
					this.functionNameTextBox.Text = _functionName;
					this.functionNameTextBox.SelectAll();
				}
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		public short FunctionID {
			get {
				return _functionID;
			}
			set {
				_functionID = value;
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		protected void FillFunctionTypesTreeView(int selectedTypeCode) {
			// Image 0 is reserved for the class nodes, so type i uses image i + 1; a null type
			// image falls back to the generic function icon to keep that offset.
			this.functionTypeImageList.Images.Clear();
			this.functionTypeImageList.Images.Add(Resources.ButtonNext16black);
			foreach (Image img in _functionImages) {
				if (img != null) {
					this.functionTypeImageList.Images.Add(img);
				} else {
					this.functionTypeImageList.Images.Add(Resources.function);
				}
			}

			// One root node per FunctionClass value, indexed by (int)FunctionClass, so this order
			// must match that enum.
			TreeNode[] nodes = new TreeNode[] {
				new TreeNode(Resources.FunctionTypeTracking),
				new TreeNode(Resources.FunctionTypeObjectVerification),
				new TreeNode(Resources.FunctionTypeSurfaceInspection),
				new TreeNode(Resources.FunctionTypeCompletenessInspection),
				new TreeNode(Resources.FunctionTypeMeasurement),
				new TreeNode(Resources.FunctionTypeCalibration),
				new TreeNode(Resources.FunctionTypeCustom)
			};
			TreeNode selectedNode = null;

			for (int i = 0; i < _functionTypeNames.Length; i++) {
				foreach (FunctionClass fc in _functionClasses[i]) {
					// Class values outside 1..6 are skipped; each leaf gets the type code as a
					// boxed short Tag, which class roots lack and which the enable logic tests.
					if ((int)fc > 0 && (int)fc < nodes.Length) {
						TreeNode node = new TreeNode(_functionTypeNames[i]);
						node.Tag = _functionTypes[i];
						node.ImageIndex = i + 1;
						node.SelectedImageIndex = i + 1;
						nodes[(int)fc].Nodes.Add(node);
						// When several leaves carry the same type code, the first one found is
						// preselected.
						if (selectedTypeCode == _functionTypes[i] && selectedNode == null) {
							selectedNode = node;
						}
					}
				}
			}
			// Only the five classes below are shown, and only when they hold a leaf; the tracking
			// and calibration roots are never added.
			this.functionTypesTreeView.Nodes.Clear();
			if (nodes[(int)FunctionClass.objectVerification].Nodes.Count > 0) {
				this.functionTypesTreeView.Nodes.Add(nodes[(int)FunctionClass.objectVerification]);
			}
			if (nodes[(int)FunctionClass.surfaceInspection].Nodes.Count > 0) {
				this.functionTypesTreeView.Nodes.Add(nodes[(int)FunctionClass.surfaceInspection]);
			}
			if (nodes[(int)FunctionClass.completenessInspection].Nodes.Count > 0) {
				this.functionTypesTreeView.Nodes.Add(nodes[(int)FunctionClass.completenessInspection]);
			}
			if (nodes[(int)FunctionClass.measurement].Nodes.Count > 0) {
				this.functionTypesTreeView.Nodes.Add(nodes[(int)FunctionClass.measurement]);
			}
			if (nodes[(int)FunctionClass.custom].Nodes.Count > 0) {
				this.functionTypesTreeView.Nodes.Add(nodes[(int)FunctionClass.custom]);
			}
			this.functionTypesTreeView.ExpandAll();
			// A null selection leaves no node selected, so OK stays disabled until a leaf is
			// chosen.
			this.functionTypesTreeView.SelectedNode = selectedNode;
			if (selectedNode != null) {
				selectedNode.EnsureVisible();
			}
		}
		
		// //////////////////////////////////////////////////////////////////
		private string DetermineFunctionName() {
			// A name counts as automatic when it begins with any type name, so a generated
			// proposal is replaced when the type changes, while a name the user typed is kept.
			bool isAutomatic = false;
			foreach (string name in _functionTypeNames) {
				if (Regex.IsMatch(functionNameTextBox.Text, "^" + Regex.Escape(name))) {
					isAutomatic = true;
				}
			}
			if (functionNameTextBox.Text == String.Empty || isAutomatic) {
				int index = 0;
				foreach (Function f in edited.FunctionsWithTracking) {
					try {
						// Strips the selected type's name from each existing name and parses the
						// rest; int.Parse accepts the leading space, so "Caliper 5" under
						// "Caliper" yields 5, and names that do not parse throw and are ignored.
						int i = int.Parse(Regex.Replace(f.Name, "^" + Regex.Escape(functionTypesTreeView.SelectedNode.Text), ""));
						if (i > index) {
							index = i;
						}
					} catch {}
				}
				// Next number after the highest found: with "Caliper 2" and "Caliper 5" this
				// returns "Caliper 6"; with none, "Caliper 1".
				return functionTypesTreeView.SelectedNode.Text + " " + (index + 1);
			}
			return functionNameTextBox.Text;
		}
		
		// //////////////////////////////////////////////////////////////////
		private void CreateFunctionFormLoad(object sender, EventArgs e) {
			this.functionNameTextBox.UTF8MaxLength = this.maxFunctionNameLength;
			// Preselects the leaf whose type code equals FunctionType; with INVALID (-1) nothing
			// is selected unless some type uses that code.
			this.FillFunctionTypesTreeView(this.FunctionType);
			if (this.FunctionName != null && !this.FunctionName.Equals(string.Empty)) {
				this.functionNameTextBox.Text = this.FunctionName;
				this.functionNameTextBox.SelectAll();
			}
		}
				
		// //////////////////////////////////////////////////////////////////
		private void FunctionNameTextBoxTextChanged(object sender, EventArgs e) {
			if (this.functionNameTextBox.Text.Trim().Equals(string.Empty)) {
				this.OKButton.Enabled = false;
			} else {
				// Class root nodes have no Tag, so a non-blank name alone does not enable OK.
				this.OKButton.Enabled = (functionTypesTreeView.SelectedNode != null && functionTypesTreeView.SelectedNode.Tag != null);
			}
		}

		// //////////////////////////////////////////////////////////////////
		void OnOKButtonClick(object sender, EventArgs e) {
			// OKButton's DialogResult closes the dialog after this handler, so the results are
			// copied here.
			this.FunctionName = this.functionNameTextBox.Text;
			// Tag holds the boxed short set in FillFunctionTypesTreeView, so this unboxing cast
			// matches it.
			this.FunctionType = (short)functionTypesTreeView.SelectedNode.Tag;
		}

		// //////////////////////////////////////////////////////////////////
		void OnCancelButtonClick(object sender, EventArgs e) {
		}
		
		private void functionTypesTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			if (e.Node.Tag != null) {
				// Setting FunctionName rewrites the text box, which also raises TextChanged.
				FunctionName = DetermineFunctionName();
				OKButton.Enabled = true;
			} else {
				OKButton.Enabled = false;
			}
		}
		
		private void functionTypesTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			// object == compares references, and each leaf holds its own boxed Tag, so this holds
			// only when the double-clicked leaf is the selected one.
			if (e.Node.Tag != null && e.Node.Tag == functionTypesTreeView.SelectedNode.Tag) {
				FunctionName = DetermineFunctionName();
				OKButton.Enabled = true;
				FunctionType = (short)functionTypesTreeView.SelectedNode.Tag;
				// Setting DialogResult closes the modal dialog, so the name and type are stored
				// above because OnOKButtonClick does not run on this path.
				this.DialogResult = DialogResult.OK;
			} else {
				OKButton.Enabled = false;
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: AcceptButton and CancelButton map Enter and Escape to OK and Cancel,
		/// and the resource manager supplies positions and texts.
		/// </summary>
		private void InitializeComponent() {
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CreateFunctionForm));
			this.OKButton = new Button();
			this.cancelButton = new Button();
			this.chooseLabel = new Label();
			this.functionNameLabel = new Label();
			this.functionNameTextBox = new UTF8TextBox();
			this.functionTypesTreeView = new TreeView();
			this.functionTypeImageList = new ImageList(this.components);
			this.SuspendLayout();
			// 
			// OKButton
			// 
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.DialogResult = DialogResult.OK;
			this.OKButton.Name = "OKButton";
			this.OKButton.UseVisualStyleBackColor = true;
			this.OKButton.Click += new EventHandler(this.OnOKButtonClick);
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// chooseLabel
			// 
			resources.ApplyResources(this.chooseLabel, "chooseLabel");
			this.chooseLabel.Name = "chooseLabel";
			// 
			// functionNameLabel
			// 
			resources.ApplyResources(this.functionNameLabel, "functionNameLabel");
			this.functionNameLabel.Name = "functionNameLabel";
			// 
			// functionNameTextBox
			// 
			resources.ApplyResources(this.functionNameTextBox, "functionNameTextBox");
			this.functionNameTextBox.Name = "functionNameTextBox";
			this.functionNameTextBox.UTF8MaxLength = 32767;
			this.functionNameTextBox.TextChanged += new EventHandler(this.FunctionNameTextBoxTextChanged);
			// 
			// functionTypesTreeView
			// 
			resources.ApplyResources(this.functionTypesTreeView, "functionTypesTreeView");
			this.functionTypesTreeView.HideSelection = false;
			this.functionTypesTreeView.ImageList = this.functionTypeImageList;
			this.functionTypesTreeView.Name = "functionTypesTreeView";
			this.functionTypesTreeView.AfterSelect += new TreeViewEventHandler(this.functionTypesTreeView_AfterSelect);
			this.functionTypesTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.functionTypesTreeView_NodeMouseDoubleClick);
			// 
			// functionTypeImageList
			// 
			this.functionTypeImageList.ColorDepth = ColorDepth.Depth8Bit;
			resources.ApplyResources(this.functionTypeImageList, "functionTypeImageList");
			this.functionTypeImageList.TransparentColor = Color.Transparent;
			// 
			// CreateFunctionForm
			// 
			this.AcceptButton = this.OKButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.functionTypesTreeView);
			this.Controls.Add(this.functionNameTextBox);
			this.Controls.Add(this.functionNameLabel);
			this.Controls.Add(this.chooseLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OKButton);
			this.Name = "CreateFunctionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new EventHandler(this.CreateFunctionFormLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
