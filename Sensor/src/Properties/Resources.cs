namespace Sensor.Properties {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sensor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AngleTypeName {
            get {
                return ResourceManager.GetString("AngleTypeName", resourceCulture);
            }
        }
        
        internal static string CaliperTypeName {
            get {
                return ResourceManager.GetString("CaliperTypeName", resourceCulture);
            }
        }
        
        internal static string EllipseRingSegmentTypeName {
            get {
                return ResourceManager.GetString("EllipseRingSegmentTypeName", resourceCulture);
            }
        }
        
        internal static string EllipseTypeName {
            get {
                return ResourceManager.GetString("EllipseTypeName", resourceCulture);
            }
        }
        
        internal static string ErrorCanNotAddChildren {
            get {
                return ResourceManager.GetString("ErrorCanNotAddChildren", resourceCulture);
            }
        }
        
        internal static string ErrorChildHasDifferentParent {
            get {
                return ResourceManager.GetString("ErrorChildHasDifferentParent", resourceCulture);
            }
        }
        
        internal static string ErrorDuplicateChildKey {
            get {
                return ResourceManager.GetString("ErrorDuplicateChildKey", resourceCulture);
            }
        }
        
        internal static string ErrorInvalidSegmentLength {
            get {
                return ResourceManager.GetString("ErrorInvalidSegmentLength", resourceCulture);
            }
        }
        
        internal static string ErrorKeyInvalid {
            get {
                return ResourceManager.GetString("ErrorKeyInvalid", resourceCulture);
            }
        }
        
        internal static string ErrorNegativeProgramSize {
            get {
                return ResourceManager.GetString("ErrorNegativeProgramSize", resourceCulture);
            }
        }
        
        internal static string ErrorNoExecuteHandler {
            get {
                return ResourceManager.GetString("ErrorNoExecuteHandler", resourceCulture);
            }
        }
        
        internal static string ErrorNonUniqueProperty {
            get {
                return ResourceManager.GetString("ErrorNonUniqueProperty", resourceCulture);
            }
        }
        
        internal static string ErrorNotInitialized {
            get {
                return ResourceManager.GetString("ErrorNotInitialized", resourceCulture);
            }
        }
        
        internal static string ErrorPropertyCountCanNotBeNegative {
            get {
                return ResourceManager.GetString("ErrorPropertyCountCanNotBeNegative", resourceCulture);
            }
        }
        
        internal static string ErrorPropertyTypeMismatch {
            get {
                return ResourceManager.GetString("ErrorPropertyTypeMismatch", resourceCulture);
            }
        }
        
        internal static string ErrorRootDomainMustNotHaveParent {
            get {
                return ResourceManager.GetString("ErrorRootDomainMustNotHaveParent", resourceCulture);
            }
        }
        
        internal static string ErrorTypeCodeAlreadyRegistered {
            get {
                return ResourceManager.GetString("ErrorTypeCodeAlreadyRegistered", resourceCulture);
            }
        }
        
        internal static string ErrorTypeCodeNotRegistered {
            get {
                return ResourceManager.GetString("ErrorTypeCodeNotRegistered", resourceCulture);
            }
        }
        
        internal static string ErrorUnknownGeometryElementType {
            get {
                return ResourceManager.GetString("ErrorUnknownGeometryElementType", resourceCulture);
            }
        }
        
        internal static string LocateCornerTypeName {
            get {
                return ResourceManager.GetString("LocateCornerTypeName", resourceCulture);
            }
        }
        
        internal static string MeasureCircleRingSegmentTypeName {
            get {
                return ResourceManager.GetString("MeasureCircleRingSegmentTypeName", resourceCulture);
            }
        }
        
        internal static string PolygonTypeName {
            get {
                return ResourceManager.GetString("PolygonTypeName", resourceCulture);
            }
        }
        
        internal static string PositionTypeName {
            get {
                return ResourceManager.GetString("PositionTypeName", resourceCulture);
            }
        }
        
        internal static string RectangleTypeName {
            get {
                return ResourceManager.GetString("RectangleTypeName", resourceCulture);
            }
        }
        
        internal static string RotationTypeName {
            get {
                return ResourceManager.GetString("RotationTypeName", resourceCulture);
            }
        }
        
        internal static string UnknownTypeName {
            get {
                return ResourceManager.GetString("UnknownTypeName", resourceCulture);
            }
        }
        
        internal static string UserLevelProcessEdit {
            get {
                return ResourceManager.GetString("UserLevelProcessEdit", resourceCulture);
            }
        }
        
        internal static string UserLevelProcessMonitor {
            get {
                return ResourceManager.GetString("UserLevelProcessMonitor", resourceCulture);
            }
        }
        
        internal static string UserLevelReadOnly {
            get {
                return ResourceManager.GetString("UserLevelReadOnly", resourceCulture);
            }
        }
        
        internal static string UserLevelRescue {
            get {
                return ResourceManager.GetString("UserLevelRescue", resourceCulture);
            }
        }
        
        internal static string UserLevelRoot {
            get {
                return ResourceManager.GetString("UserLevelRoot", resourceCulture);
            }
        }
        
        internal static string UserLevelUnknown {
            get {
                return ResourceManager.GetString("UserLevelUnknown", resourceCulture);
            }
        }
    }
}
