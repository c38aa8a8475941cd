/*
 * Exposes a circle calibration function's settings and results as typed properties over the
 * string-keyed Properties store inherited from Function. DeclareProperties registers every key
 * with a numeric id and a value type code. Each accessor then reads or writes the entry under the
 * same key string, converting through ValueAsDouble, ValueAsInt32 or ValueAsCircle. A key renamed
 * in one place but not the other no longer finds its declared entry. Result entries have getters
 * only, settings have both, and enums and flags are held as Int32 values that are converted on
 * every access.
 */
using System;
using System.Collections.Generic;

using Sensor.Core;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
    /// <summary>
    /// Calibration step that measures a circle of known radius to derive the pixel size. Same
    /// layout as CalibrationEdgePosition with Circle keys.
    /// </summary>
    public class CalibrationCircle : Function
    {
        /// <summary>
        /// Adds no state of its own; every value the accessors return lives in the inherited
        /// Properties store.
        /// </summary>
        public CalibrationCircle(short key, Program parent, FunctionBuilder builder)
            : base(key, parent, builder)
        { }

        /// <summary>
        /// A new context is created on every read.
        /// </summary>
        public override FunctionContext Context
        {
            // Callers that need the same context across several calls must keep the returned
            // object, since reading Context again gives a different instance.
            get { return new CalibrationCircleContext(this); }
        }

        public double ResultRadius
        {
            get
            {
                // Read-only here: no accessor in this class writes a Result key, so these values
                // change only through whatever else fills the property store.
                return (double)this.Properties["Sensor.Function.Calibration.Circle.Result.Radius"].ValueAsDouble;
            }
        }

        public double ResultPixelSizeX
        {
            get
            {
                // X and Y pixel sizes are separate entries (ids 0x100 and 0x101) and are read
                // independently, so the two can differ.
                return (double)this.Properties["Sensor.Function.Calibration.Circle.Result.PixelSize.X"].ValueAsDouble;
            }
        }

        public double ResultPixelSizeY
        {
            get
            {
                return (double)this.Properties["Sensor.Function.Calibration.Circle.Result.PixelSize.Y"].ValueAsDouble;
            }
        }

        /// <summary>
        /// Known radius of the target, the value this calibration checks the measurement against.
        /// </summary>
        public double TargetRadius
        {
            get
            {
                // Read back as a double from the entry declared with DoubleTypeCode at 0x5160.
                return (double)this.Properties["Sensor.Function.Calibration.Circle.Target.Radius"].ValueAsDouble;
            }

            set
            {
                // Written as given, with no range check; zero or negative radii pass straight into
                // the store.
                this.Properties["Sensor.Function.Calibration.Circle.Target.Radius"].ValueAsDouble = value;
            }
        }

        /// <summary>
        /// Best-fitting circle found; stored with the circle value type declared at 0x105.
        /// </summary>
        public Sensor.Core.Circle ResultBestCircle
        {
            get
            {
                // Returns the stored Circle through ValueAsCircle, which matches the
                // CircleTypeCode this key is declared with.
                return this.Properties["Sensor.Function.Calibration.Circle.Result.BestCircle"].ValueAsCircle;
            }
        }

        public int EdgeFilter
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.Circle.Edge.Filter"].ValueAsInt32;
            }

            set
            {
                // Written as given; keeping the value within EdgeFilterMax is left to the caller.
                this.Properties["Sensor.Function.Calibration.Circle.Edge.Filter"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// Read-only upper limit for EdgeFilter.
        /// </summary>
        public int EdgeFilterMax
        {
            get
            {
                // Declared at 0x200 next to the results rather than among the 0x51xx settings, and
                // it has no setter here.
                return this.Properties["Sensor.Function.Calibration.Circle.Edge.Filter.Max"].ValueAsInt32;
            }
        }

        public int EdgeThreshold
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.Circle.Edge.Threshold"].ValueAsInt32;
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.Circle.Edge.Threshold"].ValueAsInt32 = value;
            }
        }

        public Function.EdgeTransitionType EdgeTransition
        {
            get
            {
                // The enum round-trips through a plain Int32 cast in both directions, so the
                // stored number is the enum's underlying value.
                return (Function.EdgeTransitionType)this.Properties["Sensor.Function.Calibration.Circle.Edge.Transition"].ValueAsInt32;
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.Circle.Edge.Transition"].ValueAsInt32 = (Int32)value;
            }
        }

        public int RequiredEdgePercentage
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.Circle.Edge.RequiredPercentage"].ValueAsInt32;
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.Circle.Edge.RequiredPercentage"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// Stored as an Int32 and converted through BoolConverter.
        /// </summary>
        public bool FilterOnlyFirst
        {
            get
            {
                // The flag is an Int32 in the store; BoolConverter maps it to and from bool on
                // every access.
                return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.Circle.Filter.OnlyFirst.Active"].ValueAsInt32);
            }

            set
            {
                // Unlike the integer settings, the flag setters replace the whole Value with a new
                // Int32Value instead of assigning ValueAsInt32.
                this.Properties["Sensor.Function.Calibration.Circle.Filter.OnlyFirst.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value));
            }
        }

        public bool FilterRemoveSingleEdges
        {
            get
            {
                return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.Circle.Filter.Neighborhood.Active"].ValueAsInt32);
            }

            set
            {
                // Same Int32-backed pattern as FilterOnlyFirst, under the Neighborhood key.
                this.Properties["Sensor.Function.Calibration.Circle.Filter.Neighborhood.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value));
            }
        }

        public bool FilterNextToCircle
        {
            get
            {
                return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.Circle.Filter.ObjectDistance.Active"].ValueAsInt32);
            }

            set
            {
                // Same Int32-backed pattern, under the ObjectDistance key, whose distance limit is
                // the double below.
                this.Properties["Sensor.Function.Calibration.Circle.Filter.ObjectDistance.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value));
            }
        }

        public double FilterNextToCircleMaxDistance
        {
            get
            {
                return (double)this.Properties["Sensor.Function.Calibration.Circle.Filter.ObjectDistance.MaxDistance"].ValueAsDouble;
            }

            set
            {
                // Stored as a double with no range check; it is independent of whether
                // FilterNextToCircle is on.
                this.Properties["Sensor.Function.Calibration.Circle.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value;
            }
        }

        /// <summary>
        /// Any stored integer is cast to the enum without validation.
        /// </summary>
        public Function.DistanceMeasurementType DistanceType
        {
            get
            {
                return (Function.DistanceMeasurementType)this.Properties["Sensor.Function.Calibration.Circle.MeasurementType"].ValueAsInt32;
            }
            set
            {
                // Written as the enum's underlying Int32 value.
                this.Properties["Sensor.Function.Calibration.Circle.MeasurementType"].ValueAsInt32 = (Int32)value;
            }
        }

        /// <summary>
        /// Raw integer result, kept in the same unscaled form as the edge-position percentage.
        /// </summary>
        public int ResultEdgePercantage
        {
            get
            {
                // The key string matches the one declared at 0x103 character for character,
                // spelling included; changing either side alone breaks the lookup.
                return this.Properties["Sensor.Function.Calibration.Circle.Result.EdgePercantage"].ValueAsInt32;
            }
        }

        /// <summary>
        /// Property ids repeat those of CalibrationEdgePosition; keys must match the accessors'
        /// strings exactly.
        /// </summary>
        protected override void DeclareProperties()
        {
            // Base declarations are registered before this class adds its own.
            base.DeclareProperties();

            // Ids 0x100–0x105 hold results, 0x200 the filter limit and 0x51xx the settings; each
            // type code must fit the accessor that reads the entry, DoubleTypeCode for
            // ValueAsDouble and Int32TypeCode for ValueAsInt32.
            this.DeclareProperty(new Sensor.Core.Property(0x100, "Sensor.Function.Calibration.Circle.Result.PixelSize.X", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x101, "Sensor.Function.Calibration.Circle.Result.PixelSize.Y", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x102, "Sensor.Function.Calibration.Circle.Result.Radius", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x103, "Sensor.Function.Calibration.Circle.Result.EdgePercantage", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            // 0x104 is skipped here, and the edge-position class puts its point result at 0x107
            // instead.
            this.DeclareProperty(new Sensor.Core.Property(0x105, "Sensor.Function.Calibration.Circle.Result.BestCircle", Sensor.IO.Properties.CircleValue.CircleTypeCode));
            
            this.DeclareProperty(new Sensor.Core.Property(0x200, "Sensor.Function.Calibration.Circle.Edge.Filter.Max", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            // The filter setting sits at 0x5120 while its limit sits at 0x200, so the two are not
            // adjacent ids.
            this.DeclareProperty(new Sensor.Core.Property(0x5120, "Sensor.Function.Calibration.Circle.Edge.Filter", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5121, "Sensor.Function.Calibration.Circle.Edge.Threshold", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5122, "Sensor.Function.Calibration.Circle.Edge.Transition", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5124, "Sensor.Function.Calibration.Circle.Edge.RequiredPercentage", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            // The three filter flags are declared with Int32TypeCode because their accessors store
            // them as Int32Value.
            this.DeclareProperty(new Sensor.Core.Property(0x5130, "Sensor.Function.Calibration.Circle.Filter.OnlyFirst.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5133, "Sensor.Function.Calibration.Circle.Filter.Neighborhood.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5136, "Sensor.Function.Calibration.Circle.Filter.ObjectDistance.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5137, "Sensor.Function.Calibration.Circle.Filter.ObjectDistance.MaxDistance", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));

            // Measurement type and target radius take their own 0x5150 and 0x5160 ids after the
            // filter block.
            this.DeclareProperty(new Sensor.Core.Property(0x5150, "Sensor.Function.Calibration.Circle.MeasurementType", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5160, "Sensor.Function.Calibration.Circle.Target.Radius", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
        }

        /// <summary>
        /// Circle type code, separate from the edge type code 11.
        /// </summary>
        public static readonly short CalibrationCircleTypeCode = 14;
        /// <summary>
        /// Static and shared by every instance; it lists only the calibration class, and being a
        /// List it can still be changed at runtime.
        /// </summary>
        public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.calibration };
    }
}
