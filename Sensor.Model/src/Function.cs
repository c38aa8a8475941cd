using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using Foundation;
using Foundation.Threading;
using Sensor.Core;
using Sensor.IO;
using Sensor.IO.Properties;

namespace Sensor.Model {
    /// <summary>
    /// Base class for all Functions.
    /// </summary>
    public abstract class Function : Domain, IDomainResult {

        #region Fields

        /// <summary>
        /// Detect changes in this functions properties.
        /// </summary>
        Sensor.Core.DomainPropertyWatchDog<Function> watchDog;

        /// <summary>
        /// Remember whether a test cycle was started by this class.
        /// </summary>
        bool testStartedByMe;

        /// <summary>
        /// Remember who has created this function.
        /// </summary>
        FunctionBuilder builder;

        /// <summary>
        /// If true, the function shall teach without testing.
        /// Usually we shall done a test before teaching and the teaching is only done, if the function has a good result.
        /// By not accepting bad images as teaching, the user is supported in having good teach images.
        /// A function might ignore this field.
        /// If a function ignores it, it must consumes the value on cycle complete.
        /// </summary>
        protected bool teachWithoutTest;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a function object.
        /// Needed for Object.Clone()
        /// </summary>
        public Function() {
            // This path only declares properties. The builder and the watch dog stay unset, so
            // Builder and TypeName return nothing useful for an object created here.
            this.DeclareProperties();
        }

        /// <summary>
        /// We are constructing a function that will be used.
        /// We need more initialization steps because this object will be used by the framework later.
        /// </summary>
        /// <param name="key">The key to use for this function. All functions have a unique key.</param>
        /// <param name="parent">The class that is managing this function.</param>
        /// <param name="builder">The builder that provides extra services for the function.</param>
        protected Function(short key, Program parent, FunctionBuilder builder)
            : base(key, parent) {
            // TypeName reads from this builder, so a function built with a null builder fails on
            // that property.
            this.builder = builder;

            // Register for any changes in this function.
            // Whenever a change occurs, we mark the function as modified.
            watchDog = new DomainPropertyWatchDog<Function>();
            // Every change the watch dog detects marks the function as modified and commits it.
            // Because the IsModified setter writes only on a real change, repeated modifications
            // raise ModificationStateChanged only once.
            watchDog.ModificationDetected += delegate(object sender, EventArgs args) {
                IsModified = true;
                Commit();
            };
        }
        #endregion

        #region Function event/interface

        /// <summary>
        /// A function cycle has been started.
        /// The function has not yet started preparing the cycle (in C++ classes).
        /// We use this device to buffer and then update the GUI to show running function.
        /// This event does not indicate the start of buffering, but that the cycle has started.
        /// If you need to start some activity on the GUI when the cycle started, use this event.
        /// </summary>
        public event FunctionEventHandler PreBuildStarted;
        protected virtual void OnPreBuildStarted(FunctionEventArgs e) {
            // Raised via PostPreBuildStarted when InPreBuild becomes true.
            if (PreBuildStarted != null) PreBuildStarted(this, e);
        }

        /// <summary>
        /// The function registers it's parameters in a buffer.
        /// This processing only takes place, when a status update is taking place.
        /// We must buffer the parameters in this phase, because the status updates
        /// will overwrite the parameters we are registering.
        /// The operations of preparing the cycle will block, until the buffering is complete.
        /// But the sensor might start processing, when this is done.
        /// If you are sending parameters before a cycle and they must not be overwritten by
        /// StatusUpdates you must register an event handler for this event and transmit possibly changing parameters
        /// after the this event is received.
        /// </summary>
        public event FunctionEventHandler PreBuildCompleted;
        protected virtual void OnPreBuildCompleted(FunctionEventArgs e) {
            // Raised via PostPreBuildCompleted when InPreBuild becomes false.
            if (PreBuildCompleted != null) PreBuildCompleted(this, e);
        }

        /// <summary>
        /// A function cycle has been started.
        /// The function has completed some buffering tasks before starting the cycle.
        /// From here on, parameters can change again from the sensor.
        /// This means that you can not do a sensor upload anymore, "because the sensor might be actually running".
        /// </summary>
        public event FunctionEventHandler CycleStarted;
        protected virtual void OnCycleStarted(FunctionEventArgs e) {
            // Raised via PostCycleStarted when InCycle becomes true.
            if (CycleStarted != null) CycleStarted(this, e);
        }

