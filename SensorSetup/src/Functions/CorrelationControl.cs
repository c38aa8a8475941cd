/*
 * Edits a correlation function's settings in a WinForms panel: minimum match, search accuracy,
 * search angle range and step, teach and search window shapes, and two flags. It also shows the
 * taught pattern and its fine and coarse search patterns. UpdateFromData copies the function's
 * values into the controls, and each event handler writes one value back, calling Commit only when
 * it differs from the stored one, so programmatic control updates do not commit again. The
 * function holds angles in centi-degrees and the match threshold in thousandths of a percent, and
 * each handler converts between those units and what the controls show. The circle segment and the
 * two numeric angle boxes feed each other, and the equality checks end that round trip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Foundation;
using Foundation.Forms;

using Sensor.IO;
using Sensor.Core;
using Sensor.Model;
using Sensor.Model.Functions;

namespace Sensor.Forms.Functions
{
	public class CorrelationControl : FunctionControl
	{
		#region Private Fields

		private IContainer components;

		private Button teachButton;
		private AdvancedPictureBox patternPictureBox;

		private TextBox matchPercentageTextBox;
		private Label fineLabel;
		private Label coarseLabel;
		private Label teachWindowTypeLabel;
		private Label searchWindowTypeLabel;
		private ComboBox teachWindowTypeComboBox;
		private ComboBox searchWindowTypeComboBox;
		private Label searchAngleLabel;
		private Label matchPercentageLabel;
		private Label searchAccuracyLabel;
		/// <summary>
		/// Shows search accuracy reversed: the rightmost position is parameter set 0, and the
		/// leftmost is the highest set.
		/// </summary>
		private TrackBar searchAccuracyTrackBar;

		private Label angleStepSizeLabel;
		/// <summary>
		/// Graphical start/end angle editor kept in step with startAngleEdit and endAngleEdit; its
		/// events convert to centi-degrees and commit.
		/// </summary>
		private CircleSegment angleEdit;
		private Label degLabel1;
		private Label degLabel2;

		/// <summary>
		/// Shows a validation message next to matchPercentageTextBox while the typed value is not a
		/// whole number from 0 to 100.
		/// </summary>
		private ErrorProvider errorProvider;

		private AdvancedNumericUpDown startAngleEdit;
		private AdvancedNumericUpDown endAngleEdit;
		private EditableLogTrackBar angleStepSizeTrackBar;

		private Label DisplayedPatternTypeLabel;
		private TabControl PatternTabControl;
		private TabPage PatternOriginalTab;
		private TabPage PatternFineTab;
		private TabPage PatternPreTab;
		private AdvancedPictureBox FinePictureBox;
		private AdvancedPictureBox PrePictureBox;

		private CheckBox rematchFullResolutionCheckBox;
		private CheckBox matchPatternPartsCheckBox;

		#endregion

		#region Construction and Destruction

		public CorrelationControl()
		{
			// The controls must exist before UpdateFromData touches them; with no function
			// assigned, UpdateFromData just disables the whole control.
			InitializeComponent();

			UpdateFromData();
		}

        #endregion

        #region implementation

        /// <summary>
        /// Returns the type code of this function.
        /// </summary>
        public override short TypeCode
		{
			get { return Correlation.CorrelationTypeCode; }
		}

		/// <summary>
		/// Returns the type of this functions referenced by the control.
		/// </summary>
		public override Type FunctionType
		{
			get { return typeof(Correlation); }
		}

		/// <summary>
		/// Called if a search area is added or changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void SearchAreaChanged(object sender, EventArgs args)
		{
			// update data
			foreach (object item in searchWindowTypeComboBox.Items)
				if ((item as GeometryElementDisplayReference).ElementBuilder.TypeCode == function.SearchArea.TypeCode)
				{
					// Picks the first item whose builder type code matches the function's current
					// search area, so the list mirrors a search area changed elsewhere; if none
					// matches, the selection stays as it was.
					searchWindowTypeComboBox.SelectedItem = item;
					break;
				}
		}

		/// <summary>
		/// Normalizes angles into the range [-180, 180]
		/// </summary>
		/// <param name="angle">The angle to normalize</param>
		/// <returns>The normalized angle</returns>
		protected double NormalizeAngle(double angle)
		{
			// add 180 deg (could be overflowing), modulo 360 to normal range and substaract 180 afterwards:
			double normalized = (angle + 180.0) % 360;
			// C# % keeps the sign of the dividend, so the remainder can be negative, and adding
			// 180 then equals adding 360 and subtracting 180. Examples: 190 gives 370 % 360 = 10,
			// then -170; -200 gives -20, then 160; 180 gives 0, then -180, so the upper end maps
			// to -180.
			if (normalized < 0.0)
				normalized += 180.0;
			else
				normalized -= 180.0;
			return normalized;
		}

		#endregion

		#region UI Callbacks

		/// <summary>
		/// Occurs if the teach button is clicked. Teaches a correlation pattern and updates the display.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TeachClick(object sender, EventArgs e)
		{
			// do nothing if the correlation is not yet selected
			if (function == null)
				return;

			// A null response, or one with invalid data, is reported as a general teach error and
			// the display is left untouched.
			TeachResponse response = (function as Correlation).Teach();
			if (response == null || !response.IsDataValid)
			{
				ErrorBox.Show(Properties.Resources.TeachError);
				return;
			}
			// Each known error code gets its own message; after any code, including errors, the
			// controls and pattern images are refreshed from the function.
			switch (response.ErrorCode)
			{
				case 3:
					ErrorBox.Show(Properties.Resources.TeachErrorInsufficientLicence);
					break;
				case (short)TeachResponse.ErrorCodes.TeachAreaOutOfImage:
					ErrorBox.Show(Properties.Resources.TeachErrorTeachAreaOutOfImage);
					break;
				case (short)TeachResponse.ErrorCodes.OutOfPatternMemory:
					ErrorBox.Show(Properties.Resources.TeachErrorOutOfPatternMemory);
					break;
				case (short)TeachResponse.ErrorCodes.PatternSizeTooLarge:
					ErrorBox.Show(Properties.Resources.TeachErrorPatternSizeTooLarge);
					break;
				case (short)TeachResponse.ErrorCodes.Ok:
					break;
				default:
					ErrorBox.Show(Properties.Resources.TeachError);
					break;
			}

			UpdateFromData();
		}

		private void SearchWindowTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Delegates to an inherited overload that takes the combo box.
			SearchWindowTypeComboBoxSelectedIndexChanged(searchWindowTypeComboBox);
		}


		/// <summary>
		/// called if a new teach window should be created (change of the window type)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void teachWindowTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// do nothing if the correlation function is not yet selected
			if (function == null)
				return;

			Correlation correlation = function as Correlation;

			// UpdateFromData setting SelectedItem also lands here; the type comparison below then
			// finds no change, so no new teach area is built.
			GeometryElementDisplayReference item = teachWindowTypeComboBox.SelectedItem as GeometryElementDisplayReference;

			// abort, if the item is null to avoid null reference exceptions
			if (item == null)
				return;

			// obtain the type code of the selected teach window
			short type = item.ElementBuilder.TypeCode;

			// only update if the type has changed
			if (type != correlation.TeachArea.TypeCode)
			{
				// Builds a teach window of the chosen shape with the old window's parameters
				// copied over, replaces the old window and commits; nothing is committed when the
				// shape is unchanged.
				GeometryElement element = CreateWithTypeAndCopyParameters(type, correlation.TeachArea);

				correlation.TeachArea = element;
				function.Commit();
			}
		}
		
		/// <summary>
		/// Use the new match percentage value for the correlation function.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MatchPercentageTextBoxTextChanged(object sender, EventArgs e)
		{
			if (function == null)
				return;

			// Runs on every keystroke. Text such as "85" becomes 85000, while "101" becomes 101000
			// and only shows the range error without changing the function. Empty or non-numeric
			// text raises FormatException and shows the digits-only message.
			try
			{
				// convert into 0-100000 format
				int minimumMatch = int.Parse(matchPercentageTextBox.Text) * 1000;

				// clear any error messages as the input was valid
				errorProvider.SetError(matchPercentageTextBox, "");
				if (minimumMatch >= 0 && minimumMatch <= 100000)
				{
					// Committing only on change means keystrokes that parse to the same value do
					// not commit again.
					if ((function as Correlation).MinimumMatch != minimumMatch)
					{
						(function as Correlation).MinimumMatch = minimumMatch;
						function.Commit();
					}
				}
				else
				{
					errorProvider.SetError(matchPercentageTextBox, string.Format(Properties.Resources.FromToIntegerError, 0, 100));
				}
			}
			catch (OverflowException)
			{
				// display error message in the error provider
				errorProvider.SetError(matchPercentageTextBox, string.Format(Properties.Resources.FromToIntegerError, 0, 100));
			}
			catch (FormatException)
			{
				// display error message in the error provider
				errorProvider.SetError(matchPercentageTextBox, Properties.Resources.OnlyDigitsError);
			}
			catch
			{
				// ignore all other exceptions because we do not know to what to do
			}
		}

		private void matchPercentageTextBoxLeave(object sender, EventArgs e)
		{
			if (function == null)
				return;

			// Rewrites the box from the stored value, so text left invalid or out of range reverts
			// to the last accepted threshold. Integer division drops the thousandths, e.g. 72500
			// shows as 72.
			matchPercentageTextBox.Text = ((function as Correlation).MinimumMatch / 1000).ToString();

			// Thresholds below 60000 show one information box, and 60000 to 69999 show another;
			// 70000 and above show none. Each box is keyed by a string name.
			if ((function as Correlation).MinimumMatch < 60000)
				InformationBoxCheck.Show("Correlation60Information", Properties.Resources.Correlation60Information);
			else if ((function as Correlation).MinimumMatch < 70000)
				InformationBoxCheck.Show("Correlation70Information", Properties.Resources.Correlation70Information);
		}

		private void SearchAccuracyTrackBarScroll(object sender, EventArgs e)
		{
			if (function == null)
				return;

			// invert the direction and update
			int value = searchAccuracyTrackBar.Maximum - searchAccuracyTrackBar.Value;

			// With Maximum 4, a thumb at 1 selects parameter set 3 and a thumb at 4 selects set 0.
			if (value != (function as Correlation).ParameterSet)
			{
				(function as Correlation).ParameterSet = value;
				function.Commit();

				// marke the lowest and the highest pattern for update
				(function as Correlation).Properties[
					"Sensor.Function.Correlation.Search.Pattern.Lowest"].NeedsUpdate = true;
				(function as Correlation).Properties[
					"Sensor.Function.Correlation.Search.Pattern.Highest"].NeedsUpdate = true;

				// update the correlation
				function.Update();
				// Refreshes all controls, so the fine and coarse pattern tabs show the search
				// patterns that Update reloaded after their properties were flagged.
				UpdateFromData();
			}
		}

		/// <summary>
		/// Update the angle stepsize per channel value.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AngleStepSizeTrackBarScroll(object sender, EventArgs e)
		{
			if (function == null)
				return;

			// convert into centi-degrees
			int angleStep = angleStepSizeTrackBar.Value * 100;

			// A trackbar value of 5 becomes 500 centi-degrees. This handler is wired to
			// ValueChanged, so UpdateFromData setting Value also reaches it, but it commits only
			// if the value differs.
			if (angleStep != (function as Correlation).AngleStep)
			{
				(function as Correlation).AngleStep = angleStep;
				function.Commit();
			}
		}

		/// <summary>
		/// Update the angle window shape data to the correlation function.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void searchEndAngleChanged(object sender, EventArgs e)
		{
			// do nothing if the correlation function is not yet selected
			if (function == null || updating)
				return;

			// convert into centi-degrees
			int endAngle = (int)Math.Round(angleEdit.EndAngle * 100);

			// E.g. 45.678 degrees from the circle becomes 4568, and the box shows 45.68; 200
			// degrees is stored as 20000 but shown as -160. If writing the box sends the angle
			// back into angleEdit and raises EndAngleChanged again, the rounded value equals the
			// stored one and the round trip stops here.
			if (endAngle != (function as Correlation).EndAngle)
			{
				(function as Correlation).EndAngle = endAngle;
				// the circle segment controls min/max the angular range, but I
				// do not like it.... better to wrap around the ranges, therefore
				// we fix the angle value to an value in [-180, 180]

				endAngleEdit.Value = (decimal)NormalizeAngle((function as Correlation).EndAngle / 100.0);

				function.Commit();
			}
		}
		private void searchStartAngleChanged(object sender, EventArgs e)
		{
			// do nothing if the correlation function is not yet selected
			if (function == null || updating)
				return;

			// convert into centi-degrees
			int startAngle = (int)Math.Round(angleEdit.StartAngle * 100);

			// Same as the end angle: stores the rounded centi-degree value as given and shows its
			// [-180, 180) form in startAngleEdit.
			if (startAngle!=(function as Correlation).StartAngle)
			{
				(function as Correlation).StartAngle = startAngle;

				startAngleEdit.Value = (decimal)NormalizeAngle((function as Correlation).StartAngle / 100.0);

				function.Commit();
			}
		}

		/// <summary>
		/// Passes the typed degrees to the circle editor; the function is updated through the
		/// circle editor's StartAngleChanged handler, not here.
		/// </summary>
		private void startAngleChanged(object sender, EventArgs e)
		{
			// convert into degrees
			angleEdit.StartAngle = (float)startAngleEdit.Value;
		}
		/// <summary>
		/// Same for the end angle, through EndAngleChanged.
		/// </summary>
		private void endAngleChanged(object sender, EventArgs e)
		{
			angleEdit.EndAngle = (float)endAngleEdit.Value;
		}

		#endregion

		protected override void fillGeometryElementTypesComboBoxes()
		{
			// fill the window comboboxes
			fillGeometryElementTypesComboBox(searchWindowTypeComboBox);
			fillGeometryElementTypesComboBox(teachWindowTypeComboBox);
		}

		/// <summary>
		/// update all controls using data from the correlation function.
		/// </summary>
		protected override void UpdateFromData()
		{
			// invalidate the controls if no function was selected
			if (function == null)
			{
				// use the invalid data flag to invalidate all controls of this control.
				Enabled = false;
				// Returns before touching any child control, so the function is not dereferenced
				// below while it is null.
				return;
			}
			Enabled = true;

			// V1.2
			if (function.Version >= 512)
			{
				// Only functions at or above this version get the two flags enabled; older ones
				// show them disabled and unchecked. Setting Checked raises CheckedChanged, whose
				// handlers commit only on a difference.
				rematchFullResolutionCheckBox.Enabled = true;
				matchPatternPartsCheckBox.Enabled = true;

				rematchFullResolutionCheckBox.Checked = (function as Correlation).RematchFullResolution;
				matchPatternPartsCheckBox.Checked = (function as Correlation).MatchPatternParts;
			}
			else
			{
				rematchFullResolutionCheckBox.Enabled = false;
				matchPatternPartsCheckBox.Enabled = false;

				rematchFullResolutionCheckBox.Checked = false;
				matchPatternPartsCheckBox.Checked = false;
			}
			
			// convert from 0-100000 format into 0-100 format
			matchPercentageTextBox.Text = ((function as Correlation).MinimumMatch / 1000).ToString();

			// Maximum must be set before Value, or assigning Value may fall outside the old range
			// and throw. A device with no parameter sets gives a single position at 0.
			searchAccuracyTrackBar.Maximum = Math.Max(0, (function as Correlation).ParameterSetCount - 1);

			// Korrelation: 0: most accurate, high maximum .... so turn the values around
			searchAccuracyTrackBar.Value = Math.Max(0, Math.Min(searchAccuracyTrackBar.Maximum,
				searchAccuracyTrackBar.Maximum - (function as Correlation).ParameterSet));

			// The stored centi-degrees are shown in [-180, 180); e.g. 20000 shows as -160.
			startAngleEdit.Value	= (decimal)NormalizeAngle((function as Correlation).StartAngle/100.0);
			endAngleEdit.Value		=	(decimal)NormalizeAngle((function as Correlation).EndAngle/100.0);

			// An AngleStep of 500 becomes 5.0 and sets the trackbar to 5; assigning Value raises
			// ValueChanged, whose handler finds the same 500 and does not commit.
			angleStepSizeTrackBar.Value = (int)Math.Round(NormalizeAngle((function as Correlation).AngleStep / 100.0));

			// now set the window combo boxes to the correct item
			foreach (object item in searchWindowTypeComboBox.Items)
				if ((item as GeometryElementDisplayReference).ElementBuilder.TypeCode == function.SearchArea.TypeCode)
					searchWindowTypeComboBox.SelectedItem = item;

			// Unlike SearchAreaChanged, these loops have no break, so the last matching item is
			// selected; the teach combo's handler then sees an unchanged type and builds nothing.
			foreach (object item in teachWindowTypeComboBox.Items)
				if ((item as GeometryElementDisplayReference).ElementBuilder.TypeCode == (function as Correlation).TeachArea.TypeCode)
					teachWindowTypeComboBox.SelectedItem = item;


			// V1.7 display patterns instead of panels
			if ((function as Correlation).HasPattern)
				patternPictureBox.Image = Pattern.CreateImage((function as Correlation).Pattern.Segments);
			else
				patternPictureBox.Image = null;

			// V1.7 display fine search pattern
			if ((function as Correlation).HasHighestSearchPattern)
				FinePictureBox.Image = Pattern.CreateImage((function as Correlation).HighestSearchPattern.Segments);
			else
				FinePictureBox.Image = null;

			// V1.7 display coarse search pattern
			if ((function as Correlation).HasLowestSearchPattern)
				PrePictureBox.Image = Pattern.CreateImage((function as Correlation).LowestSearchPattern.Segments);
			else
				PrePictureBox.Image = null;
		}

		private void RematchFullResolutionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (function == null)
				return;

			// Commits only when the box differs from the function, so programmatic Checked changes
			// from UpdateFromData do not commit.
			if ((function as Correlation).RematchFullResolution != rematchFullResolutionCheckBox.Checked)
			{
				(function as Correlation).RematchFullResolution = rematchFullResolutionCheckBox.Checked;
				function.Commit();
			}
		}

		private void MatchPatternPartsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (function == null)
				return;

			// Same change check as the full-resolution flag.
			if ((function as Correlation).MatchPatternParts != matchPatternPartsCheckBox.Checked)
			{
				(function as Correlation).MatchPatternParts = matchPatternPartsCheckBox.Checked;
				function.Commit();
			}
		}

		#region Windows Forms Designer generated code

		protected override void Dispose(bool disposing)
		{
			// Disposing components also disposes the error provider that was created with it.
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides placing the controls, this wires every event handler above: the angle step
		/// trackbar's ValueChanged goes to AngleStepSizeTrackBarScroll, and the circle editor's
		/// angle events go to searchStartAngleChanged and searchEndAngleChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label matchPercentageUnitLabel;
			System.Windows.Forms.Label startAngleLabel;
			System.Windows.Forms.Label endAngleLabel;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorrelationControl));
			this.searchAccuracyTrackBar = new System.Windows.Forms.TrackBar();
			this.searchAccuracyLabel = new System.Windows.Forms.Label();
			this.matchPercentageLabel = new System.Windows.Forms.Label();
			this.searchAngleLabel = new System.Windows.Forms.Label();
			this.searchWindowTypeComboBox = new System.Windows.Forms.ComboBox();
			this.teachWindowTypeComboBox = new System.Windows.Forms.ComboBox();
			this.searchWindowTypeLabel = new System.Windows.Forms.Label();
			this.teachWindowTypeLabel = new System.Windows.Forms.Label();
			this.coarseLabel = new System.Windows.Forms.Label();
			this.fineLabel = new System.Windows.Forms.Label();
			this.matchPercentageTextBox = new System.Windows.Forms.TextBox();
			this.teachButton = new System.Windows.Forms.Button();
			this.angleStepSizeLabel = new System.Windows.Forms.Label();
			this.degLabel1 = new System.Windows.Forms.Label();
			this.degLabel2 = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.startAngleEdit = new Foundation.Forms.AdvancedNumericUpDown();
			this.endAngleEdit = new Foundation.Forms.AdvancedNumericUpDown();
			this.DisplayedPatternTypeLabel = new System.Windows.Forms.Label();
			this.PatternTabControl = new System.Windows.Forms.TabControl();
			this.PatternOriginalTab = new System.Windows.Forms.TabPage();
			this.patternPictureBox = new Foundation.Forms.AdvancedPictureBox();
			this.PatternFineTab = new System.Windows.Forms.TabPage();
			this.FinePictureBox = new Foundation.Forms.AdvancedPictureBox();
			this.PatternPreTab = new System.Windows.Forms.TabPage();
			this.PrePictureBox = new Foundation.Forms.AdvancedPictureBox();
			this.angleStepSizeTrackBar = new Foundation.Forms.EditableLogTrackBar();
			this.angleEdit = new Foundation.Forms.CircleSegment();
			this.rematchFullResolutionCheckBox = new System.Windows.Forms.CheckBox();
			this.matchPatternPartsCheckBox = new System.Windows.Forms.CheckBox();
			matchPercentageUnitLabel = new System.Windows.Forms.Label();
			startAngleLabel = new System.Windows.Forms.Label();
			endAngleLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.searchAccuracyTrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.startAngleEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.endAngleEdit)).BeginInit();
			this.PatternTabControl.SuspendLayout();
			this.PatternOriginalTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.patternPictureBox)).BeginInit();
			this.PatternFineTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FinePictureBox)).BeginInit();
			this.PatternPreTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PrePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// matchPercentageUnitLabel
			// 
			resources.ApplyResources(matchPercentageUnitLabel, "matchPercentageUnitLabel");
			matchPercentageUnitLabel.Name = "matchPercentageUnitLabel";
			// 
			// startAngleLabel
			// 
			resources.ApplyResources(startAngleLabel, "startAngleLabel");
			startAngleLabel.ForeColor = System.Drawing.Color.Green;
			startAngleLabel.Name = "startAngleLabel";
			// 
			// endAngleLabel
			// 
			resources.ApplyResources(endAngleLabel, "endAngleLabel");
			endAngleLabel.ForeColor = System.Drawing.Color.Firebrick;
			endAngleLabel.Name = "endAngleLabel";
			// 
			// searchAccuracyTrackBar
			// 
			resources.ApplyResources(this.searchAccuracyTrackBar, "searchAccuracyTrackBar");
			this.searchAccuracyTrackBar.LargeChange = 1;
			this.searchAccuracyTrackBar.Name = "searchAccuracyTrackBar";
			this.searchAccuracyTrackBar.Scroll += new System.EventHandler(this.SearchAccuracyTrackBarScroll);
			// 
			// searchAccuracyLabel
			// 
			resources.ApplyResources(this.searchAccuracyLabel, "searchAccuracyLabel");
			this.searchAccuracyLabel.Name = "searchAccuracyLabel";
			// 
			// matchPercentageLabel
			// 
			resources.ApplyResources(this.matchPercentageLabel, "matchPercentageLabel");
			this.matchPercentageLabel.Name = "matchPercentageLabel";
			// 
			// searchAngleLabel
			// 
			resources.ApplyResources(this.searchAngleLabel, "searchAngleLabel");
			this.searchAngleLabel.Name = "searchAngleLabel";
			// 
			// searchWindowTypeComboBox
			// 
			resources.ApplyResources(this.searchWindowTypeComboBox, "searchWindowTypeComboBox");
			this.searchWindowTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.searchWindowTypeComboBox.FormattingEnabled = true;
			this.searchWindowTypeComboBox.Name = "searchWindowTypeComboBox";
			this.searchWindowTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SearchWindowTypeComboBoxSelectedIndexChanged);
			// 
			// teachWindowTypeComboBox
			// 
			resources.ApplyResources(this.teachWindowTypeComboBox, "teachWindowTypeComboBox");
			this.teachWindowTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.teachWindowTypeComboBox.FormattingEnabled = true;
			this.teachWindowTypeComboBox.Name = "teachWindowTypeComboBox";
			this.teachWindowTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.teachWindowTypeComboBoxSelectedIndexChanged);
			// 
			// searchWindowTypeLabel
			// 
			resources.ApplyResources(this.searchWindowTypeLabel, "searchWindowTypeLabel");
			this.searchWindowTypeLabel.Name = "searchWindowTypeLabel";
			// 
			// teachWindowTypeLabel
			// 
			resources.ApplyResources(this.teachWindowTypeLabel, "teachWindowTypeLabel");
			this.teachWindowTypeLabel.Name = "teachWindowTypeLabel";
			// 
			// coarseLabel
			// 
			resources.ApplyResources(this.coarseLabel, "coarseLabel");
			this.coarseLabel.BackColor = System.Drawing.SystemColors.Control;
			this.coarseLabel.Name = "coarseLabel";
			// 
			// fineLabel
			// 
			this.fineLabel.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.fineLabel, "fineLabel");
			this.fineLabel.Name = "fineLabel";
			// 
			// matchPercentageTextBox
			// 
			resources.ApplyResources(this.matchPercentageTextBox, "matchPercentageTextBox");
			this.matchPercentageTextBox.Name = "matchPercentageTextBox";
			this.matchPercentageTextBox.TextChanged += new System.EventHandler(this.MatchPercentageTextBoxTextChanged);
			this.matchPercentageTextBox.Leave += new System.EventHandler(this.matchPercentageTextBoxLeave);
			// 
			// teachButton
			// 
			resources.ApplyResources(this.teachButton, "teachButton");
			this.teachButton.Name = "teachButton";
			this.teachButton.UseVisualStyleBackColor = true;
			this.teachButton.Click += new System.EventHandler(this.TeachClick);
			// 
			// angleStepSizeLabel
			// 
			resources.ApplyResources(this.angleStepSizeLabel, "angleStepSizeLabel");
			this.angleStepSizeLabel.Name = "angleStepSizeLabel";
			// 
			// degLabel1
			// 
			resources.ApplyResources(this.degLabel1, "degLabel1");
			this.degLabel1.Name = "degLabel1";
			// 
			// degLabel2
			// 
			resources.ApplyResources(this.degLabel2, "degLabel2");
			this.degLabel2.Name = "degLabel2";
			// 
			// errorProvider
			// 
			this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider.ContainerControl = this;
			// 
			// startAngleEdit
			// 
			resources.ApplyResources(this.startAngleEdit, "startAngleEdit");
			this.startAngleEdit.DecimalPlaces = 2;
			this.startAngleEdit.Maximum = new decimal(new int[] {
            17999,
            0,
            0,
            131072});
			this.startAngleEdit.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
			this.startAngleEdit.Name = "startAngleEdit";
			this.startAngleEdit.ValueChanged += new System.EventHandler(this.startAngleChanged);
			// 
			// endAngleEdit
			// 
			resources.ApplyResources(this.endAngleEdit, "endAngleEdit");
			this.endAngleEdit.DecimalPlaces = 2;
			this.endAngleEdit.Maximum = new decimal(new int[] {
            17999,
            0,
            0,
            131072});
			this.endAngleEdit.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
			this.endAngleEdit.Name = "endAngleEdit";
			this.endAngleEdit.ValueChanged += new System.EventHandler(this.endAngleChanged);
			// 
			// DisplayedPatternTypeLabel
			// 
			resources.ApplyResources(this.DisplayedPatternTypeLabel, "DisplayedPatternTypeLabel");
			this.DisplayedPatternTypeLabel.Name = "DisplayedPatternTypeLabel";
			// 
			// PatternTabControl
			// 
			resources.ApplyResources(this.PatternTabControl, "PatternTabControl");
			this.PatternTabControl.Controls.Add(this.PatternOriginalTab);
			this.PatternTabControl.Controls.Add(this.PatternFineTab);
			this.PatternTabControl.Controls.Add(this.PatternPreTab);
			this.PatternTabControl.Name = "PatternTabControl";
			this.PatternTabControl.SelectedIndex = 0;
			// 
			// PatternOriginalTab
			// 
			this.PatternOriginalTab.Controls.Add(this.patternPictureBox);
			resources.ApplyResources(this.PatternOriginalTab, "PatternOriginalTab");
			this.PatternOriginalTab.Name = "PatternOriginalTab";
			this.PatternOriginalTab.UseVisualStyleBackColor = true;
			// 
			// patternPictureBox
			// 
			resources.ApplyResources(this.patternPictureBox, "patternPictureBox");
			this.patternPictureBox.BackColor = System.Drawing.Color.Blue;
			this.patternPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.patternPictureBox.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			this.patternPictureBox.Name = "patternPictureBox";
			this.patternPictureBox.TabStop = false;
			// 
			// PatternFineTab
			// 
			this.PatternFineTab.Controls.Add(this.FinePictureBox);
			resources.ApplyResources(this.PatternFineTab, "PatternFineTab");
			this.PatternFineTab.Name = "PatternFineTab";
			this.PatternFineTab.UseVisualStyleBackColor = true;
			// 
			// FinePictureBox
			// 
			resources.ApplyResources(this.FinePictureBox, "FinePictureBox");
			this.FinePictureBox.BackColor = System.Drawing.Color.Blue;
			this.FinePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.FinePictureBox.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			this.FinePictureBox.Name = "FinePictureBox";
			this.FinePictureBox.TabStop = false;
			// 
			// PatternPreTab
			// 
			this.PatternPreTab.Controls.Add(this.PrePictureBox);
			resources.ApplyResources(this.PatternPreTab, "PatternPreTab");
			this.PatternPreTab.Name = "PatternPreTab";
			this.PatternPreTab.UseVisualStyleBackColor = true;
			// 
			// PrePictureBox
			// 
			resources.ApplyResources(this.PrePictureBox, "PrePictureBox");
			this.PrePictureBox.BackColor = System.Drawing.Color.Blue;
			this.PrePictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PrePictureBox.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
			this.PrePictureBox.Name = "PrePictureBox";
			this.PrePictureBox.TabStop = false;
			// 
			// angleStepSizeTrackBar
			// 
			resources.ApplyResources(this.angleStepSizeTrackBar, "angleStepSizeTrackBar");
			this.angleStepSizeTrackBar.LargeChange = 5;
			this.angleStepSizeTrackBar.Maximum = 90;
			this.angleStepSizeTrackBar.Minimum = 1;
			this.angleStepSizeTrackBar.Name = "angleStepSizeTrackBar";
			this.angleStepSizeTrackBar.Scalefactor = 9320D;
			this.angleStepSizeTrackBar.SmallChange = 1;
			this.angleStepSizeTrackBar.TickFrequency = 9;
			this.angleStepSizeTrackBar.Unit = "°";
			this.angleStepSizeTrackBar.Value = 1;
			this.angleStepSizeTrackBar.ValueChanged += new System.EventHandler(this.AngleStepSizeTrackBarScroll);
			// 
			// angleEdit
			// 
			this.angleEdit.EndKnobColor = System.Drawing.Color.Firebrick;
			resources.ApplyResources(this.angleEdit, "angleEdit");
			this.angleEdit.Name = "angleEdit";
			this.angleEdit.RingWidth = 8;
			this.angleEdit.StartKnobColor = System.Drawing.Color.Green;
			this.angleEdit.TabStop = false;
			this.angleEdit.ZeroAxisDirection = Foundation.Forms.ZeroAxisDirection.Down;
			this.angleEdit.StartAngleChanged += new System.EventHandler(this.searchStartAngleChanged);
			this.angleEdit.EndAngleChanged += new System.EventHandler(this.searchEndAngleChanged);
			// 
			// rematchFullResolutionCheckBox
			// 
			resources.ApplyResources(this.rematchFullResolutionCheckBox, "rematchFullResolutionCheckBox");
			this.rematchFullResolutionCheckBox.Name = "rematchFullResolutionCheckBox";
			this.rematchFullResolutionCheckBox.UseVisualStyleBackColor = true;
			this.rematchFullResolutionCheckBox.CheckedChanged += new System.EventHandler(this.RematchFullResolutionCheckBox_CheckedChanged);
			// 
			// matchPatternPartsCheckBox
			// 
			resources.ApplyResources(this.matchPatternPartsCheckBox, "matchPatternPartsCheckBox");
			this.matchPatternPartsCheckBox.Name = "matchPatternPartsCheckBox";
			this.matchPatternPartsCheckBox.UseVisualStyleBackColor = true;
			this.matchPatternPartsCheckBox.CheckedChanged += new System.EventHandler(this.MatchPatternPartsCheckBox_CheckedChanged);
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.matchPatternPartsCheckBox);
			this.Controls.Add(this.rematchFullResolutionCheckBox);
			this.Controls.Add(this.PatternTabControl);
			this.Controls.Add(this.DisplayedPatternTypeLabel);
			this.Controls.Add(this.angleStepSizeTrackBar);
			this.Controls.Add(this.endAngleEdit);
			this.Controls.Add(this.startAngleEdit);
			this.Controls.Add(this.degLabel2);
			this.Controls.Add(this.degLabel1);
			this.Controls.Add(endAngleLabel);
			this.Controls.Add(startAngleLabel);
			this.Controls.Add(this.angleEdit);
			this.Controls.Add(this.angleStepSizeLabel);
			this.Controls.Add(matchPercentageUnitLabel);
			this.Controls.Add(this.teachButton);
			this.Controls.Add(this.matchPercentageTextBox);
			this.Controls.Add(this.fineLabel);
			this.Controls.Add(this.coarseLabel);
			this.Controls.Add(this.teachWindowTypeLabel);
			this.Controls.Add(this.searchWindowTypeLabel);
			this.Controls.Add(this.teachWindowTypeComboBox);
			this.Controls.Add(this.searchWindowTypeComboBox);
			this.Controls.Add(this.searchAngleLabel);
			this.Controls.Add(this.matchPercentageLabel);
			this.Controls.Add(this.searchAccuracyLabel);
			this.Controls.Add(this.searchAccuracyTrackBar);
			this.Name = "CorrelationControl";
			((System.ComponentModel.ISupportInitialize)(this.searchAccuracyTrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.startAngleEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.endAngleEdit)).EndInit();
			this.PatternTabControl.ResumeLayout(false);
			this.PatternOriginalTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.patternPictureBox)).EndInit();
			this.PatternFineTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FinePictureBox)).EndInit();
			this.PatternPreTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PrePictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        #endregion
    }
}
