/*
 * Registers the field-of-view calibration function type by its type code, localized name and
 * classes, and builds function objects of that type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Sensor.Core;
using Sensor.IO;
using Sensor.Properties;

namespace Sensor.Model.Functions
{
    public class CalibrationFieldOfViewBuilder : FunctionBuilder
    {
        public CalibrationFieldOfViewBuilder() : base(Functions.CalibrationFieldOfView.CalibrationFieldOfViewTypeCode, CalibrationFieldOfViewBuilder.FieldOfViewTypeName, Functions.CalibrationFieldOfView.Classes, null)
        { }

        public static string FieldOfViewTypeName
        {
            get
            {
                return Resources.FunctionTypeNameFieldOfView;
            }
        }

        /// <summary>
        /// The tracking flag is ignored: every call yields a plain CalibrationFieldOfView for the
        /// given key and program.
        /// </summary>
        public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
        {
            return new CalibrationFieldOfView(key, parent);
        }
    }
}