        /// <summary>
        /// A function cycle has been completed.
        /// </summary>
        public event FunctionEventHandler CycleCompleted;
        protected virtual void OnCycleCompleted(FunctionEventArgs e) {
            // Result is read at the time the event is raised, so the trace shows the total result
            // present when the cycle completes.
            ModelTrace.Source.TraceEvent(TraceEventType.Information, 16, "{0}: Test complete. Result: {1}", this, Result ? "Good" : "Bad");
            if (CycleCompleted != null) CycleCompleted(this, e);
        }

        /// <summary>
        /// The name of this function has changed.
        /// </summary>
        public event EventHandler NameChanged;
        protected virtual void OnNameChanged(EventArgs args) {
            // Send runs the handler synchronously on the current thread's synchronization context.
            // The arguments are passed through as state and cast back.
            SynchronizationContext.Current.Send(delegate(object state) {
                if (NameChanged != null) NameChanged(this, state as EventArgs);
            }, args);
        }

        /// <summary>
        /// The process results have changed.
        /// </summary>
        public event EventHandler ProcessResultsChanged;
        protected virtual void OnProcessResultsChanged(EventArgs args) {
            // Same pattern as OnNameChanged: subscribers run synchronously via Send before this
            // method returns.
            SynchronizationContext.Current.Send(delegate(object state) {
                if (ProcessResultsChanged != null) ProcessResultsChanged(this, state as EventArgs);
            }, args);
        }
        #endregion

        #region Public Operations

