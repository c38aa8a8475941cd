using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;

using Foundation;
using Foundation.Collections;
using Foundation.IO;
using Foundation.Threading;

using Sensor.Core;
using Sensor.IO;
using Sensor.IO.Properties;
using Sensor.Properties;
using ModelTraceCode = Sensor.Model.ModelTrace.SourceEvent;

namespace Sensor.Model {
	/// <summary>
	/// An Program domain object. It contains a collection of Functions. Tracking can be selected.
	/// </summary>
	public class Program : Domain, IDomainResult {
		#region custom events

		/// <summary>
		/// Raised when Types modified.
		/// </summary>
		public event TypesRemovedEventHandler TypesRemoved;

		/// <summary>
		/// Raises the <see cref="TypesRemoved"/> event.
		/// </summary>
		/// <param name="args">The event data.</param>
		protected virtual void OnTypesRemoved(TypesRemovedEventArgs args) {
			if (TypesRemoved != null) TypesRemoved(this, args);
		}

		/// <summary>
		/// Raised when Types have changed.
		/// </summary>
		public event EventHandler TypesChanged;

		/// <summary>
		/// Raises the <see cref="TypesChanged"/> event.
		/// </summary>
		/// <param name="args">The event data.</param>
		protected virtual void OnTypesChanged(EventArgs args) {
			if (TypesChanged != null) TypesChanged(this, args);
		}

		/// <summary>
		/// Raised before a Function is added.
		/// </summary>
		public event EventHandler FunctionAdding;

		/// <summary>
		/// Raises the <see cref="FunctionAdding"/> event.
		/// </summary>
		/// <param name="args">The event data.</param>
		protected virtual void OnFunctionAdding(EventArgs args) {
			// Send runs the handlers synchronously on the current context and blocks until they
			// return. SynchronizationContext.Current must not be null on the calling thread, or
			// this throws.
			SynchronizationContext.Current.Send(state => {
				if(FunctionAdding != null) FunctionAdding(this, args);
			}, args);
		}

		/// <summary>
		/// Raised after a Function is added.
		/// </summary>
		public event FunctionEventHandler FunctionAdded;

		/// <summary>
		/// Raises the <see cref="FunctionAdded"/> event.
		/// </summary>
		/// <param name="args">The event data.</param>
		protected virtual void OnFunctionAdded(FunctionEventArgs args) {
			SynchronizationContext.Current.Send(state => {
				if(FunctionAdded != null) FunctionAdded(this, args);
			}, args);
		}

		/// <summary>
		/// Raised before a Function is removed.
		/// </summary>
		public event FunctionEventHandler FunctionRemoving;

		/// <summary>
		/// Raises the <see cref="FunctionRemoving"/> event.
		/// </summary>
		/// <param name="args">The event data.</param>
		protected virtual void OnFunctionRemoving(FunctionEventArgs args) {
			SynchronizationContext.Current.Send(state => {
				if(FunctionRemoving != null) FunctionRemoving(this, (FunctionEventArgs) state);
			}, args);
		}

		/// <summary>
		/// Raised after a Function is removed.
		/// </summary>
		public event FunctionEventHandler FunctionRemoved;

		/// <summary>
		/// Raises the <see cref="FunctionRemoved"/> event.
		/// </summary>
		/// <param name="args">The event data.</param>
		protected virtual void OnFunctionRemoved(FunctionEventArgs args) {
			SynchronizationContext.Current.Send(state => {
				if(FunctionRemoved != null) FunctionRemoved(this, (FunctionEventArgs) state);
			}, args);
		}

		/// <summary>
		/// Raised before tracking changes.
		/// </summary>
		public event FunctionEventHandler TrackingChanging;

		/// <summary>
		/// Raises the <see cref="Program.TrackingChanging"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnTrackingChanging(FunctionEventArgs e) {
			SynchronizationContext.Current.Send(state => {
				if(TrackingChanging != null) TrackingChanging(this, (FunctionEventArgs) state);
			}, e);
		}

		/// <summary>
		/// Raised after tracking has been changed.
		/// </summary>
		public event FunctionEventHandler TrackingChanged;

