/*
 * Defines an edge-position calibration function, a builder that creates it, and a context that
 * turns its results into display text and into one semicolon-separated file line. The function
 * keeps its settings and results in the inherited property store, looked up by key string. Its
 * accessors only work if DeclareProperties has registered the same key strings, so both sides must
 * match character for character. The builder passes type code 11, a resource name, the calibration
 * class list and a resource to the base builder. The context reads the function's result
 * properties, and GetFormattedResults turns the four values written by FileFormattedResults back
 * into display strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;

using Sensor.Core;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
    /// <summary>
    /// Holds no fields of its own: every property below reads or writes an entry in the base class
    /// property store, so its state is whatever that store holds for the declared keys.
    /// </summary>
    public class CalibrationEdgePosition : Function
    {
        public CalibrationEdgePosition(short key, Program parent, FunctionBuilder builder)
            : base(key, parent, builder)
        { }

        public override FunctionContext Context
        {
            // Each read builds a new context object, so callers get no shared context instance
            // between reads.
            get { return new CalibrationEdgePositionContext(this); }
        }

        /// <summary>
        /// Read-only here, because the class exposes result entries without a setter; the value
        /// comes straight from the stored double.
        /// </summary>
        public double ResultDistance
        {
            get
            {
                return (double)this.Properties["Sensor.Function.Calibration.EdgePosition.Result.Distance"].ValueAsDouble;
            }
        }

        public double ResultPixelSizeX
        {
            get
            {
                return (double)this.Properties["Sensor.Function.Calibration.EdgePosition.Result.PixelSize.X"].ValueAsDouble;
            }
        }

        public double ResultPixelSizeY
        {
            get
            {
                return (double)this.Properties["Sensor.Function.Calibration.EdgePosition.Result.PixelSize.Y"].ValueAsDouble;
            }
        }

        public double TargetDistance
        {
            get
            {
                return (double)this.Properties["Sensor.Function.Calibration.EdgePosition.Target.Distance"].ValueAsDouble;
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.Target.Distance"].ValueAsDouble = value;
            }
        }

        /// <summary>
        /// The stored Int32 is cast to the enum without any range check, so a stored integer with
        /// no matching member comes back as an unnamed enum value.
        /// </summary>
        public Function.DistanceMeasurementType DistanceType
        {
            get
            {
                return (Function.DistanceMeasurementType)this.Properties["Sensor.Function.Calibration.EdgePosition.MeasurementType"].ValueAsInt32;
            }
            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.MeasurementType"].ValueAsInt32 = (Int32)value;
            }
        }

        public int EdgeFilter
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.Filter"].ValueAsInt32;
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.Filter"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// Read-only counterpart to EdgeFilter; no code in this class compares EdgeFilter against
        /// it.
        /// </summary>
        public int EdgeFilterMax
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.Filter.Max"].ValueAsInt32;
            }
        }

        public int EdgeThreshold
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.Threshold"].ValueAsInt32;
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.Threshold"].ValueAsInt32 = value;
            }
        }

        public Function.EdgeTransitionType EdgeTransition
        {
            get
            {
                return (Function.EdgeTransitionType)this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.Transition"].ValueAsInt32;
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.Transition"].ValueAsInt32 = (Int32)value;
            }
        }

        public int RequiredEdgePercentage
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.RequiredPercentage"].ValueAsInt32;
            }
            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.Edge.RequiredPercentage"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// The flag is stored as an Int32 and converted with Foundation.BoolConverter in both
        /// directions, so the property declaration for this key uses the Int32 type code.
        /// </summary>
        public bool FilterOnlyFirst
        {
            get
            {
                return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.EdgePosition.Filter.OnlyFirst.Active"].ValueAsInt32);
            }

            set
            {
                // The setter assigns a new Int32Value object to Value instead of setting
                // ValueAsInt32 as the numeric setters do; the other two flag setters below write
                // the same way.
                this.Properties["Sensor.Function.Calibration.EdgePosition.Filter.OnlyFirst.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value));
            }
        }

        public bool FilterRemoveSingleEdges
        {
            get
            {
                return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.EdgePosition.Filter.Neighborhood.Active"].ValueAsInt32);
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.Filter.Neighborhood.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value));
            }
        }

        public bool FilterNextToLine
        {
            get
            {
                return Foundation.BoolConverter.ToBool(this.Properties["Sensor.Function.Calibration.EdgePosition.Filter.ObjectDistance.Active"].ValueAsInt32);
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.Filter.ObjectDistance.Active"].Value = new Sensor.IO.Properties.Int32Value(Foundation.BoolConverter.ToInt32(value));
            }
        }

        public double FilterNextToLineMaxDistance
        {
            get
            {
                return (double)this.Properties["Sensor.Function.Calibration.EdgePosition.Filter.ObjectDistance.MaxDistance"].ValueAsDouble;
            }

            set
            {
                this.Properties["Sensor.Function.Calibration.EdgePosition.Filter.ObjectDistance.MaxDistance"].ValueAsDouble = value;
            }
        }
        
        /// <summary>
        /// The key spells ExtremPoint exactly as it is declared in DeclareProperties, and the two
        /// must stay identical for the lookup to find the entry.
        /// </summary>
        public Point ResultExtremePoint
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.EdgePosition.Result.ExtremPoint"].ValueAsPoint;
            }
        }

        /// <summary>
        /// The raw stored integer; both context formatters divide it by 1000 before showing it as a
        /// percentage.
        /// </summary>
        public int ResultEdgePercantage
        {
            get
            {
                return this.Properties["Sensor.Function.Calibration.EdgePosition.Result.EdgePercantage"].ValueAsInt32;
            }
        }

        protected override void DeclareProperties()
        {
            // The base declarations run first so that inherited properties are registered before
            // this function's own entries.
            base.DeclareProperties();

            // Result entries use ids from 0x100 to 0x107, each paired with the key string and
            // value type that its accessor above uses.
            this.DeclareProperty(new Sensor.Core.Property(0x100, "Sensor.Function.Calibration.EdgePosition.Result.PixelSize.X", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x101, "Sensor.Function.Calibration.EdgePosition.Result.PixelSize.Y", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x102, "Sensor.Function.Calibration.EdgePosition.Result.Distance", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x103, "Sensor.Function.Calibration.EdgePosition.Result.EdgePercantage", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x107, "Sensor.Function.Calibration.EdgePosition.Result.ExtremPoint", Sensor.IO.Properties.PointValue.PointTypeCode));

            this.DeclareProperty(new Sensor.Core.Property(0x200, "Sensor.Function.Calibration.EdgePosition.Edge.Filter.Max", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            // Editable settings use ids in the 0x5120 to 0x5160 range; the type code given here
            // must match the accessor, for example an Int32 code for the flag and enum keys.
            this.DeclareProperty(new Sensor.Core.Property(0x5120, "Sensor.Function.Calibration.EdgePosition.Edge.Filter", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5121, "Sensor.Function.Calibration.EdgePosition.Edge.Threshold", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5122, "Sensor.Function.Calibration.EdgePosition.Edge.Transition", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5124, "Sensor.Function.Calibration.EdgePosition.Edge.RequiredPercentage", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5130, "Sensor.Function.Calibration.EdgePosition.Filter.OnlyFirst.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5133, "Sensor.Function.Calibration.EdgePosition.Filter.Neighborhood.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5136, "Sensor.Function.Calibration.EdgePosition.Filter.ObjectDistance.Active", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5137, "Sensor.Function.Calibration.EdgePosition.Filter.ObjectDistance.MaxDistance", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));

            this.DeclareProperty(new Sensor.Core.Property(0x5150, "Sensor.Function.Calibration.EdgePosition.MeasurementType", Sensor.IO.Properties.Int32Value.Int32TypeCode));
            this.DeclareProperty(new Sensor.Core.Property(0x5160, "Sensor.Function.Calibration.EdgePosition.Target.Distance", Sensor.IO.Properties.DoubleValue.DoubleTypeCode));
        }

        /// <summary>
        /// Shared by the builder's base call and by the context's FunctionTypeCode, so both report
        /// the same type.
        /// </summary>
        public static readonly short CalibrationEdgePositionTypeCode = 11;
        public static readonly List<FunctionClass> Classes = new List<FunctionClass>() { FunctionClass.calibration };
    }

    public class CalibrationEdgePositionBuilder : FunctionBuilder
    {
        /// <summary>
        /// Hands the shared type code, a localized type name, the static class list and a resource
        /// to the base builder.
        /// </summary>
        public CalibrationEdgePositionBuilder() : 
            base(Functions.CalibrationEdgePosition.CalibrationEdgePositionTypeCode, 
                  Sensor.Properties.Resources.FunctionTypeNameEdgePosition,
                  Functions.CalibrationEdgePosition.Classes,
                  Sensor.Properties.Resources.fEdgePosition)
        { }

        public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
        {
            // Creates a new function on each call, bound to the given key and parent, with this
            // builder passed along.
            return new CalibrationEdgePosition(key, parent, this);
        }
    }

    public class CalibrationEdgePositionContext : FunctionContext
    {
        public CalibrationEdgePositionContext(CalibrationEdgePosition function)
            : base(function)
        {
        }

        public override IDictionary<string, string> FormattedResults
        {
            get
            {
                // A new dictionary is filled on each read, keyed by localized result names.
                IDictionary<string, string> results = new Dictionary<string, string>();
                Model.Functions.CalibrationEdgePosition function = (Model.Functions.CalibrationEdgePosition)this.Function;
                string s = Resources.ResultPixelFormat;

                string s2 = Resources.ResultNameDistance;
                // The distance is formatted with the pixel format string, while the two pixel
                // sizes below go through getFormatedMm.
                results[s2] = String.Format(s, function.ResultDistance);

                s2 = Resources.ResultNamePixelSizeX;
                results[s2] = CalibrationEdgePositionContext.getFormatedMm(function.ResultPixelSizeX);

                s2 = Resources.ResultNamePixelSizeY;
                results[s2] = CalibrationEdgePositionContext.getFormatedMm(function.ResultPixelSizeY);

                s2 = Resources.ResultEdgePercantage;
                // Integer division truncates the stored value: 87500 becomes 87, the same whole
                // number that GetFormattedResults gets from the 87.5 written to file.
                results[s2] = (new PercentFormatter()).Format(function.ResultEdgePercantage / 1000);


                // Runs after all four entries are in place; the dictionary is passed by ref so
                // ErrorTest can change or add entries for the current result type.
                this.ErrorTest(this.Function.ResultType, ref results);

                return results;
            }
        }

        public override string FileFormattedResults
        {
            get
            {
                // Uses en-US so that doubles are written with a period as decimal separator
                // whatever the current culture is.
                IFormatProvider format = new CultureInfo("en-US");
                Model.Functions.CalibrationEdgePosition function = (Model.Functions.CalibrationEdgePosition)this.Function;
                // Layout is type code, name, result, cycle time, the count 4, then distance, pixel
                // size X, pixel size Y and edge percentage, each followed by a semicolon, so the
                // line ends with a trailing separator. Unlike FormattedResults, the percentage is
                // divided by 1000d and keeps its fraction, for example 87500 becomes 87.5.
                return function.TypeCode + ";" +
                        function.Name + ";" +
                        function.Result + ";" +
                        function.CycleTime + ";4;" +  //4 results
                        function.ResultDistance.ToString(format) + ";" +
                        function.ResultPixelSizeX.ToString(format) + ";" +
                        function.ResultPixelSizeY.ToString(format) + ";" +
                        (function.ResultEdgePercantage / 1000d).ToString(format) + ";";
            }
        }

        public override string TestAreaName
        {
            get { return ""; }
        }

        public override short FunctionTypeCode
        {
            get { return CalibrationEdgePosition.CalibrationEdgePositionTypeCode; }
        }

        /// <summary>
        /// Only index 0 produces text, the distance formatted with the calibration format string;
        /// every other index falls through.
        /// </summary>
        public override string GetShortResult(int number)
        {
            string s = Resources.ResultCalibrationFormat;
            Model.Functions.CalibrationEdgePosition function = (Model.Functions.CalibrationEdgePosition)this.Function;
            switch (number)
            {
                case 0:
                    return Sensor.Properties.Resources.ResultNameDistance + ": " + String.Format(s, function.ResultDistance);
            }
            return "";
        }

        /// <summary>
        /// Expects just the four result fields of a file line, in the order FileFormattedResults
        /// writes them, and parses them with the same en-US culture.
        /// </summary>
        public static IDictionary<string, string> GetFormattedResults(String[] line)
        {
            IFormatProvider format = new CultureInfo("en-US");
            IDictionary<string, string> results = new Dictionary<string, string>();
            int l = line.Length;
            string s;

            // Any other field count gives a single ParseError entry under an empty key instead of
            // partial results.
            if (l == 4) // ResultDistance, ResultPixelSizeX, ResultPixelSizeY, ResultEdgePercantage
            {
                s = Resources.ResultNameDistance;
                string s2 = Resources.ResultPixelFormat;
                // Each field has its own try block, so one unparsable value only marks that entry
                // as ParseError and the remaining fields are still formatted.
                try
                {
                    // The value is parsed as Single even though it was written from a double, so
                    // it is formatted at float precision.
                    results[s] = String.Format(s2, Single.Parse(line[0], format));
                }
                catch
                {
                    results[s] = Resources.ParseError;
                }


                s = Resources.ResultNamePixelSizeX;
                try
                {
                    results[s] = CalibrationEdgePositionContext.getFormatedMm(Single.Parse(line[1], format));
                }
                catch
                {
                    results[s] = Resources.ParseError;
                }

                s = Resources.ResultNamePixelSizeY;
                try
                {
                    results[s] = CalibrationEdgePositionContext.getFormatedMm(Single.Parse(line[2], format));
                }
                catch
                {
                    results[s] = Resources.ParseError;
                }

                s = Resources.ResultEdgePercantage;
                try
                {
                    // The file holds the percentage already divided by 1000, for example 87.5, and
                    // the int cast truncates it to 87, matching what FormattedResults shows.
                    results[s] = (new PercentFormatter()).Format((int)Single.Parse(line[3], format));
                }
                catch
                {
                    results[s] = Resources.ParseError;
                }
            }
            else
            {
                results[String.Empty] = Resources.ParseError;
            }

            return results;
        }
    }
}
