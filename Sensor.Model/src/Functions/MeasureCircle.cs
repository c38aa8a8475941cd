using System;
using System.Collections.Generic;
using System.Drawing;
using Sensor.Core;
using Sensor.IO.Properties;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Model.Functions {
	/// <summary>
	/// A special tool for measuring a circle on a measurement area.
	/// <para>
	/// This tool implements a <see cref="Function"/>.</para>
	/// </summary>
	public class MeasureCircle : Function {
		/// <summary>
		/// Initializes a new instance of the <see cref="MeasureCircle"/> class with the given <paramref name="key"/>,
		/// and the given <paramref name="parent"/> program.
		/// </summary>
		/// <param name="key">The key of this tool instance.</param>
		/// <param name="parent">The program, which contains this tool.</param>
		/// <param name="builder">The builder of the function.</param>
		public MeasureCircle(short key, Program parent, FunctionBuilder builder)
			: base(key, parent, builder) {
		}
		
		#region Properties
		/// <summary>
		/// Gets a <see cref="MeasureCircleContext"/> for this <see cref="Function"/>.
		/// </summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public override FunctionContext Context {
			// A new context is built on every read, so callers should not expect the same instance
			// twice or keep state on it.
			get { return new MeasureCircleContext(this); }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving the minimum result radius.
		/// </summary>
		public double ResultMinimumRadius {
			// Result properties have no setter here; they are only filled through the property
			// store, for example when results arrive from the device.
			get { return this.Properties["Sensor.Function.MeasureCircle.Result.Radius.Min"].ValueAsDouble; }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving the maximum result radius.
		/// </summary>
		public double ResultMaximumRadius {
			get { return this.Properties["Sensor.Function.MeasureCircle.Result.Radius.Max"].ValueAsDouble; }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving a result radius.
		/// </summary>
		public double ResultRadius {
			get { return this.Properties["Sensor.Function.MeasureCircle.Result.Radius"].ValueAsDouble; }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving the best fit circle.
		/// </summary>
		public Core.Circle ResultBestCircle {
			// The circle value comes from the property declared with the circle type code; reading
			// it as another type depends on the property store.
			get { return this.Properties["Sensor.Function.MeasureCircle.Result.BestCircle"].ValueAsCircle; }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving the minimum extreme point.
		/// </summary>
		public Point ResultMinimumExtremePoint {
			get { return this.Properties["Sensor.Function.MeasureCircle.Result.ExtremePoint.Min"].ValueAsPoint; }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving the maximum extreme point.
		/// </summary>
		public Point ResultMaximumExtremePoint {
			get { return this.Properties["Sensor.Function.MeasureCircle.Result.ExtremePoint.Max"].ValueAsPoint; }
		}
				
		/// <summary>
		/// Gets the <see cref="Property"/> with the maximum value of the pixel filter.
		/// </summary>
		public int EdgeFilterMax {
			// Read-only upper bound for the edge filter; nothing in this class clamps EdgeFilter
			// against it.
			get { return this.Properties["Sensor.Function.MeasureCircle.Edge.Filter.Max"].ValueAsInt32; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> of the pixel filter.
		/// </summary>
		public int EdgeFilter {
			get { return this.Properties["Sensor.Function.MeasureCircle.Edge.Filter"].ValueAsInt32; }
			set { this.Properties["Sensor.Function.MeasureCircle.Edge.Filter"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> of the edge threshold.
		/// </summary>
		public int EdgeThreshold {
			get { return this.Properties["Sensor.Function.MeasureCircle.Edge.Threshold"].ValueAsInt32; }
			set { this.Properties["Sensor.Function.MeasureCircle.Edge.Threshold"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the edge transition type.
		/// </summary>
		public EdgeTransitionType EdgeTransition {
			// The stored integer is cast straight to the enum, so a value outside the defined
			// members yields an unnamed enum value, not an error.
			get { return (EdgeTransitionType)this.Properties["Sensor.Function.MeasureCircle.Edge.Transition"].ValueAsInt32; }
			set { this.Properties["Sensor.Function.MeasureCircle.Edge.Transition"].ValueAsInt32 = (int)value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the required edge percentage.
		/// </summary>
		public int RequiredEdgePercentage {
			get { return this.Properties["Sensor.Function.MeasureCircle.Edge.RequiredPercentage"].ValueAsInt32; }
			set { this.Properties["Sensor.Function.MeasureCircle.Edge.RequiredPercentage"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> of the first hit filter.
		/// </summary>
		public bool FilterOnlyFirst {
			// Flags are kept as 32-bit integers in the store and converted through the bool
			// converter in both directions, so the wire type stays Int32.
			get { return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.MeasureCircle.Filter.OnlyFirst.Active"].ValueAsInt32); }
			// The setter replaces the whole value object instead of assigning ValueAsInt32, unlike
			// the integer properties above.
			set { this.Properties["Sensor.Function.MeasureCircle.Filter.OnlyFirst.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> of the single edge filter.
		/// </summary>
		public bool FilterRemoveSingleEdges {
			get { return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.MeasureCircle.Filter.Neighborhood.Active"].ValueAsInt32); }
			set { this.Properties["Sensor.Function.MeasureCircle.Filter.Neighborhood.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> of the object distance filter.
		/// </summary>
		public bool FilterNextToCircle {
			get { return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.MeasureCircle.Filter.ObjectDistance.Active"].ValueAsInt32); }
			set { this.Properties["Sensor.Function.MeasureCircle.Filter.ObjectDistance.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value)); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> of the object distance filter.
		/// </summary>
		public double FilterNextToCircleMaxDistance {
			get { return this.Properties["Sensor.Function.MeasureCircle.Filter.ObjectDistance.MaxDistance"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.MeasureCircle.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the distance measurement mode.
		/// </summary>
		public DistanceMeasurementType DistanceType {
			// Switching between single radius and min/max radius changes which results exist, so
			// listeners are told through the process results event.
			get { return (DistanceMeasurementType)this.Properties["Sensor.Function.MeasureCircle.MeasurementType"].ValueAsInt32; }
			set {
				// The event is raised only on a real change; setting the same mode again stays
				// silent.
				if (this.Properties["Sensor.Function.MeasureCircle.MeasurementType"].ValueAsInt32 != (int)value) {
					this.Properties["Sensor.Function.MeasureCircle.MeasurementType"].ValueAsInt32 = (int)value;
					OnProcessResultsChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the minimum circle radius.
		/// </summary>
		public double TargetMinimumRadius {
			// Target bounds are the tolerance used when the context formats the measured radii.
			get { return this.Properties["Sensor.Function.MeasureCircle.Target.Radius.Min"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.MeasureCircle.Target.Radius.Min"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the maximum circle radius.
		/// </summary>
		public double TargetMaximumRadius {
			get { return this.Properties["Sensor.Function.MeasureCircle.Target.Radius.Max"].ValueAsDouble; }
			set { this.Properties["Sensor.Function.MeasureCircle.Target.Radius.Max"].ValueAsDouble = value; }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving the edge percentage of the result.
		/// </summary>
		public int ResultEdgePercantage {
			// The stored percentage is scaled by 1000; the context divides by 1000 before display
			// and export.
			get { return this.Properties["Sensor.Function.MeasureCircle.Result.EdgePercantage"].ValueAsInt32; }
		}
		#endregion // Properties
		
		/// <inheritdoc/>
		protected override void DeclareProperties() {
			// Base properties are declared first; the keys below must not clash with keys the base
			// declares.
			base.DeclareProperties();
			// Keys below 0x5000 hold results, keys from 0x5000 up hold settings; every key must be
			// unique within this function.
			DeclareProperty(new Property((short)0x101, "Sensor.Function.MeasureCircle.Result.Radius.Min", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x102, "Sensor.Function.MeasureCircle.Result.Radius.Max", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x103, "Sensor.Function.MeasureCircle.Result.EdgePercantage", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x104, "Sensor.Function.MeasureCircle.Result.Radius", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x105, "Sensor.Function.MeasureCircle.Result.BestCircle", CircleValue.CircleTypeCode));
			// Key 0x106 is not used in this list, so it stays free.
			DeclareProperty(new Property((short)0x107, "Sensor.Function.MeasureCircle.Result.ExtremePoint.Min", PointValue.PointTypeCode));
			DeclareProperty(new Property((short)0x108, "Sensor.Function.MeasureCircle.Result.ExtremePoint.Max", PointValue.PointTypeCode));
			DeclareProperty(new Property((short)0x200, "Sensor.Function.MeasureCircle.Edge.Filter.Max", Int32Value.Int32TypeCode));
			// The filter setting key is 0x5120 while its maximum sits at 0x200 among the read-only
			// values.
			DeclareProperty(new Property((short)0x5120, "Sensor.Function.MeasureCircle.Edge.Filter", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5121, "Sensor.Function.MeasureCircle.Edge.Threshold", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5122, "Sensor.Function.MeasureCircle.Edge.Transition", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5124, "Sensor.Function.MeasureCircle.Edge.RequiredPercentage", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5130, "Sensor.Function.MeasureCircle.Filter.OnlyFirst.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5133, "Sensor.Function.MeasureCircle.Filter.Neighborhood.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5136, "Sensor.Function.MeasureCircle.Filter.ObjectDistance.Active", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5137, "Sensor.Function.MeasureCircle.Filter.ObjectDistance.MaxDistance", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5150, "Sensor.Function.MeasureCircle.MeasurementType", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5160, "Sensor.Function.MeasureCircle.Target.Radius.Min", DoubleValue.DoubleTypeCode));
			DeclareProperty(new Property((short)0x5161, "Sensor.Function.MeasureCircle.Target.Radius.Max", DoubleValue.DoubleTypeCode));
		}

		/// <summary>
		/// These are the classes containing this tool.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.measurement };

		/// <summary>
		/// This is the <see cref="Function.TypeCode"/> of all instances of this type.
		/// </summary>
		public static readonly short MeasureCircleTypeCode = 13;
	}
}