		/// <summary>
		/// Raises the <see cref="TrackingChanged"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnTrackingChanged(FunctionEventArgs e) {
			SynchronizationContext.Current.Send(state => {
				if(TrackingChanged != null) TrackingChanged(this, (FunctionEventArgs) state);
			}, e);
		}

		/// <summary>
		/// Raised before a sort cycle is started.
		/// </summary>
		public event EventHandler CycleStarted;

		/// <summary>
		/// Raises the <see cref="Program.CycleStarted"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnCycleStarted(EventArgs e) {
			// Runs on the customized context through PostCycleStarted, not on the thread that
			// reported the property change.
			ModelTrace.Source.TraceEvent(TraceEventType.Information, (int) ModelTraceCode.TestStarting,
				"{0}: Test is starting.", this);
			if(CycleStarted != null) CycleStarted(this, e);
		}

		/// <summary>
		/// Raised before pre-build is started.
		/// </summary>
		public event EventHandler PreBuildStarted;

		/// <summary>
		/// Raises the <see cref="Program.PreBuildStarted"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnPreBuildStarted(EventArgs e) {
			if(PreBuildStarted != null) PreBuildStarted(this, e);
		}

		/// <summary>
		/// Raised after the circular buffer size has changed.
		/// </summary>
		public event EventHandler CircularBufferSizeChanged;

		/// <summary>
		/// Raises the <see cref="Program.CircularBufferSizeChanged"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnCircularBufferSizeChanged(EventArgs e) {
			if(CircularBufferSizeChanged != null) CircularBufferSizeChanged(this, e);
		}

		/// <summary>
		/// Raised after a sort cycle is completed.
		/// </summary>
		public event EventHandler CycleCompleted;


		/// <summary>
		/// Raises the <see cref="Program.CycleCompleted"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnCycleCompleted(EventArgs e) {
			ModelTrace.Source.TraceEvent(TraceEventType.Information, 
				(int) ModelTraceCode.TestComplete,
				"{0}: Test complete. Result: {1}", this, Result ? "Good" : "Bad");
			if (CycleCompleted != null) CycleCompleted(this, e);
		}

		/// <summary>
		/// Occurs when a test cycle has completed.
		/// </summary>
		public event EventHandler CycleCompleted2;
		/// <summary>
		/// Raises the <see cref="E:CycleCompleted2"/> event.
		/// </summary>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected virtual void OnCycleCompleted2(EventArgs e) {
			ModelTrace.Source.TraceEvent(TraceEventType.Information,
				(int) ModelTraceCode.TestComplete,
				"{0}: Test complete. Result: {1}", this, Result ? "Good" : "Bad");
			if (CycleCompleted2 != null) CycleCompleted2(this, e);
		}

		/// <summary>
		/// Raised event when pre-build is completed.
		/// </summary>
		public event EventHandler PreBuildCompleted;

		/// <summary>
		/// Raises the <see cref="Program.PreBuildCompleted"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnPreBuildCompleted(EventArgs e) {
			if(PreBuildCompleted != null) PreBuildCompleted(this, e);
		}

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Program"/> class with the specified ID.
		/// </summary>
		/// <param name="key">The ID of the Sensor.Model program</param>
		/// <param name="parent">The sensor that owns the program.</param>
		public Program(short key, SensorGlobal parent)
			: base(key, parent) {
			watchDog = new ProgramWatchDog();
			// Commit is run on a pool thread so the watchdog's own thread is never blocked; that
			// thread first takes the shared synchronization context and cultures, which the event
			// raisers below rely on through SynchronizationContext.Current.
			watchDog.ModificationDetected += (sender, args) => ThreadPool.QueueUserWorkItem(state => {
				CustomizedThread.ApplySynchronizationContext();
				CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);
				IsModified = true;
				Commit();
			});
		}

		/// <summary>
		/// Initializes the specified program.
		/// </summary>
		/// <remarks>
		/// This overrides the <see cref="Domain"/> method.
		/// </remarks>
		public override void Initialize() {
			base.Initialize();

			// Local function objects are built from the key and type code lists that
			// base.Initialize has just loaded.
			foreach (FunctionReference info in AllFunctionsInfo) {
				FunctionFactory.ConstructFunction(info, this).Initialize();
			}

			// Defaults are filled in only for unset values: a buffer size below 1 becomes 100, an
			// empty format becomes "png", and a JPG quality of 0 becomes 75.
			if (CircularBufferSize < 1) CircularBufferSize = 100;
			if (ImageFormat == "") ImageFormat = "png";
			if (SavePictureJPGquality < 1) SavePictureJPGquality = 75;

			// Handlers are attached after the defaults are written, so those writes raise no cycle
			// or modification events.
			Properties["Sensor.Program.InCycle"].Updated += inCycleChanged;
			Properties["Sensor.Program.InPreBuild"].Updated += inPreBuildChanged;
			Properties["Sensor.Program.UI.DomainModified"].Updated += ProgramModified_Updated;

			// Watching starts last, once the functions and defaults exist, so the set-up itself is
			// not reported as a modification.
			watchDog.StartWatching(this);
		}

		#endregion

		#region shared members

		/// <summary>
		/// The is the key of the Tracking Function.
		/// </summary>
		public static short TrackingKey;

		#endregion

		#region public methods

		/// <summary>
		/// Starts the sort cycle.
		/// </summary>
		/// <returns><b>true</b> if the sort was started successfully.</returns>
		public virtual bool StartTestCycle() {
			// When a test is already running, nothing is sent and true is returned, though this
			// caller did not start it.
			if(!InCycle) {
				ModelTrace.Source.TraceEvent(TraceEventType.Information, (int) ModelTraceCode.TestStartingByUser,
					"{0}: Starting Test via user action.", this);
				// The flag is set before the request so a cycle that starts at once is already
				// seen as user-started; it is cleared again on failure, or by PostCycleCompleted.
				testStartedByMe = true;
				Response response = PerformRequest(new PerformTestRequest(ID));

				if(!response.IsDataValid) {
					ModelTrace.Source.TraceEvent(TraceEventType.Critical, (int) ModelTraceCode.TestStartError,
						"{0}: Could not start Test via user action. Communications error: 0x{1:X}", this, response.Status);
					testStartedByMe = false;
					return false;
				}
				else {
					if(((PerformTestResponse) response).ErrorCode != PerformTestResponse.Success) {
						ModelTrace.Source.TraceEvent(TraceEventType.Critical, (int) ModelTraceCode.TestStartError,
							"{0}: Could not start Test via user action. Request error: 0x{1:X}", this, ((PerformTestResponse) response).ErrorCode);
						testStartedByMe = false;
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Adds a function to the program.
		/// The default geometries are set and a "save" operation is performed.
		/// </summary>
		/// <param name="typeCode">The function type code.</param>
		/// <param name="name">The function name.</param>
		/// <param name="teachArea">A default Teach Area.</param>
		/// <param name="searchArea">A default Search Area.</param>
		/// <returns>The new Function.</returns>
		/// <remarks>
		/// By combining several scattered calls together, the possibility of a
		/// request error is reduced.
		/// </remarks>
		public Function AddFunction(short typeCode, string name,
			GeometryElement teachArea, GeometryElement searchArea) {

			// Raised before any request is sent, so listeners are notified even when the add later
			// fails and returns null; no matching FunctionAdded follows in that case.
			OnFunctionAdding(EventArgs.Empty);

			NewFunctionRequest request = new NewFunctionRequest(ID);
			request.FunctionName = name;
			request.FunctionTypeID = typeCode;

			ModelTrace.Source.TraceEvent(TraceEventType.Information, 
				(int) ModelTraceCode.ProgramAddingFunction,
				"{0}: Adding function: Name = \"{1}\" TypeCode = 0x{2:X}", this, name, typeCode);

			Response response = PerformRequest(request);
			if(!response.IsDataValid) {
				ModelTrace.Source.TraceEvent(TraceEventType.Critical, (int) ModelTraceCode.ProgramCouldNotAddFunction,
					"{0}: Could not add function. Communications error: 0x{1:X}", this, response.Status);
				return null;
			}
			else {
				if(((NewFunctionResponse) response).ErrorCode != NewFunctionResponse.Success) {
					ModelTrace.Source.TraceEvent(TraceEventType.Error, (int) ModelTraceCode.ProgramCouldNotAddFunction,
						"{0}: Could not add function. Request error: 0x{1:X}", this, ((NewFunctionResponse) response).ErrorCode);
					return null;
				}
			}

			// request accepted
			short key = ((NewFunctionResponse) response).FunctionID;
			Function newFunction;
			try {
				// The sensor has already created the function at this point. If the local type
				// code is unknown, the function is removed on the sensor again so the two sides
				// stay in step; the result of that remove request is not checked.
				newFunction = FunctionFactory.ConstructFunction(new FunctionReference(key, typeCode, false), this);
			} catch (InvalidTypeCodeException ex) {
				ModelTrace.Source.TraceEvent(TraceEventType.Critical, (int) ModelTraceCode.ProgramCouldNotAddFunction,
					"{0}: Could not add function to program. Attempting to recover. Exception: {1}", this, ex);

				// attempt to recover
				RemoveFunctionRequest remove = new RemoveFunctionRequest(ID);
				remove.FunctionID = key;
				PerformRequest(remove);

				return null;
			}
			newFunction.Initialize();
			// Both lists are marked stale before Update so the next read of AllFunctionsInfo sees
			// the new key and type code together.
			Properties["Sensor.Program.Functions.KeyList"].NeedsUpdate = true;
			Properties["Sensor.Program.Functions.TypeCodeList"].NeedsUpdate = true;
			Update();

			bool needsCommit = false;

			// try to apply circumscribing areas
			if((searchArea != null) && (newFunction.SearchArea != null)) {
				// Area type codes up to 4 are treated as interchangeable with one another, so a
				// default area of code 2 may replace one of code 4. Any higher code is applied
				// only when it matches the function's own area type exactly.
				if (((searchArea.TypeCode <= 4) && (newFunction.SearchArea.TypeCode <= 4)) ||
					(searchArea.TypeCode == newFunction.SearchArea.TypeCode)) {
					newFunction.SearchArea = searchArea;
					needsCommit = true;
				}
			}
			if((teachArea != null) && (newFunction.TeachArea != null)) {
				if (((teachArea.TypeCode <= 4) && (newFunction.TeachArea.TypeCode <= 4)) ||
					(teachArea.TypeCode == newFunction.TeachArea.TypeCode)) {
					newFunction.TeachArea = teachArea;
					needsCommit = true;
				}
			}
			// One commit covers both areas, and it happens only when at least one area was
			// actually replaced.
			if(needsCommit) newFunction.Commit();

			OnFunctionAdded(new FunctionEventArgs(newFunction));
			// The program is committed after listeners have seen the new function, so handlers run
			// against the uncommitted state.
			Commit();
			return newFunction;
		}

		/// <summary>
		/// Removes the specified function from this program, notifies the Sensor, 
		/// and disposes the object.
		/// </summary>
		/// <param name="child">The Function to remove.</param>
		/// <returns><b>true</b>, if the child was removed; otherwise, false.</returns>
		public bool RemoveFunction(Function child) {
			if(child == null) throw new ArgumentNullException("child");
			if(child.Parent != this) 
				throw new ArgumentException(Resources.FunctionDoesNotBelongToProgram, "child");

			ModelTrace.Source.TraceEvent(TraceEventType.Information, (int) ModelTraceCode.ProgramRemovingFunction,
				"{0}: Removing function: {1}", this, child);

			// Removing is raised before the request, so a listener sees it even when the sensor
			// refuses and the method returns false.
			OnFunctionRemoving(new FunctionEventArgs(child));

			RemoveFunctionRequest request = new RemoveFunctionRequest(ID);
			request.FunctionID = child.Key;

			Response response = PerformRequest(request);
			if(!response.IsDataValid) {
				ModelTrace.Source.TraceEvent(TraceEventType.Critical, (int) ModelTraceCode.ProgramCouldNotRemoveFunction,
					"{0}: Could not remove function. Communications error: 0x{1:X}", this, response.Status);
				return false;
			}
			else {
				if(((RemoveFunctionResponse) response).ErrorCode != RemoveFunctionResponse.Success) {
					ModelTrace.Source.TraceEvent(TraceEventType.Critical, (int) ModelTraceCode.ProgramCouldNotRemoveFunction,
						"{0}: Could not remove function. Request error: 0x{1:X}", this, ((RemoveFunctionResponse) response).ErrorCode);
					return false;
				}
			}

			// request accepted
			Children.Remove(child);
			Properties["Sensor.Program.Functions.KeyList"].NeedsUpdate = true;
			Properties["Sensor.Program.Functions.TypeCodeList"].NeedsUpdate = true;
			Update();

			OnFunctionRemoved(new FunctionEventArgs(child));
			((IDisposable)child).Dispose();

			Commit();
			return true;
		}

		/// <summary>
		/// Gets a function from this program by the specified key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>The Function, or null if no Function has the specified key.</returns>
		public Function GetFunctionByKey(short key) {
			foreach (Domain child in Children) {
				if(child.Key == key) return child as Function;
			}
			return null;
		}

		/// <summary>
		/// Informs the program that some types may have changed.
		/// </summary>
		public void ReportTypesRemoved(Dictionary<int, int> typeChanges) {
			if (typeChanges.Count > 0) {
				OnTypesRemoved(new TypesRemovedEventArgs(typeChanges));
			}
		}

		/// <summary>
		/// Informs the program that some types may have changed.
		/// </summary>
		public void ReportTypesChanged() {
			OnTypesChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Performs auto-shuttering
		/// </summary>
		public void AutoShutter() {
			AutoShutterRequest request = new AutoShutterRequest(ID);
			PerformRequest(request);

			Properties["Sensor.Program.ImagingSensor.Shutter"].NeedsUpdate = true;
			Update();

			Parent.Properties["Sensor.Core.ImagingSensor.Shutter"].NeedsUpdate = true;
			Parent.Update();
		}

		/// <summary>
		/// Sets the type of the tracking function. Removes any existing tracking function.
		/// </summary>
		/// <param name="functionType">Type of the tracking function (must be a tracking type or "zero tracking").</param>
		/// <returns><b>true</b>, if the operation succeeded.</returns>
		/// <remarks>
		/// This operation is only valid if tracking is not enabled.
		/// </remarks>
		public bool SetTracking(short functionType) {
			// check for zero tracking override
			if ((TrackingFunction == null) && (functionType == global::Sensor.Model.Functions.ZeroTracking.ZeroTrackingTypeCode)) {
				return false;
			}

			// check for no change
			if ((TrackingFunction != null) && (TrackingFunction.TypeCode == functionType)) {
				return false;
			}

			// The request reuses the fixed TrackingKey, so the sensor replaces the tracking
			// function in place instead of adding a second one.
			NewFunctionRequest request = new NewFunctionRequest(ID);

			// inform
			OnTrackingChanging(new FunctionEventArgs(TrackingFunction));

			request.FunctionID = TrackingKey;
			request.FunctionName = Resources.TrackingFunctionName;
			request.FunctionTypeID = functionType;

			Response response = PerformRequest(request);
			bool accepted = false;

			if(response.IsDataValid) {
				if(((NewFunctionResponse) response).ErrorCode == NewFunctionResponse.Success) {
					accepted = true;
					Properties["Sensor.Program.Functions.KeyList"].NeedsUpdate = true;
					Properties["Sensor.Program.Functions.TypeCodeList"].NeedsUpdate = true;
					Properties["Sensor.Program.Tracking.Position"].NeedsUpdate = true;

					// The old local object is dropped only after the sensor accepted the new type,
					// so a failed request leaves the previous tracking function in place.
					if(TrackingFunction != null) {
						Function f = TrackingFunction;
						Children.Remove(f);
						((IDisposable)f).Dispose();
					}

					Update();
					FunctionFactory.ConstructFunction(new FunctionReference(TrackingKey, 
						request.FunctionTypeID, true), this).Initialize();
				}
			}

			// Changed and Commit run even when the request failed; the event then carries the
			// unchanged tracking function.
			OnTrackingChanged(new FunctionEventArgs(TrackingFunction));
			Commit();
			return accepted;
		}

		#endregion

		#region public properties

		/// <summary>
		/// Indicates if the Sensor is currently running a test, initiated by the current user.
		/// </summary>
		public bool TestStartedByMe {
			get { return testStartedByMe; }
		}

		/// <summary>
		/// Indicates if the Sensor is currently running a test.
		/// </summary>
		/// <remarks>
		/// This flag indicates that a test is running, regardless of who started it.
		/// </remarks>
		public bool InCycle {
			get { return BoolConverter.ToBool(Properties["Sensor.Program.InCycle"].ValueAsInt32); }
		}

		/// <summary>
		/// Indicates if the Sensor is currently running a pre-build operation.
		/// </summary>
		public bool InPreBuild {
			get { return BoolConverter.ToBool(Properties["Sensor.Program.InPreBuild"].ValueAsInt32); }
		}

		/// <summary>
		/// Gets and sets the name of the program.
		/// </summary>
		public override string Name {
			get {
				string name = Properties["Sensor.Program.Name"].ValueAsString;
				if(string.IsNullOrEmpty(name)) name = Resources.UntitledProgramName;
				return name; }
			set {
				Properties["Sensor.Program.Name"].Value = new StringValue(value);
			}
		}

		/// <summary>
		/// Gets the "sort" value for the current test result.
		/// </summary>
		public int Sort {
			get { return Properties["Sensor.Program.Result.Sort"].ValueAsInt32; }
		}

		/// <summary>
		/// Gets, in milliseconds, how long it took to complete the most recent test.
		/// </summary>
		public int CycleTime {
			get { return Properties["Sensor.Program.Result.CycleTime"].ValueAsInt32; }
		}

		/// <summary>
		/// An internal number that changes as the program is modified.
		/// </summary>
		public int Version {
			get { return Properties["Sensor.Program.Version.Creator"].ValueAsInt32; }
		}

		/// <summary>
		/// Returns the result circular buffer size of the program.
		/// </summary>
		public int CircularBufferSize {
			get { return Properties["Sensor.Program.IO.Sort.CircularBufferSize"].ValueAsInt32; }
			set {
				// The event is raised only on a real change; the same comparison keeps Initialize
				// from raising it when the size is already at least 1.
				if(Properties["Sensor.Program.IO.Sort.CircularBufferSize"].ValueAsInt32 != value) {
					Properties["Sensor.Program.IO.Sort.CircularBufferSize"].Value = new Int32Value(value);
					OnCircularBufferSizeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Returns the result image format of the program.
		/// </summary>
		public string ImageFormat {
			get { return Properties["Sensor.Program.IO.Sort.PictureFormat"].ValueAsString; }
			set { Properties["Sensor.Program.IO.Sort.PictureFormat"].Value = new StringValue(value); }
		}

		/// <summary>
		/// Gets and sets the value of the program's Shutter property.
		/// </summary>
		public int Shutter {
			get { return Properties["Sensor.Program.ImagingSensor.Shutter"].ValueAsInt32; }
			set { Properties["Sensor.Program.ImagingSensor.Shutter"].Value = new Int32Value(value); }
		}

		/// <summary>
		/// Gets or sets a value that describes the program's Lighting Mode.
		/// </summary>
		/// <remarks>This value determines how Adaptive Sense will control the built-in LEDs on iVT sensors.</remarks>
		public LightingMode LightingMode {
			get { return (LightingMode) Properties["Sensor.Program.ImagingSensor.LightingMode"].ValueAsInt32; }
			set { Properties["Sensor.Program.ImagingSensor.LightingMode"].ValueAsInt32 = (int)value; }
		}

		/// <summary>
		/// Gets and sets the number of items.
		/// </summary>
		public int SortCount {
			get { return Properties["Sensor.Program.IO.Sort.ValidCount"].ValueAsInt32; }
			set { Properties["Sensor.Program.IO.Sort.ValidCount"].Value = new Int32Value(value); }
		}

		/// <summary>
		/// Gets the bit patterns. Only items up to the <see cref="SortCount"/> are valid.
		/// </summary>
		/// <value>The bit patterns.</value>
		public int[] SortBitPatterns {
			get {
				int[] result = Properties["Sensor.Program.IO.Sort.BitPatternList"].ValueAsInt32Array;
				// The result always has exactly SortCount entries: stored values are cut off past
				// that count and padded with zero when too few. With SortCount 4 and a stored list
				// of 2, the result is [a, b, 0, 0].
				int[] completeResult = new int[SortCount];

				for (int i = 0; i < SortCount; i++) {
					if(i < result.Length) 
						completeResult[i] = result[i];
					else
						completeResult[i] = 0;
				}

				return completeResult;
			}
			set {
				// The written array is likewise fitted to SortCount, so extra input entries are
				// dropped and missing ones are written as zero.
				int[] completeValue = new int[SortCount];

				for (int i = 0; i < SortCount; i++) {
					if (i < value.Length)
						completeValue[i] = value[i];
					else
						completeValue[i] = 0;
				}
				Properties["Sensor.Program.IO.Sort.BitPatternList"].Value = new Int32ArrayValue(completeValue);
			}
		}

		/// <summary>
		/// Gets the analog values.  Only items up to the <see cref="SortCount"/> are valid.
		/// </summary>
		/// <value>The analog values.</value>
		public int[] SortAnalogValues {
			get {
				int[] result = Properties["Sensor.Program.IO.Sort.AnalogValueList"].ValueAsInt32Array;
				int[] completeResult = new int[SortCount];

				for (int i = 0; i < SortCount; i++) {
					if(i < result.Length) 
						completeResult[i] = result[i];
					else
						completeResult[i] = Sensor.AnalogOutputMinimum;
				}

				return completeResult;
			}
			set {
				int[] completeValue = new int[SortCount];

				for (int i = 0; i < SortCount; i++) {
					if (i < value.Length)
						completeValue[i] = value[i];
					else
						completeValue[i] = Sensor.AnalogOutputMinimum;
				}
				Properties["Sensor.Program.IO.Sort.AnalogValueList"].Value = new Int32ArrayValue(completeValue);
			}
		}

		/// <summary>
		/// Gets the save result value.  Only items up to the <see cref="SortCount"/> are valid.
		/// </summary>
		public bool[] SortSaveResults {
			get {
				int[] result = Properties["Sensor.Program.IO.Sort.SaveResultsList"].ValueAsInt32Array;
				bool[] completeResult = new bool[SortCount];

				for (int i = 0; i < SortCount; i++) {
					if(i < result.Length) 
						completeResult[i] = (result[i] != 0);
					else
						completeResult[i] = false;
				}

				return completeResult;
			}
			set {
				int[] completeValue = new int[SortCount];

				for (int i = 0; i < SortCount; i++) {
					if (i < value.Length)
						completeValue[i] = value[i] ? 1 : 0;
					else
						completeValue[i] = 0;
				}
				Properties["Sensor.Program.IO.Sort.SaveResultsList"].Value = new Int32ArrayValue(completeValue);
			}
		}

		/// <summary>
		/// Gets the save image value. Only items up to the <see cref="SortCount"/> are valid.
		/// </summary>
		public bool[] SortSaveImage {
			get {
				int[] result = Properties["Sensor.Program.IO.Sort.SavePictureList"].ValueAsInt32Array;
				bool[] completeResult = new bool[SortCount];

				for (int i = 0; i < SortCount; i++) {
					if(i < result.Length) 
						completeResult[i] = (result[i] != 0);
					else
						completeResult[i] = false;
				}

				return completeResult;
			}
			set {
				int[] completeValue = new int[SortCount];

				for (int i = 0; i < SortCount; i++) {
					if (i < value.Length)
						completeValue[i] = value[i] ? 1 : 0;
					else
						completeValue[i] = 0;
				}
				Properties["Sensor.Program.IO.Sort.SavePictureList"].Value = new Int32ArrayValue(completeValue);
			}
		}

		/// <summary>
		/// Gets the result of the current test. This is <b>true</b> if the program passed.
		/// </summary>
		public bool Result {
			// A stored total of zero means pass; every other value means fail.
			get { return Properties["Sensor.Program.Result.Total"].ValueAsInt32 == 0; }
		}

		/// <summary>
		/// Gets the tracking position.
		/// </summary>
		public Position TrackingPosition {
			get { return ((PositionValue) Properties["Sensor.Program.Tracking.Position"].Value).Value; }
		}

		/// <summary>
		/// Gets the Adaptive Sense that owns this object.
		/// </summary>
		/// <seealso cref="Domain.Parent"/>
		public SensorGlobal Sensor {
			get { return Parent as SensorGlobal; }
		}

		/// <summary>
		/// Returns a list of all function info.
		/// </summary>
		protected internal IList<FunctionReference> AllFunctionsInfo {
			get {
				IList<FunctionReference> infos = new List<FunctionReference>();
				int[] typeCodes = Properties["Sensor.Program.Functions.TypeCodeList"].ValueAsInt32Array;
				int[] keys = Properties["Sensor.Program.Functions.KeyList"].ValueAsInt32Array;

				// Keys and type codes are paired by index, so the type code list must be at least
				// as long as the key list or the cast reads past its end.
				for (int i = 0; i < keys.Length; i++) {
					infos.Add(new FunctionReference((short) keys[i], (short) typeCodes[i],
						keys[i] == TrackingKey));
				}

				return infos;
			}
		}

		/// <summary>
		/// Gets a list of all user functions in the Program. The tracking function is not 
		/// included in this list.
		/// </summary>
		/// <seealso cref="TrackingFunction"/>
		/// <seealso cref="FunctionsWithTracking"/>
		/// <seealso cref="AllFunctions"/>
		public IList<Function> Functions {
			get {
				IList<Function> result = new List<Function>();

				foreach (Domain child in Children) {
					// Every child is assumed to be a Function; any other child type gives a null
					// here and a NullReferenceException.
					if(!(child as Function).IsTracking)
						result.Add(child as Function);
				}

				return result;
			}
		}

		/// <summary>
		/// Returns a list of all user functions, including the tracking function.
		/// </summary>
		/// <seealso cref="TrackingFunction"/>
		/// <seealso cref="Functions"/>
		/// <seealso cref="FunctionsWithTracking"/>
		public IList<Function> AllFunctions {
			get {
				IList<Function> result = new List<Function>();
				// Functions builds a new list each time, so inserting the tracking function does
				// not change any list handed out earlier.
				result = Functions;
				// Unlike FunctionsWithTracking, this also includes a zero tracking function,
				// always at index 0.
				if(TrackingFunction != null)
					result.Insert(0, TrackingFunction);

				return result;
			}
		}

		/// <summary>
		/// Returns a list of functions. The tracking function is included only if 
		/// one is configured.
		/// </summary>
		/// <seealso cref="TrackingFunction"/>
		/// <seealso cref="Functions"/>
		/// <seealso cref="AllFunctions"/>
		public IList<Function> FunctionsWithTracking {
			get {
				IList<Function> result = new List<Function>();
				result = Functions;
				if(HasTrackingFunction)
					result.Insert(0, TrackingFunction);

				return result;
			}
		}

		/// <summary>
		/// Returns the tracking function.
		/// </summary>
		public Function TrackingFunction {
			get { return Children.Find(TrackingKey) as Function; }
		}

		/// <summary>
		/// Returns true if a tracking function is configured; otherwise false.
		/// </summary>
		public bool HasTrackingFunction {
			get { 
				// A zero tracking function is present as a child but does not count as configured
				// tracking.
				if(!Children.ContainsKey(TrackingKey))
					return false;

				return (TrackingFunction.TypeCode != global::Sensor.Model.Functions.ZeroTracking.ZeroTrackingTypeCode); 
			}
		}

		/// <summary>
		/// Gets and sets the modified flag.
		/// </summary>
		/// <remarks>
		/// This flag is used internally, and should not be used during normal operations.
		/// The program is responsible for maintaining this value.
		/// </remarks>
		public override bool IsModified {
			get { return BoolConverter.ToBool(Properties["Sensor.Program.UI.DomainModified"].ValueAsInt32); }
			set {
				// Writes and events happen only on a real change, so setting the same value twice
				// does not raise a second event.
				if(IsModified != value) {
					Properties["Sensor.Program.UI.DomainModified"].Value = new Int32Value(BoolConverter.ToInt32(value));
					OnModificationStateChanged(new DomainModificationEventArgs(value));
				}
			}
		}

		/// <summary>
		/// Gets and sets the JPG result image quality.
		/// </summary>
		public byte SavePictureJPGquality {
			// Only the low byte of the stored value is kept, so a stored 300 reads as 44.
			get { return (byte) Properties["Sensor.Program.IO.Sort.SavePicture.jpgQuality"].ValueAsInt32; }
			set { Properties["Sensor.Program.IO.Sort.SavePicture.jpgQuality"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets and sets if values from the execution of later functions (+20K) results should be passed to
		/// an external device.
		/// </summary>
		public bool SendValues {
			get { return BoolConverter.ToBool(Properties["Sensor.Program.IO.Process.SendValues"].ValueAsInt32); }
			set { Properties["Sensor.Program.IO.Process.SendValues"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
		}

		/// <summary>
		/// Gets and sets the recommended calibration mode as specified by the calibration wizard.
		/// </summary>
		public int RecommendedCalibrationMode {
			get { return Properties["Sensor.Program.Calibration.Recommended.Mode"].ValueAsInt32; }
			set { Properties["Sensor.Program.Calibration.Recommended.Mode"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets and sets the recommended calibration Offset X as specified by the calibration wizard.
		/// </summary>
		public int RecommendedCalibrationOffsetX {
			get { return Properties["Sensor.Program.Calibration.Recommended.Offset.X"].ValueAsInt32; }
			set { Properties["Sensor.Program.Calibration.Recommended.Offset.X"].ValueAsInt32 = value; }
		}
		/// <summary>
		/// Gets and sets the recommended calibration Offset Y as specified by the calibration wizard.
		/// </summary>
		public int RecommendedCalibrationOffsetY {
			get { return Properties["Sensor.Program.Calibration.Recommended.Offset.Y"].ValueAsInt32; }
			set { Properties["Sensor.Program.Calibration.Recommended.Offset.Y"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets and sets the recommended calibration Multiply X as specified by the calibration wizard.
		/// </summary>
		public double RecommendedCalibrationMultiplyX {
			get { return Properties["Sensor.Program.Calibration.Recommended.Multiply.X"].ValueAsDouble; }
			set { Properties["Sensor.Program.Calibration.Recommended.Multiply.X"].ValueAsDouble = value; }
		}
		/// <summary>
		/// Gets and sets the recommended calibration Multiply Y as specified by the calibration wizard.
		/// </summary>
		public double RecommendedCalibrationMultiplyY {
			get { return Properties["Sensor.Program.Calibration.Recommended.Multiply.Y"].ValueAsDouble; }
			set { Properties["Sensor.Program.Calibration.Recommended.Multiply.Y"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets and sets the register mapping as specified by the "Results" Fieldbus function.
		/// </summary>
		public int[,] FieldbusRegisterMapping {
			get {
				return Properties["Sensor.Program.Fieldbus.RegisterMapping"].ValueAsInt32TupleArray;
			}
			set {
				Properties["Sensor.Program.Fieldbus.RegisterMapping"].ValueAsInt32TupleArray = value;
			}
		}

		/// <summary>
		/// Gets and sets the "Active Lighting Mask" used to determine the Process Result.
		/// </summary>
		public int ActiveLightingMask {
			get { return Properties["Sensor.Program.IO.DigitalOutput.ActiveLightingMask"].ValueAsInt32; }
			set { Properties["Sensor.Program.IO.DigitalOutput.ActiveLightingMask"].Value = new Int32Value(value); }
		}

		#endregion

		#region private members

		private ProgramWatchDog watchDog;
		private bool testStartedByMe;

		#region event handlers

		protected void PostCycleStarted(object args) {
			OnCycleStarted(args as EventArgs);
		}

		protected void PostPreBuildStarted(object args) {
			OnPreBuildStarted(args as EventArgs);
		}
		
		/// <summary>
		/// Handlers are posted instead of sent, so property update processing does not wait for
		/// cycle listeners.
		/// </summary>
		protected void inCycleChanged(object sender, EventArgs args) {
			if(InCycle)
				CustomizedThread.SynchronizationContext.Post(PostCycleStarted, EventArgs.Empty);
			else
				CustomizedThread.SynchronizationContext.Post(PostCycleCompleted, EventArgs.Empty);
		}

		protected void inPreBuildChanged(object sender, EventArgs args) {
			if(InPreBuild)
				CustomizedThread.SynchronizationContext.Post(PostPreBuildStarted, EventArgs.Empty);
			else
				CustomizedThread.SynchronizationContext.Post(PostPreBuildCompleted, EventArgs.Empty);
		}

		protected void PostCycleCompleted(object args) {

			// Each completed cycle clears TeachWithoutTest on the tracking function, if one
			// exists, before listeners are told.
			if (TrackingFunction != null) { 
				TrackingFunction.TeachWithoutTest = false; 
			}

			OnCycleCompleted(args as EventArgs);
			OnCycleCompleted2(args as EventArgs);

			// Cleared after both completion events so handlers can still read TestStartedByMe for
			// the finished cycle.
			testStartedByMe = false;
		}

		protected void PostPreBuildCompleted(object args) {
			OnPreBuildCompleted(args as EventArgs);
		}

		protected void ProgramModified_Updated(object sender, EventArgs e) {
			// Raised on every update of the flag from the sensor, even when the value did not
			// change, unlike the IsModified setter.
			OnModificationStateChanged(new DomainModificationEventArgs(IsModified));
		}

		#endregion

		/// <summary>
		/// Enumerates and registers the properties for this program.
		/// </summary>
		protected override void DeclareProperties() {
			DeclareProperty(new Core.Property(32, "Sensor.Program.InCycle",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(33, "Sensor.Program.Result.Total",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(34, "Sensor.Program.Result.Sort",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(35, "Sensor.Program.Result.CycleTime",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(48, "Sensor.Program.InPreBuild",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(4097, "Sensor.Program.Version.Creator",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(4112, "Sensor.Program.Functions.KeyList",
					Int32ArrayValue.Int32ArrayTypeCode));
			DeclareProperty(new Core.Property(4113, "Sensor.Program.Functions.TypeCodeList",
					Int32ArrayValue.Int32ArrayTypeCode));
			DeclareProperty(new Core.Property(12288, "Sensor.Program.IO.Sort.SavePictureList",
					Int32ArrayValue.Int32ArrayTypeCode));
			DeclareProperty(new Core.Property(12289, "Sensor.Program.IO.Sort.PictureFormat",
					StringValue.StringTypeCode));
			DeclareProperty(new Core.Property(12290, "Sensor.Program.IO.Sort.CircularBufferSize",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(12292, "Sensor.Program.IO.Sort.SavePicture.jpgQuality",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(12293, "Sensor.Program.IO.Sort.SaveResultsList",
					Int32ArrayValue.Int32ArrayTypeCode));
			DeclareProperty(new Core.Property(16384, "Sensor.Program.Name",
					StringValue.StringTypeCode));
			DeclareProperty(new Core.Property(16416, "Sensor.Program.UI.DomainModified",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(20496, "Sensor.Program.ImagingSensor.Shutter",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(20497, "Sensor.Program.ImagingSensor.LightingMode",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(20498, "Sensor.Program.IO.DigitalOutput.ActiveLightingMask",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(20528, "Sensor.Program.IO.Sort.ValidCount",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(20529, "Sensor.Program.IO.Sort.BitPatternList",
					Int32ArrayValue.Int32ArrayTypeCode));
			DeclareProperty(new Core.Property(20530, "Sensor.Program.IO.Sort.AnalogValueList",
					Int32ArrayValue.Int32ArrayTypeCode));
			DeclareProperty(new Core.Property(20538, "Sensor.Program.IO.Process.SendValues",
					Int32Value.Int32TypeCode));
			// The position property alone is declared with the extra false argument.
			DeclareProperty(new Core.Property(20544, "Sensor.Program.Tracking.Position",
					PositionValue.PositionTypeCode, false));
			DeclareProperty(new Core.Property(20560, "Sensor.Program.Calibration.Recommended.Mode",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(20561, "Sensor.Program.Calibration.Recommended.Offset.X",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(20562, "Sensor.Program.Calibration.Recommended.Offset.Y",
					Int32Value.Int32TypeCode));
			DeclareProperty(new Core.Property(20563, "Sensor.Program.Calibration.Recommended.Multiply.X",
					DoubleValue.DoubleTypeCode));
			DeclareProperty(new Core.Property(20564, "Sensor.Program.Calibration.Recommended.Multiply.Y",
					DoubleValue.DoubleTypeCode));
			DeclareProperty(new Core.Property(20592, "Sensor.Program.Fieldbus.RegisterMapping",
					Int32TupleArrayValue.Int32TupleArrayTypeCode));
		}
		#endregion
	}
}
