using System;
using System.Collections.Generic;
using Sensor.Core;
using Sensor.IO.Properties;
using Sensor.Model;
using Sensor.Properties;

namespace Sensor.Model.Functions {
	/// <summary>
	/// A special tool for counting the pixel on a measurement area.
	/// </summary>
	public class PixelCount : Function {
		/// <summary>
		/// Initializes a new instance of the <see cref="PixelCount"/> class with the given <paramref name="key"/>,
		/// and the given <paramref name="parent"/> program.
		/// </summary>
		/// <param name="key">The key of this tool instance.</param>
		/// <param name="parent">The program, which contains this tool.</param>
		/// <param name="builder">The builder of the function.</param>
		public PixelCount(short key, Program parent, FunctionBuilder builder)
			: base(key, parent, builder) {
		}

		#region Properties
		/// <summary>
		/// Gets a <see cref="PixelCountContext"/> for this <see cref="Function"/>.
		/// </summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public override FunctionContext Context {
			// A fresh context is created on each access.
			get { return new PixelCountContext(this); }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving the result of this func.</summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public int CountedPixels {
			// Result values are read-only here and come from the property store.
			get { return this.Properties["Sensor.Function.PixelCount.Result.Count"].ValueAsInt32; }
		}

		/// <summary>
		/// Gets the <see cref="Property"/> for saving the result of this func.</summary>
		/// <value>
		/// <inheritdoc/>
		/// </value>
		public float WorldArea {
			get { return this.Properties["Sensor.Function.PixelCount.Result.WorldArea"].ValueAsFloat; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the upper threshold value.
		/// </summary>
		public int GrayValueUpper {
			// The upper and lower grey bounds are stored independently; no check keeps lower at or
			// below upper.
			get { return this.Properties["Sensor.Function.PixelCount.Threshold.Upper"].ValueAsInt32; }
			set { this.Properties["Sensor.Function.PixelCount.Threshold.Upper"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the lower threshold value.
		/// </summary>
		public int GrayValueLower {
			get { return this.Properties["Sensor.Function.PixelCount.Threshold.Lower"].ValueAsInt32; }
			set { this.Properties["Sensor.Function.PixelCount.Threshold.Lower"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the lower pixel count bound.
		/// </summary>
		public int NominalCountLower {
			// Nominal count bounds are stored independently as well; their order is not enforced
			// here.
			get { return this.Properties["Sensor.Function.PixelCount.Nominal.Count.Lower"].ValueAsInt32; }
			set { this.Properties["Sensor.Function.PixelCount.Nominal.Count.Lower"].ValueAsInt32 = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="Property"/> with the upper pixel count bound.
		/// </summary>
		public int NominalCountUpper {
			get { return this.Properties["Sensor.Function.PixelCount.Nominal.Count.Upper"].ValueAsInt32; }
			set { this.Properties["Sensor.Function.PixelCount.Nominal.Count.Upper"].ValueAsInt32 = value; }
		}

		#endregion // Properties

		/// <inheritdoc/>
		protected override void DeclareProperties() {
			// The base declarations must come first so that these keys add to them.
			base.DeclareProperties();
			
			// Result keys start at 0x100, setting keys at 0x5100; each key must be unique within
			// the function.
			DeclareProperty(new Property((short)0x100, "Sensor.Function.PixelCount.Result.Count", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x101, "Sensor.Function.PixelCount.Result.WorldArea", FloatValue.FloatTypeCode));

			DeclareProperty(new Property((short)0x5100, "Sensor.Function.PixelCount.Threshold.Upper", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5101, "Sensor.Function.PixelCount.Threshold.Lower", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5110, "Sensor.Function.PixelCount.Nominal.Count.Lower", Int32Value.Int32TypeCode));
			DeclareProperty(new Property((short)0x5111, "Sensor.Function.PixelCount.Nominal.Count.Upper", Int32Value.Int32TypeCode));
		}

		/// <summary>
		/// These are the classes containing this tool.
		/// </summary>
		public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.surfaceInspection, FunctionClass.completenessInspection };

		/// <summary>
		/// This is the <see cref="Function.TypeCode"/> of all instances of this type.
		/// </summary>
		public static readonly short PixelCountTypeCode = 1;
	}
}