        /// <summary>
        /// Causes a cycle to run on this function, just like it is triggered externally.
        /// The function will acquire an image and make a complete cycle.
        /// Be prepared to process results.
        /// </summary>
        /// <returns>Returns false, if an error occured while starting the cycle.</returns>
        /// <remarks>
        /// We can not handle InCycle because we need to support both, functions with production cycle
        /// and functions with random cycles.
        /// </remarks>
        public virtual bool StartTestCycle() {
            // While a cycle is already running, no test is requested and true is returned, so the
            // running cycle counts as a successful start.
            if (!InCycle) {
                ModelTrace.Source.TraceEvent(TraceEventType.Information, 15, "{0}: Starting function test via user action.", this);

                // The flag is set before the request is sent and is cleared only by
                // PostCycleCompleted. Each failed start below must therefore reset it, or it would
                // stay set until some later cycle completes.
                testStartedByMe = true;
                Response response = PerformRequest(new PerformTestRequest(ID));
                if (!response.IsDataValid) {
                    ModelTrace.Source.TraceEvent(TraceEventType.Critical, 40, "{0}: Could not start function test. Communications error: 0x{1:X}", this, response.Status);
                    testStartedByMe = false;
                    return false;
                }

                var typedResponse = response as PerformTestResponse;
                // A start can fail in two ways: the transport reports invalid data, or the device
                // answers with an error code. Both are logged with the same event id and return
                // false.
                if (typedResponse.ErrorCode != PerformTestResponse.Success) {
                    ModelTrace.Source.TraceEvent(TraceEventType.Critical, 40, "{0}: Could not start function test. Request error: 0x{1:X}", this, typedResponse.ErrorCode);
                    testStartedByMe = false;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Causes the underlying function implementation to determine the parameters.
        /// </summary>
        /// <remarks>
        /// Currently only some C++ functions support the parameter determination.
        /// For those functions we can not specify the parameter to be determined.
        /// </remarks>
        public virtual void DetermineParameters() {
            ModelTrace.Source.TraceEvent(TraceEventType.Information, 25, "{0}: Device will determine parameters.", this);

            var response = PerformRequest(new DetermineParametersRequest(ID));
            if (response.IsDataValid) {
                var typedResponse = response as DetermineParametersResponse;
                if (typedResponse.ErrorCode == DetermineParametersResponse.Success) {
                    // Notify the client models, that the property has changed.
                    foreach (var propertyCode in typedResponse.Affected) {
                        // Affected codes that this function has not declared are skipped. The
                        // declared ones are marked so that the following Update reads them again.
                        if (this.Properties.ContainsKey(propertyCode)) {
                            this.Properties[propertyCode].NeedsUpdate = true;
                        }
                    }
                    // Update runs only after all affected properties have been marked, so that it
                    // picks up every changed value in one pass.
                    Update();
                }
            }
        }

        /// <summary>
        /// Causes the underlying function implementation to determine the histogram.
        /// </summary>
        public virtual int[] DetermineHistogram() {
            ModelTrace.Source.TraceEvent(TraceEventType.Information, 26, "{0}: Device will determine histogram.", this);

            var response = PerformRequest(new DetermineHistogramRequest(ID));
            if (response.IsDataValid) {
                var typedResponse = response as DetermineHistogramResponse;
                if (typedResponse.ErrorCode == DetermineHistogramResponse.Success) {
                    return typedResponse.Pixels;
                } else {
                    // On a device error, and below on invalid data, an empty array is returned
                    // instead of null. Callers can iterate the result without a check, but they
                    // cannot tell a failure from an empty histogram.
                    return new int[0];
                }
            } else {
                return new int[0];
            }
        }

        /// <summary>
        /// Causes the underlying function implementation to determine the preview image.
        /// </summary>
        /// <remarks>
        /// One code path in this function causes an access to the builder property,
        /// which in turn acces SearchArea and throws an exception,
        /// telling the user that the preview could not be generated.
        /// The user has no influence as to when this function is called
        /// and this call ends in a strange error message box in the GUI.
        /// We thus reject calls to this function, when we know that it will run onto an exception.
        /// That is, when the IsDisposed flag is true.
        /// </remarks>
        public virtual DeterminePreviewResponse DeterminePreview() {
            ModelTrace.Source.TraceEvent(TraceEventType.Information, 27, "{0}: Device will determine preview.", this);

            // If the function is disposed (i.e. because the builder has been removed due to license violation) we are done here.
            if (IsDisposed) return null;

            Response response = PerformRequest(new DeterminePreviewRequest(ID));
            if (response.IsDataValid) {
                DeterminePreviewResponse typedResponse = response as DeterminePreviewResponse;
                if (typedResponse.ErrorCode == DeterminePreviewResponse.Success) {
                    // The preview result only returns the active range of the functions. We build the expected length angle and order arrays.
                    Program program = Parent as Program;
                    // Without a parent Program, the arrays are built from position (0, 0, 0) with
                    // the flag false. With a Program, they are built from its tracking position,
                    // and the flag is false only for the tracking function itself.
                    if (program == null) {
                        typedResponse.AngleArray = SearchArea.AngleArray(new Position(0, 0, 0), false);
                        typedResponse.OrderArray = SearchArea.OrderArray(new Position(0, 0, 0), false);
                    } else {
                        typedResponse.AngleArray = SearchArea.AngleArray(program.TrackingPosition, !IsTracking);
                        typedResponse.OrderArray = SearchArea.OrderArray(program.TrackingPosition, !IsTracking);
                    }
                    return typedResponse;
                }
            }
            // Returns null for a disposed function, invalid data or a device error code. Callers
            // must check before use.
            return null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the context of this function.
        /// </summary>
        public abstract FunctionContext Context { get; }

        /// <summary>
        /// Gets the builder, that allows us access to General services from functions.
        /// </summary>
        public FunctionBuilder Builder { get { return builder; } }

        /// <summary>
        /// Helper class to track modifications to this function.
        /// </summary>
        public DomainPropertyWatchDog<Function> WatchDog { get { return watchDog; } }

        /// <summary>
        /// Gets true, if a function test was started by a method in this class.
        /// This flag is reset only after the cycle complete event has been sent. A subclass must not reset this flag.
        /// </summary>
        public bool TestStartedByMe { get { return testStartedByMe; } }

        /// <summary>
        /// Gets or sets the setting of the TeachWithoutTest flag.
        /// </summary>
        public bool TeachWithoutTest { get { return teachWithoutTest; } set { teachWithoutTest = value; } }

        /// <summary>
        /// Gets true, if this function is the tracking function of the program.
        /// </summary>
        public bool IsTracking { get { return this.Key == Program.TrackingKey; } }

        /// <summary>
        /// Gets the program, this function is a part of.
        /// </summary>
        public virtual Program Program { get { return Parent as Program; } }

        public override bool IsModified {
            get {
                // The modified flag is kept as an Int32 property and converted to and from bool,
                // so it travels like any other function property.
                return BoolConverter.ToBool(Properties["Sensor.Function.UI.DomainModified"].ValueAsInt32);
            }
            set {
                // Guard against writing the same value again. Without it, every detected
                // modification would rewrite the property and raise ModificationStateChanged
                // again.
                if (IsModified != value) {
                    Properties["Sensor.Function.UI.DomainModified"].Value = new Int32Value(BoolConverter.ToInt32(value));
                    OnModificationStateChanged(new DomainModificationEventArgs(value));
                }
            }
        }

        public override string Name {
            get {
                string name = Properties["Sensor.Function.Name"].ValueAsString;
                // Only the tracking function with an empty stored name shows the resource name.
                // The setter stores the value as given, so setting "" on the tracking function
                // still reads back as the resource name.
                if (IsTracking && name == "") { // the name of the tracking function is not set by the user, so its display name is "Tracking function".
                    return Sensor.Properties.Resources.TrackingFunctionName;
                } else {
                    return name;
                }
            }
            set {
                Properties["Sensor.Function.Name"].Value = new StringValue(value);
            }
        }

        /// <summary>
        /// Gets BasisVersion property of this function.
        /// </summary>
        public int BasisVersion {
            get { return Properties["Sensor.Function.BasisVersion"].ValueAsInt32; }
        }

        /// <summary>
        /// Gets the TeachArea this function is able to define.
        /// By default this property is null, meaning that this function has no TeachArea.
        /// </summary>
        public virtual GeometryElement TeachArea {
            // By default there is no teach area. The setter discards any value assigned to it.
            get { return null; }
            set {}
        }

        /// <summary>
        /// Gets InCycle property of this function.
        /// While the function is in a cycle, the sensor will not update status.
        /// </summary>
        public bool InCycle {
            get { return BoolConverter.ToBool(Properties["Sensor.Function.InCycle"].ValueAsInt32); }
        }

        /// <summary>
        /// Gets InPreBuild property of this function.
        /// The function has received the "Static Parameters" and waits for the production cycle.
        /// </summary>
        public bool InPreBuild {
            get { return BoolConverter.ToBool(Properties["Sensor.Function.InPreBuild"].ValueAsInt32); }
        }

        /// <summary>
        /// Gets SearchArea property of this function.
        /// Please note that some functions do not exactly obey the search area given.
        /// </summary>
        public GeometryElement SearchArea {
            get {
                GeometryElementValue value = Properties["Sensor.Function.Geometry.SearchArea"].Value as GeometryElementValue;
                // The stored value is cast with as, and Value is read from the result directly.
                return value.Value;
            }
            set {
                Properties["Sensor.Function.Geometry.SearchArea"].Value = new GeometryElementValue(value);
            }
        }

        /// <summary>
        /// Gets the type code of this function.
        /// Type codes are defined here and in the FunctionFactory class.
        /// </summary>
        public virtual short TypeCode { get { return (short)Properties["Sensor.Function.TypeCode"].ValueAsInt32; } }

        /// <summary>
        /// Gets the version of this function.
        /// </summary>
        public short Version { get { return (short)Properties["Sensor.Function.Version"].ValueAsInt32; } }

        /// <summary>
        /// Gets/sets the flag denoting where this function is in demo mode.
        /// </summary>
        public bool DemoModeEnabled {
            get { return BoolConverter.ToBool(Properties["Sensor.Function.DemoMode.Enabled"].ValueAsInt32); }
            set { Properties["Sensor.Function.DemoMode.Enabled"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        /// <summary>
        /// Kinds of distance measurement.
        /// </summary>
        public enum DistanceMeasurementType {
            /// <summary>
            /// Values are explicit, so members can be reordered without changing what is exchanged
            /// as integers.
            /// </summary>
            AbsoluteMaximum = 0, AbsoluteMinimum = 1, OpeningMinimum = 2, OpeningMaximum = 3, Average = 4, AllWithinTolerance = 5,

            // The names under which the forms choose and draw the kinds.
            edge_pair_max = AbsoluteMaximum, edge_pair_min = AbsoluteMinimum, edge_pair_opening_min = OpeningMinimum,
            edge_pair_opening_max = OpeningMaximum, edge_pair_average = Average, edge_pair_within_tolerance = AllWithinTolerance,
            Minimum = OpeningMinimum, Maximum = OpeningMaximum, AllWithinToleranceCircle = AllWithinTolerance,
            Distance = AbsoluteMaximum, Space = AbsoluteMinimum, StraightDistance = OpeningMinimum,
            StraightSpace = OpeningMaximum, StraightWidth = Average, BothSpace = AllWithinTolerance
        };

        /// <summary>
        /// Kinds of edge transitions.
        /// </summary>
        public enum EdgeTransitionType {
            /// <summary>
            /// Falling and Rising are -1 and +1, so the sign alone gives the direction.
            /// </summary>
            Falling = -1, Rising = 1,

            // The names under which the forms choose the transition: the first entry of each choice is -1.
            edge_polarity_negative = Falling, LightToDark = Falling, WhiteBlack = Falling, FirstWhiteFollowedByBlack = Falling,
            DontCare = Falling, On = Falling, Binary = Falling,
            edge_polarity_positive = Rising, Positive = Rising, DarkToLight = Rising, BlackWhite = Rising,
            FirstBlackFollowedByWhite = Rising, Direct = Rising, Off = Rising, Mean = Rising
        };

        /// <summary>
        /// Enumeration describing the possible results for a function.
        /// </summary>
        /// <remarks>
        /// DO NOT CHANGE THESE VALUES because they match the underlying implementation, too.
        /// </remarks>
        public enum FunctionResultType {
            Good = 0, Bad = 1, CantProcess = 2, OutsideImage = 3, InvalidParameter = 4,
            /// <summary>
            /// EdgePercentageToLow and Overlap take the implicit values 258 and 259. Inserting a
            /// member before them would shift their values away from the ones the device uses.
            /// </summary>
            NoEdgesFound = 256, CoundNotBuildObject = 257, EdgePercentageToLow, Overlap,

            // The names under which the view asks whether a function measured something to draw.
            Position = Good, Size = Bad
        };

        /// <summary>
        /// Gets result code of this function.
        /// </summary>
        public bool Result { get { return Properties["Sensor.Function.Result.Total"].ValueAsInt32 == (int)FunctionResultType.Good; } }

        /// <summary>
        /// Gets result code of this function.
        /// </summary>
        public FunctionResultType ResultType { get { return (FunctionResultType)Properties["Sensor.Function.Result.Total"].ValueAsInt32; } }

        /// <summary>
        /// Gets/sets the flag telling the framework to send the function result to the UI.
        /// By default this is enabled.
        /// </summary>
        public bool SendsResults {
            get { return BoolConverter.ToBool(Properties["Sensor.Function.IO.SendResults"].ValueAsInt32); }
            set { Properties["Sensor.Function.IO.SendResults"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        // A function may be available for the different sorts in different definitions.
        // Each function knows the number of available sorts by the array given in the GetSortDefinitions method.
        // Each function has a sorting definition that can specify GOOD/BAD/IGNORE for each sort.
        // The array length shall be equal to the number of sorts of the object.        

        /// <summary>
        /// Gets/Sets the sort status when the either of this function's total result is not available, or when the total result is NO_MATCH
        /// </summary>
        public enum SortState { Good, Bad, Ignore };

        /// <summary>
        /// Gets/Sets the sort status when the either of this function's total result is not available, or when the total result is NO_MATCH
        /// </summary>
        public SortState[] SortDefinitions {
            get {
                int[] defs = Properties["Sensor.Function.IO.Sort.DefinitionList"].ValueAsInt32Array;

                // The result always has Program.SortCount entries. Missing entries default to
                // Ignore and surplus stored entries are dropped. For example, with SortCount 4 and
                // a stored list [0, 1], this returns [Good, Bad, Ignore, Ignore]. Stored values
                // are cast without a range check.
                SortState[] result = new SortState[this.Program.SortCount];
                for (int i = 0; i < this.Program.SortCount; i++) {
                    if (i < defs.Length) {
                        result[i] = (SortState)defs[i];
                    } else {
                        result[i] = SortState.Ignore;
                    }
                }
                return result;
            }
            set {
                // The stored list is always written with Program.SortCount entries. With SortCount
                // 3 and a value of length 5, only the first three are kept. With a value of length
                // 1, two Ignore entries are appended.
                int[] defs = new int[this.Program.SortCount];
                for (int i = 0; i < this.Program.SortCount; i++) {
                    if (i < value.Length) {
                        defs[i] = (int)value[i];
                    } else {
                        defs[i] = (int)SortState.Ignore;
                    }
                }
                Properties["Sensor.Function.IO.Sort.DefinitionList"].Value = new Int32ArrayValue(defs);
            }
        }

        /// <summary>
        /// Gets cycle time of this function in milliseconds.
        /// </summary>
        public int CycleTime { get { return Properties["Sensor.Function.Result.CycleTime"].ValueAsInt32; } }

        /// <summary>
        /// Gets the type name of this function.
        /// </summary>
        public virtual string TypeName { get { return builder.TypeName; } }

        #region Event Handlers

        /// <summary>
        /// When the InCycle Property changes, we want to start/complete the cycle. This does the trick.
        /// </summary>
        /// <param name="sender">Object, whose property changed.</param>
        /// <param name="args">Not used.</param>
        protected void inCycleChanged(object sender, EventArgs args) {
            if (InCycle) {
                // The handler reads InCycle when the update arrives and posts the matching event
                // to CustomizedThread's context. Subscribers therefore run later on that thread,
                // not on the thread that updated the property.
                CustomizedThread.SynchronizationContext.Post(PostCycleStarted, new FunctionEventArgs(this));
            } else {
                CustomizedThread.SynchronizationContext.Post(PostCycleCompleted, new FunctionEventArgs(this));
            }
        }

        protected void PostPreBuildStarted(Object args) {
            OnPreBuildStarted(args as FunctionEventArgs);
        }

        protected void PostPreBuildCompleted(Object args) {
            OnPreBuildCompleted(args as FunctionEventArgs);
        }

        protected void inPreBuildChanged(object sender, EventArgs args){
            if (InPreBuild) {
                // Uses the same pattern as inCycleChanged: true posts PreBuildStarted, false posts
                // PreBuildCompleted. Both run asynchronously on CustomizedThread's context.
                CustomizedThread.SynchronizationContext.Post(PostPreBuildStarted, new FunctionEventArgs(this));
            } else {
                CustomizedThread.SynchronizationContext.Post(PostPreBuildCompleted, new FunctionEventArgs(this));
            }
        }

        /// <summary>
        /// Notify event subscribers that the cycle has been started.
        /// </summary>
        /// <param name="args">Instance of FunctionEventArgs.</param>
        protected void PostCycleStarted(object args) {
            OnCycleStarted(args as FunctionEventArgs);
        }

        /// <summary>
        /// Notify event subscribers that the cycle has been complete.
        /// </summary>
        /// <param name="args">Instance of FunctionEventArgs.</param>
        protected void PostCycleCompleted(object args) {
            // Both flags are cleared before subscribers run, so CycleCompleted handlers already
            // read TestStartedByMe and TeachWithoutTest as false. A function that ignores
            // teachWithoutTest has its value consumed here at the end of every cycle.
            testStartedByMe = false;
            teachWithoutTest = false;
            OnCycleCompleted(args as FunctionEventArgs);
        }

        protected void NameHasChanged(object sender, EventArgs args){
            OnNameChanged(args);
        }

        protected void FunctionModified_Updated(object sender, EventArgs e) {
            // When the modified flag is updated from outside the setter, subscribers still get a
            // ModificationStateChanged carrying the current value.
            OnModificationStateChanged(new DomainModificationEventArgs(IsModified));
        }

        #endregion
        #endregion

        #region IDomain members

        /// <summary>
        /// Add additional listeners to Domain.Initialize().
        /// </summary>
        public override void Initialize() {
            base.Initialize();
            // Base initialization runs first so the declared properties exist before handlers are
            // attached. InCycle, InPreBuild and DomainModified react to every update, while Name
            // reacts only to an actual change of value.
            Properties["Sensor.Function.InCycle"].Updated += inCycleChanged;
            Properties["Sensor.Function.InPreBuild"].Updated += inPreBuildChanged;
            Properties["Sensor.Function.Name"].Changed += NameHasChanged;
            Properties["Sensor.Function.UI.DomainModified"].Updated += FunctionModified_Updated;
            // Watching starts last, after all property handlers are in place.
            WatchDog.StartWatching(this);
        }

        protected override void DeclareProperties() {
            // The numeric code identifies the property, and the string name is the key that the
            // accessors above look up. Renaming a property here requires the matching accessor to
            // change, or the lookup fails.
            DeclareProperty(new Property(2, "Sensor.Function.BasisVersion", Int32Value.Int32TypeCode));
            DeclareProperty(new Property(16, "Sensor.Function.InCycle", Int32Value.Int32TypeCode));
            DeclareProperty(new Property(17, "Sensor.Function.Result.Total", Int32Value.Int32TypeCode));
            
            DeclareProperty(new Property(19, "Sensor.Function.Result.CycleTime", Int32Value.Int32TypeCode));
            DeclareProperty(new Property(48, "Sensor.Function.InPreBuild", Int32Value.Int32TypeCode));
            
            DeclareProperty(new Property(4096, "Sensor.Function.TypeCode", Int32Value.Int32TypeCode));
            DeclareProperty(new Property(4097, "Sensor.Function.Version", Int32Value.Int32TypeCode));
            
            DeclareProperty(new Property(8192, "Sensor.Function.UI.DomainModified", Int32Value.Int32TypeCode));
            DeclareProperty(new Property(20480, "Sensor.Function.Name", StringValue.StringTypeCode));
            DeclareProperty(new Property(20496, "Sensor.Function.Geometry.SearchArea", GeometryElementValue.GeometryElementTypeCode));
            DeclareProperty(new Property(20512, "Sensor.Function.DemoMode.Enabled", Int32Value.Int32TypeCode));
            DeclareProperty(new Property(20528, "Sensor.Function.IO.SendResults", Int32Value.Int32TypeCode));
            DeclareProperty(new Property(20544, "Sensor.Function.IO.Sort.DefinitionList", Int32ArrayValue.Int32ArrayTypeCode));
        }
        #endregion

        #region Static Properties
#if FUNCTION_VARIANTS // Left out of the build: FunctionClass is an enum and FunctionVariant is nowhere; nothing reads Function.Classes.

        /// <summary>
        /// Shared static list grouping the function variants by class for display. Each TypeCode
        /// appears in exactly one class, and no code is repeated across the whole list.
        /// </summary>
        public static readonly List<FunctionClass> Classes = new List<FunctionClass> { new FunctionClass
         (
          "Edges", 
          new List<FunctionVariant>
           {
            new FunctionVariant { DisplayName = "Diameter", TypeCode = 7, },
            new FunctionVariant { DisplayName = "Width", TypeCode = 8, },
            new FunctionVariant { DisplayName = "Center", TypeCode = 9, },
            new FunctionVariant { DisplayName = "Center, Width, Diameter", TypeCode = 24, },
            new FunctionVariant { DisplayName = "From Grayscale", TypeCode = 101, },
           }
         ),
         new FunctionClass
         (
          "Edges Extended",
          new List<FunctionVariant>
          {
            new FunctionVariant { DisplayName = "Diameter", TypeCode = 11, },
            new FunctionVariant { DisplayName = "Width", TypeCode =  12, },
            new FunctionVariant { DisplayName = "Center", TypeCode = 13, },
          }
         ),
         new FunctionClass
         (
          "Edges Coaxial Blue",
          new List<FunctionVariant>
          {
            new FunctionVariant { DisplayName = "Diameter", TypeCode = 31, },
            new FunctionVariant { DisplayName = "Width", TypeCode = 32, },
            new FunctionVariant { DisplayName = "Center", TypeCode = 33, },
          }
         ),
         new FunctionClass
         (
          "Edges Extended Coaxial Blue",
          new List<FunctionVariant>
          {
            new FunctionVariant { DisplayName = "Diameter", TypeCode = 35, },
            new FunctionVariant { DisplayName = "Width", TypeCode =  36, },
            new FunctionVariant { DisplayName = "Center", TypeCode = 37, },
          }
         ),
         new FunctionClass
         (
          "Edges Coaxial White",
          new List<FunctionVariant>
          {
            new FunctionVariant { DisplayName = "Diameter", TypeCode = 71, },
            new FunctionVariant { DisplayName = "Width", TypeCode = 72, },
            new FunctionVariant { DisplayName = "Center", TypeCode = 73, },
          }
         ),
         new FunctionClass
         (
          "Edges Extended Coaxial White",
          new List<FunctionVariant>
          {
            new FunctionVariant { DisplayName = "Diameter", TypeCode = 75, },
            new FunctionVariant { DisplayName = "Width", TypeCode =  76, },
            new FunctionVariant { DisplayName = "Center", TypeCode = 77, },
          }
         ),
         new FunctionClass
         (
          "Logo", 
          new List<FunctionVariant>
          {
            new FunctionVariant { DisplayName = "Adaptive", TypeCode = 2, }
          }
         ),
         new FunctionClass
         (
          "Patch", 
          new List<FunctionVariant>
          {
            new FunctionVariant { DisplayName = "First", TypeCode = 4, },
            new FunctionVariant { DisplayName = "Incrementing", TypeCode = 14, },
          }
         ),
        };
#endif
        #endregion
    }
}
