using System;
using System.Collections.Generic;
using System.Threading;
using Sensor.IO.Properties;
using Sensor.Model;
using Foundation;
using Foundation.Threading;

namespace Sensor.Model.Functions
{
	/// <summary>
	/// Provides a basic field of view based calibration tool.
	/// </summary>
	public class CalibrationFieldOfView : Function
	{
		/// <summary>
		/// Stores the unique type code.
		/// </summary>
		public static readonly short CalibrationFieldOfViewTypeCode = 0x7fe;
		/// <summary>
		/// The classes this tool is listed in.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.calibration };
		/// <summary>
		/// Stores the measured field of view width.
		/// </summary>
		private double fieldOfViewWidth;
		/// <summary>
		/// Stores the measured field of view height.
		/// </summary>
		private double fieldOfViewHeight;
		/// <summary>
		/// Stores the resulting pixel size in the camera X direction.
		/// </summary>
		private double resultPixelSizeX;
		/// <summary>
		/// Stores the resulting pixel size in the camera Y direction.
		/// </summary>
		private double resultPixelSizeY;
		/// <summary>
		/// Provides the parent global sensor configuration container.
		/// </summary>
		private SensorGlobal sensor;
		/// <summary>
		/// Creates a new instance of the <see cref="CalibrationFieldOfView"/> class.
		/// </summary>
		public CalibrationFieldOfView()
		{
		}
		/// <summary>
		/// Creates a new instance of the <see cref="CalibrationFieldOfView"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="parent">The parent.</param>
		public CalibrationFieldOfView(short key, Program parent)
		{
			// Only a program whose parent is a SensorGlobal links the calibration to a sensor;
			// otherwise sensor stays null and StartTestCycle returns false.
			if (parent != null)
				if (parent.Parent is SensorGlobal globalParent)
				{
					sensor = globalParent;
					// The initial field of view is the pixel count times the current scale, e.g.
					// 640 pixels at 0.05 gives 32.
					fieldOfViewWidth = globalParent.CameraInfo.Size.Width * globalParent.CalibrationMultiplyX;
					fieldOfViewHeight = globalParent.CameraInfo.Size.Height * globalParent.CalibrationMultiplyY;
					// These handlers keep the field of view in step when the sensor scale changes
					// elsewhere; nothing here detaches them.
					globalParent.Properties["Sensor.Core.Calibration.Multiply.X"].Changed += new EventHandler(CalibrationMultiplyX_Changed);
					globalParent.Properties["Sensor.Core.Calibration.Multiply.Y"].Changed += new EventHandler(CalibrationMultiplyY_Changed);
				}
		}
		/// <summary>
		/// Occurs when <see cref="FieldOfViewWidth"/> has been changed.
		/// </summary>
		public event EventHandler FieldOfViewWidthChanged;
		/// <summary>
		/// Raises the <see cref="FieldOfViewWidthChanged"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		private void onFieldOfViewWidthChanged(EventArgs e)
		{
			if (FieldOfViewWidthChanged != null)
				FieldOfViewWidthChanged(this, e);
		}
		/// <summary>
		/// Occurs when <see cref="FieldOfViewHeight"/> has been changed.
		/// </summary>
		public event EventHandler FieldOfViewHeightChanged;
		/// <summary>
		/// Raises the <see cref="FieldOfViewHeightChanged"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		private void onFieldOfViewHeightChanged(EventArgs e)
		{
			if (FieldOfViewHeightChanged != null)
				FieldOfViewHeightChanged(this, e);
		}
		/// <summary>
		/// Gets/sets the measured field of view width.
		/// </summary>
		public double FieldOfViewWidth
		{
			get
			{
				return fieldOfViewWidth;
			}
			set
			{
				// The event only fires on an actual change, which prevents repeated notifications
				// when the handlers write back the same value.
				if (fieldOfViewWidth != value)
				{
					fieldOfViewWidth = value;
					onFieldOfViewWidthChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Gets/sets the measured field of view height.
		/// </summary>
		public double FieldOfViewHeight
		{
			get
			{
				return fieldOfViewHeight;
			}
			set
			{
				if (fieldOfViewHeight != value)
				{
					fieldOfViewHeight = value;
					onFieldOfViewHeightChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Gets the resulting pixel size in the camera X direction.
		/// </summary>
		public double ResultPixelSizeX
		{
			get
			{
				return resultPixelSizeX;
			}
		}
		/// <summary>
		/// Gets the resulting pixel size in the camera Y direction.
		/// </summary>
		public double ResultPixelSizeY
		{
			get
			{
				return resultPixelSizeY;
			}
		}
		/// <summary>
		/// Gets the type code for this function.
		/// </summary>
		public override short TypeCode
		{
			get
			{
				return CalibrationFieldOfViewTypeCode;
			}
		}
		/// <summary>
		/// Gets the parent.
		/// </summary>
		public override Program Program
		{
			get
			{
				// The calibration belongs to the sensor, not to one program, so it always reports
				// the currently active program.
				if (sensor != null)
					return sensor.ActiveProgram;
				return null;
			}
		}
		/// <summary>
		/// Gets a <see cref="FunctionContext"/> object for this function.
		/// </summary>
		public override FunctionContext Context
		{
			get
			{
				return new CalibrationFieldOfViewContext(this);
			}
		}
		/// <summary>
		/// Starts the calibration process.
		/// </summary>
		/// <returns>Returns whether the calibration started successfully.</returns>
		public override bool StartTestCycle()
		{
			if (sensor == null)
				return false;
			// This calls sensor.ActiveProgram without a null check; if no program is active, the
			// program.Commit call below throws.
			var program = sensor.ActiveProgram;
			// -- calibrate --
			double width = fieldOfViewWidth / sensor.CameraInfo.Size.Width;
			double height = fieldOfViewHeight / sensor.CameraInfo.Size.Height;

			// Writing the sensor multipliers raises the Changed handlers, which recompute the same
			// field of view, so no event fires.
			sensor.CalibrationMultiplyX = width;
			// The active program keeps the same value as its recommended calibration.
			program.RecommendedCalibrationMultiplyX = width;
			sensor.CalibrationMultiplyY = height;
			program.RecommendedCalibrationMultiplyY = height;
			// save in class members for the result value display
			resultPixelSizeX = width;
			resultPixelSizeY = height;
			// update calibration (image is maintained and will be updated on demand)
			sensor.Properties["Sensor.Core.Overlay"].Update(new OverlayValue(sensor.Image.Size));
			// commit calibrated sensor parameters to the channel
			sensor.Commit();
			// commit the modified program to the channel
			program.Commit();
			// notify calibration cycle completed
			CustomizedThread.SynchronizationContext.Post(PostCycleCompleted, new
				FunctionEventArgs(this));
			return true;
		}
		/// <summary>
		/// Informs the calibration about changes in <see cref="Sensor.Model.SensorGlobal.CalibrationMultiplyX"/>.
		/// </summary>
		protected virtual void CalibrationMultiplyX_Changed(object sender, EventArgs args)
		{
			if (sensor == null)
				return;
			var program = sensor.ActiveProgram;
			// The active program is read but not used; only the width is recomputed from the new
			// scale.
			FieldOfViewWidth = sensor.CameraInfo.Size.Width * sensor.CalibrationMultiplyX;
		}
		/// <summary>
		/// Informs the calibration about changes in <see cref="Sensor.Model.SensorGlobal.CalibrationMultiplyY"/>.
		/// </summary>
		protected virtual void CalibrationMultiplyY_Changed(object sender, EventArgs args)
		{
			if (sensor == null)
				return;
			var program = sensor.ActiveProgram;
			FieldOfViewHeight = sensor.CameraInfo.Size.Height * sensor.CalibrationMultiplyY;
		}
	}
}
