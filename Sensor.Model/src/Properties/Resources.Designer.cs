namespace Sensor.Properties {
    /// <summary>
    ///   The strongly-typed resources of Sensor.Model (the sensor model and the session controller).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Sensor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CommunicationsOpenFailed {
            get {
                return ResourceManager.GetString("CommunicationsOpenFailed", resourceCulture);
            }
        }
        
        internal static string DegreeChar {
            get {
                return ResourceManager.GetString("DegreeChar", resourceCulture);
            }
        }
        
        internal static string DegreeFormat {
            get {
                return ResourceManager.GetString("DegreeFormat", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string ErrorTypeCodeNotRegistered {
            get {
                return ResourceManager.GetString("ErrorTypeCodeNotRegistered", resourceCulture);
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fAngle {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fAngle", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fBrightnessPercentage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fBrightnessPercentage", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fCaliper {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fCaliper", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fCorrelation {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fCorrelation", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fEdgePosition {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fEdgePosition", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fEdgeRotation {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fEdgeRotation", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fFunction {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fFunction", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fGrayValueTest {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fGrayValueTest", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fLocateCircle {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fLocateCircle", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fLocateCorner {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fLocateCorner", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fMeasureCircle {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fMeasureCircle", resourceCulture)));
            }
        }
        
        /// <summary>The icon of a function type; null when the resources hold none.</summary>
        internal static global::System.Drawing.Bitmap fPixelCount {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fPixelCount", resourceCulture)));
            }
        }
        
        internal static string FunctionDoesNotBelongToProgram {
            get {
                return ResourceManager.GetString("FunctionDoesNotBelongToProgram", resourceCulture);
            }
        }
        
        internal static string FunctionType {
            get {
                return ResourceManager.GetString("FunctionType", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameAngle {
            get {
                return ResourceManager.GetString("FunctionTypeNameAngle", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameBrightnessPercentage {
            get {
                return ResourceManager.GetString("FunctionTypeNameBrightnessPercentage", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameCaliper {
            get {
                return ResourceManager.GetString("FunctionTypeNameCaliper", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameCorner {
            get {
                return ResourceManager.GetString("FunctionTypeNameCorner", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameCorrelation {
            get {
                return ResourceManager.GetString("FunctionTypeNameCorrelation", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameEdgePosition {
            get {
                return ResourceManager.GetString("FunctionTypeNameEdgePosition", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameEdgeRotation {
            get {
                return ResourceManager.GetString("FunctionTypeNameEdgeRotation", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameFieldOfView {
            get {
                return ResourceManager.GetString("FunctionTypeNameFieldOfView", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameGrayValueTest {
            get {
                return ResourceManager.GetString("FunctionTypeNameGrayValueTest", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameLocateCircle {
            get {
                return ResourceManager.GetString("FunctionTypeNameLocateCircle", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameMeasureCircle {
            get {
                return ResourceManager.GetString("FunctionTypeNameMeasureCircle", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNamePixelCount {
            get {
                return ResourceManager.GetString("FunctionTypeNamePixelCount", resourceCulture);
            }
        }
        
        internal static string FunctionTypeNameZeroTracking {
            get {
                return ResourceManager.GetString("FunctionTypeNameZeroTracking", resourceCulture);
            }
        }
        
        internal static string FunctionTypeUnknown {
            get {
                return ResourceManager.GetString("FunctionTypeUnknown", resourceCulture);
            }
        }
        
        internal static string GUIVersionError {
            get {
                return ResourceManager.GetString("GUIVersionError", resourceCulture);
            }
        }
        
        internal static string km {
            get {
                return ResourceManager.GetString("km", resourceCulture);
            }
        }
        
        internal static string m {
            get {
                return ResourceManager.GetString("m", resourceCulture);
            }
        }
        
        internal static string mm {
            get {
                return ResourceManager.GetString("mm", resourceCulture);
            }
        }
        
        internal static string nm {
            get {
                return ResourceManager.GetString("nm", resourceCulture);
            }
        }
        
        internal static string NotAuthenticatedError {
            get {
                return ResourceManager.GetString("NotAuthenticatedError", resourceCulture);
            }
        }
        
        internal static string OfflineLiveVideoChangeInvalid {
            get {
                return ResourceManager.GetString("OfflineLiveVideoChangeInvalid", resourceCulture);
            }
        }
        
        internal static string ParseError {
            get {
                return ResourceManager.GetString("ParseError", resourceCulture);
            }
        }
        
        internal static string PercentFormat {
            get {
                return ResourceManager.GetString("PercentFormat", resourceCulture);
            }
        }
        
        internal static string PositionFormat {
            get {
                return ResourceManager.GetString("PositionFormat", resourceCulture);
            }
        }
        
        internal static string ProgramStreamUnreadable {
            get {
                return ResourceManager.GetString("ProgramStreamUnreadable", resourceCulture);
            }
        }
        
        internal static string ProgramUploadRequireSeekableStream {
            get {
                return ResourceManager.GetString("ProgramUploadRequireSeekableStream", resourceCulture);
            }
        }
        
        internal static string ResultCalibrationFormat {
            get {
                return ResourceManager.GetString("ResultCalibrationFormat", resourceCulture);
            }
        }
        
        internal static string ResultCountFormat {
            get {
                return ResourceManager.GetString("ResultCountFormat", resourceCulture);
            }
        }
        
        internal static string ResultDistanceFormat {
            get {
                return ResourceManager.GetString("ResultDistanceFormat", resourceCulture);
            }
        }
        
        internal static string ResultEdgePercantage {
            get {
                return ResourceManager.GetString("ResultEdgePercantage", resourceCulture);
            }
        }
        
        internal static string ResultErrorCantProcess {
            get {
                return ResourceManager.GetString("ResultErrorCantProcess", resourceCulture);
            }
        }
        
        internal static string ResultErrorCoundNotBuildObjectCircle {
            get {
                return ResourceManager.GetString("ResultErrorCoundNotBuildObjectCircle", resourceCulture);
            }
        }
        
        internal static string ResultErrorCoundNotBuildObjectCorner {
            get {
                return ResourceManager.GetString("ResultErrorCoundNotBuildObjectCorner", resourceCulture);
            }
        }
        
        internal static string ResultErrorCoundNotBuildObjectLine {
            get {
                return ResourceManager.GetString("ResultErrorCoundNotBuildObjectLine", resourceCulture);
            }
        }
        
        internal static string ResultErrorEdgePercentageToLow {
            get {
                return ResourceManager.GetString("ResultErrorEdgePercentageToLow", resourceCulture);
            }
        }
        
        internal static string ResultErrorInvalidParameter {
            get {
                return ResourceManager.GetString("ResultErrorInvalidParameter", resourceCulture);
            }
        }
        
        internal static string ResultErrorNoEdgesFound {
            get {
                return ResourceManager.GetString("ResultErrorNoEdgesFound", resourceCulture);
            }
        }
        
        internal static string ResultErrorOverlap {
            get {
                return ResourceManager.GetString("ResultErrorOverlap", resourceCulture);
            }
        }
        
        internal static string ResultErrorTestAreaOutsideTheImage {
            get {
                return ResourceManager.GetString("ResultErrorTestAreaOutsideTheImage", resourceCulture);
            }
        }
        
        internal static string ResultNameAngle {
            get {
                return ResourceManager.GetString("ResultNameAngle", resourceCulture);
            }
        }
        
        internal static string ResultNameCount {
            get {
                return ResourceManager.GetString("ResultNameCount", resourceCulture);
            }
        }
        
        internal static string ResultNameDistance {
            get {
                return ResourceManager.GetString("ResultNameDistance", resourceCulture);
            }
        }
        
        internal static string ResultNameDistanceMax {
            get {
                return ResourceManager.GetString("ResultNameDistanceMax", resourceCulture);
            }
        }
        
        internal static string ResultNameDistanceMin {
            get {
                return ResourceManager.GetString("ResultNameDistanceMin", resourceCulture);
            }
        }
        
        internal static string ResultNameGrayValue {
            get {
                return ResourceManager.GetString("ResultNameGrayValue", resourceCulture);
            }
        }
        
        internal static string ResultNameMatch {
            get {
                return ResourceManager.GetString("ResultNameMatch", resourceCulture);
            }
        }
        
        internal static string ResultNameMaxRadius {
            get {
                return ResourceManager.GetString("ResultNameMaxRadius", resourceCulture);
            }
        }
        
        internal static string ResultNameMinRadius {
            get {
                return ResourceManager.GetString("ResultNameMinRadius", resourceCulture);
            }
        }
        
        internal static string ResultNamePercentage {
            get {
                return ResourceManager.GetString("ResultNamePercentage", resourceCulture);
            }
        }
        
        internal static string ResultNamePixelSizeX {
            get {
                return ResourceManager.GetString("ResultNamePixelSizeX", resourceCulture);
            }
        }
        
        internal static string ResultNamePixelSizeY {
            get {
                return ResourceManager.GetString("ResultNamePixelSizeY", resourceCulture);
            }
        }
        
        internal static string ResultNamePositionX {
            get {
                return ResourceManager.GetString("ResultNamePositionX", resourceCulture);
            }
        }
        
        internal static string ResultNamePositionY {
            get {
                return ResourceManager.GetString("ResultNamePositionY", resourceCulture);
            }
        }
        
        internal static string ResultNameRadius {
            get {
                return ResourceManager.GetString("ResultNameRadius", resourceCulture);
            }
        }
        
        internal static string ResultPixelFormat {
            get {
                return ResourceManager.GetString("ResultPixelFormat", resourceCulture);
            }
        }
        
        internal static string ResultRadiusFormat {
            get {
                return ResourceManager.GetString("ResultRadiusFormat", resourceCulture);
            }
        }
        
        internal static string Rotation {
            get {
                return ResourceManager.GetString("Rotation", resourceCulture);
            }
        }
        
        internal static string SearchArea {
            get {
                return ResourceManager.GetString("SearchArea", resourceCulture);
            }
        }
        
        internal static string SensorVersionBlacklisted {
            get {
                return ResourceManager.GetString("SensorVersionBlacklisted", resourceCulture);
            }
        }
        
        internal static string TestArea {
            get {
                return ResourceManager.GetString("TestArea", resourceCulture);
            }
        }
        
        internal static string TrackingFunctionName {
            get {
                return ResourceManager.GetString("TrackingFunctionName", resourceCulture);
            }
        }
        
        internal static string um {
            get {
                return ResourceManager.GetString("um", resourceCulture);
            }
        }
        
        internal static string UntitledProgramName {
            get {
                return ResourceManager.GetString("UntitledProgramName", resourceCulture);
            }
        }
    }
}
