namespace Sensor.Properties {
    // The strongly typed resources of the program (007 and 009 share them): texts, format strings and images.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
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

        
        internal static string ActivateProgramTitle {
            get {
                return ResourceManager.GetString("ActivateProgramTitle", resourceCulture);
            }
        }
        
        internal static string ActivatingProgram {
            get {
                return ResourceManager.GetString("ActivatingProgram", resourceCulture);
            }
        }
        
        internal static string AddDevice {
            get {
                return ResourceManager.GetString("AddDevice", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap AddDeviceSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AddDeviceSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap AddTableHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AddTableHS", resourceCulture)));
            }
        }
        
        internal static string BatchTestFailure {
            get {
                return ResourceManager.GetString("BatchTestFailure", resourceCulture);
            }
        }
        
        internal static string BatchTestFailureOne {
            get {
                return ResourceManager.GetString("BatchTestFailureOne", resourceCulture);
            }
        }
        
        internal static string BlockEndError {
            get {
                return ResourceManager.GetString("BlockEndError", resourceCulture);
            }
        }
        
        internal static string BlockEndLengthError {
            get {
                return ResourceManager.GetString("BlockEndLengthError", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Blue {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Blue", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap ButtonNext16black {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ButtonNext16black", resourceCulture)));
            }
        }
        
        internal static string CalibrationDifferentQuestion {
            get {
                return ResourceManager.GetString("CalibrationDifferentQuestion", resourceCulture);
            }
        }
        
        internal static string CalibrationDifferentTitle {
            get {
                return ResourceManager.GetString("CalibrationDifferentTitle", resourceCulture);
            }
        }
        
        internal static string CalibrationName {
            get {
                return ResourceManager.GetString("CalibrationName", resourceCulture);
            }
        }
        
        internal static string ChangeIPGuiConnected {
            get {
                return ResourceManager.GetString("ChangeIPGuiConnected", resourceCulture);
            }
        }
        
        internal static string ChangeIPNotAllowed {
            get {
                return ResourceManager.GetString("ChangeIPNotAllowed", resourceCulture);
            }
        }
        
        internal static string ChangeIPPasswordSet {
            get {
                return ResourceManager.GetString("ChangeIPPasswordSet", resourceCulture);
            }
        }
        
        internal static string ChangeIPYouConnected {
            get {
                return ResourceManager.GetString("ChangeIPYouConnected", resourceCulture);
            }
        }
        
        internal static string ChangePasswordInternalError {
            get {
                return ResourceManager.GetString("ChangePasswordInternalError", resourceCulture);
            }
        }
        
        internal static string ChangePasswordPasswordError {
            get {
                return ResourceManager.GetString("ChangePasswordPasswordError", resourceCulture);
            }
        }
        
        internal static string ChangePlcError {
            get {
                return ResourceManager.GetString("ChangePlcError", resourceCulture);
            }
        }
        
        internal static string ChangeUserNameInternalError {
            get {
                return ResourceManager.GetString("ChangeUserNameInternalError", resourceCulture);
            }
        }
        
        internal static string ChangeUserNamePasswordError {
            get {
                return ResourceManager.GetString("ChangeUserNamePasswordError", resourceCulture);
            }
        }
        
        internal static string ConfirmOverride {
            get {
                return ResourceManager.GetString("ConfirmOverride", resourceCulture);
            }
        }
        
        internal static string ConfirmSeveralOverride {
            get {
                return ResourceManager.GetString("ConfirmSeveralOverride", resourceCulture);
            }
        }
        
        internal static string ConnectButtonConnect {
            get {
                return ResourceManager.GetString("ConnectButtonConnect", resourceCulture);
            }
        }
        
        internal static string ConnectButtonDisconnect {
            get {
                return ResourceManager.GetString("ConnectButtonDisconnect", resourceCulture);
            }
        }
        
        internal static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }
        
        internal static string ConnectionFailedMessageFormat {
            get {
                return ResourceManager.GetString("ConnectionFailedMessageFormat", resourceCulture);
            }
        }
        
        internal static string ConnectionFailedMessageSimulator {
            get {
                return ResourceManager.GetString("ConnectionFailedMessageSimulator", resourceCulture);
            }
        }
        
        internal static string Correlation60Information {
            get {
                return ResourceManager.GetString("Correlation60Information", resourceCulture);
            }
        }
        
        internal static string Correlation70Information {
            get {
                return ResourceManager.GetString("Correlation70Information", resourceCulture);
            }
        }
        
        internal static string CouldNotReadFile {
            get {
                return ResourceManager.GetString("CouldNotReadFile", resourceCulture);
            }
        }
        
        internal static string CouldNotReadProgramFile {
            get {
                return ResourceManager.GetString("CouldNotReadProgramFile", resourceCulture);
            }
        }
        
        internal static string CreateFunctionError {
            get {
                return ResourceManager.GetString("CreateFunctionError", resourceCulture);
            }
        }
        
        internal static string DMTypeAbsoluteMaximum {
            get {
                return ResourceManager.GetString("DMTypeAbsoluteMaximum", resourceCulture);
            }
        }
        
        internal static string DMTypeAbsoluteMinimum {
            get {
                return ResourceManager.GetString("DMTypeAbsoluteMinimum", resourceCulture);
            }
        }
        
        internal static string DMTypeAllWithinTolerance {
            get {
                return ResourceManager.GetString("DMTypeAllWithinTolerance", resourceCulture);
            }
        }
        
        internal static string DMTypeAllWithinToleranceCircle {
            get {
                return ResourceManager.GetString("DMTypeAllWithinToleranceCircle", resourceCulture);
            }
        }
        
        internal static string DMTypeAverage {
            get {
                return ResourceManager.GetString("DMTypeAverage", resourceCulture);
            }
        }
        
        internal static string DMTypeMaximumDistance {
            get {
                return ResourceManager.GetString("DMTypeMaximumDistance", resourceCulture);
            }
        }
        
        internal static string DMTypeMinimumDistance {
            get {
                return ResourceManager.GetString("DMTypeMinimumDistance", resourceCulture);
            }
        }
        
        internal static string DMTypeOpeningMaximum {
            get {
                return ResourceManager.GetString("DMTypeOpeningMaximum", resourceCulture);
            }
        }
        
        internal static string DMTypeOpeningMinimum {
            get {
                return ResourceManager.GetString("DMTypeOpeningMinimum", resourceCulture);
            }
        }
        
        internal static string DeactivateProcessCommunication {
            get {
                return ResourceManager.GetString("DeactivateProcessCommunication", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap DeleteDevice {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DeleteDevice", resourceCulture)));
            }
        }
        
        internal static string DeleteProgram {
            get {
                return ResourceManager.GetString("DeleteProgram", resourceCulture);
            }
        }
        
        internal static string DeleteProgramQuestion {
            get {
                return ResourceManager.GetString("DeleteProgramQuestion", resourceCulture);
            }
        }
        
        internal static string DeleteProgramTitle {
            get {
                return ResourceManager.GetString("DeleteProgramTitle", resourceCulture);
            }
        }
        
        internal static string DeleteViewError {
            get {
                return ResourceManager.GetString("DeleteViewError", resourceCulture);
            }
        }
        
        internal static string DeleteViewQuestion {
            get {
                return ResourceManager.GetString("DeleteViewQuestion", resourceCulture);
            }
        }
        
        internal static string DeleteViewTitle {
            get {
                return ResourceManager.GetString("DeleteViewTitle", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateError {
            get {
                return ResourceManager.GetString("DeviceUpdateError", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateErrorCode {
            get {
                return ResourceManager.GetString("DeviceUpdateErrorCode", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateInternalErrorCode {
            get {
                return ResourceManager.GetString("DeviceUpdateInternalErrorCode", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateInvalidError {
            get {
                return ResourceManager.GetString("DeviceUpdateInvalidError", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateInvalidErrorCode {
            get {
                return ResourceManager.GetString("DeviceUpdateInvalidErrorCode", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateMinimalVersionError {
            get {
                return ResourceManager.GetString("DeviceUpdateMinimalVersionError", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateOK {
            get {
                return ResourceManager.GetString("DeviceUpdateOK", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateSaveError {
            get {
                return ResourceManager.GetString("DeviceUpdateSaveError", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateSystemTypeError {
            get {
                return ResourceManager.GetString("DeviceUpdateSystemTypeError", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateUnsupportedError {
            get {
                return ResourceManager.GetString("DeviceUpdateUnsupportedError", resourceCulture);
            }
        }
        
        internal static string DeviceUpdateVersionError {
            get {
                return ResourceManager.GetString("DeviceUpdateVersionError", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap DigitalIOSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DigitalIOSH", resourceCulture)));
            }
        }
        
        internal static string DisableImageCapturing {
            get {
                return ResourceManager.GetString("DisableImageCapturing", resourceCulture);
            }
        }
        
        internal static string Disconnecting {
            get {
                return ResourceManager.GetString("Disconnecting", resourceCulture);
            }
        }
        
        internal static string DownloadedProgramSaveError {
            get {
                return ResourceManager.GetString("DownloadedProgramSaveError", resourceCulture);
            }
        }
        
        internal static string DownloadingProgram {
            get {
                return ResourceManager.GetString("DownloadingProgram", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap EditDevice {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EditDevice", resourceCulture)));
            }
        }
        
        internal static string EditItem {
            get {
                return ResourceManager.GetString("EditItem", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap EditNetworkCamatSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EditNetworkCamatSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap EditPermission {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EditPermission", resourceCulture)));
            }
        }
        
        internal static string EnableImageCapturing {
            get {
                return ResourceManager.GetString("EnableImageCapturing", resourceCulture);
            }
        }
        
        internal static string ErrorBoxTitle {
            get {
                return ResourceManager.GetString("ErrorBoxTitle", resourceCulture);
            }
        }
        
        internal static string ErrorLowerValue {
            get {
                return ResourceManager.GetString("ErrorLowerValue", resourceCulture);
            }
        }
        
        internal static string ErrorUpperValue {
            get {
                return ResourceManager.GetString("ErrorUpperValue", resourceCulture);
            }
        }
        
        internal static string ExactOneCharError {
            get {
                return ResourceManager.GetString("ExactOneCharError", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap ExitCC {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ExitCC", resourceCulture)));
            }
        }
        
        internal static string FatalIOErrorMessage {
            get {
                return ResourceManager.GetString("FatalIOErrorMessage", resourceCulture);
            }
        }
        
        internal static string ForbiddenCharError {
            get {
                return ResourceManager.GetString("ForbiddenCharError", resourceCulture);
            }
        }
        
        internal static string FromToIntegerError {
            get {
                return ResourceManager.GetString("FromToIntegerError", resourceCulture);
            }
        }
        
        internal static string FromToNumbersError {
            get {
                return ResourceManager.GetString("FromToNumbersError", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap FunctionTest {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("FunctionTest", resourceCulture)));
            }
        }
        
        internal static string FunctionTypeCalibration {
            get {
                return ResourceManager.GetString("FunctionTypeCalibration", resourceCulture);
            }
        }
        
        internal static string FunctionTypeCompletenessInspection {
            get {
                return ResourceManager.GetString("FunctionTypeCompletenessInspection", resourceCulture);
            }
        }
        
        internal static string FunctionTypeCustom {
            get {
                return ResourceManager.GetString("FunctionTypeCustom", resourceCulture);
            }
        }
        
        internal static string FunctionTypeMeasurement {
            get {
                return ResourceManager.GetString("FunctionTypeMeasurement", resourceCulture);
            }
        }
        
        internal static string FunctionTypeObjectVerification {
            get {
                return ResourceManager.GetString("FunctionTypeObjectVerification", resourceCulture);
            }
        }
        
        internal static string FunctionTypeSurfaceInspection {
            get {
                return ResourceManager.GetString("FunctionTypeSurfaceInspection", resourceCulture);
            }
        }
        
        internal static string FunctionTypeTracking {
            get {
                return ResourceManager.GetString("FunctionTypeTracking", resourceCulture);
            }
        }
        
        internal static string GTFunctionType {
            get {
                return ResourceManager.GetString("GTFunctionType", resourceCulture);
            }
        }
        
        internal static string GTGeneralInformation {
            get {
                return ResourceManager.GetString("GTGeneralInformation", resourceCulture);
            }
        }
        
        internal static string GTParameters {
            get {
                return ResourceManager.GetString("GTParameters", resourceCulture);
            }
        }
        
        internal static string GTProgramsOnDevice {
            get {
                return ResourceManager.GetString("GTProgramsOnDevice", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap GetPermission {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("GetPermission", resourceCulture)));
            }
        }
        
        internal static string GetPropertyError {
            get {
                return ResourceManager.GetString("GetPropertyError", resourceCulture);
            }
        }
        
        internal static string GettingDataFromDevice {
            get {
                return ResourceManager.GetString("GettingDataFromDevice", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Gray {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Gray", resourceCulture)));
            }
        }
        
        internal static string Greater0NumbersError {
            get {
                return ResourceManager.GetString("Greater0NumbersError", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Green {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Green", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap HTMLSubmitHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("HTMLSubmitHS", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Help {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Help", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap HomeHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("HomeHS", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Info {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Info", resourceCulture)));
            }
        }
        
        internal static string InfoBoxTitle {
            get {
                return ResourceManager.GetString("InfoBoxTitle", resourceCulture);
            }
        }
        
        internal static string IntegerErrorText {
            get {
                return ResourceManager.GetString("IntegerErrorText", resourceCulture);
            }
        }
        
        internal static string Interface {
            get {
                return ResourceManager.GetString("Interface", resourceCulture);
            }
        }
        
        internal static string InvalidFileNameError {
            get {
                return ResourceManager.GetString("InvalidFileNameError", resourceCulture);
            }
        }
        
        internal static string InvalidProgramFile {
            get {
                return ResourceManager.GetString("InvalidProgramFile", resourceCulture);
            }
        }
        
        internal static string JPGTransferSaveImage {
            get {
                return ResourceManager.GetString("JPGTransferSaveImage", resourceCulture);
            }
        }
        
        internal static string LightingInterface {
            get {
                return ResourceManager.GetString("LightingInterface", resourceCulture);
            }
        }
        
        internal static string LoginInternalError {
            get {
                return ResourceManager.GetString("LoginInternalError", resourceCulture);
            }
        }
        
        internal static string LoginPasswordError {
            get {
                return ResourceManager.GetString("LoginPasswordError", resourceCulture);
            }
        }
        
        internal static string ManageDevice {
            get {
                return ResourceManager.GetString("ManageDevice", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap NetworkCamatSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("NetworkCamatSH", resourceCulture)));
            }
        }
        
        internal static string NetworkDeviceManagerToolTipGreen {
            get {
                return ResourceManager.GetString("NetworkDeviceManagerToolTipGreen", resourceCulture);
            }
        }
        
        internal static string NetworkDeviceManagerToolTipGreenKey {
            get {
                return ResourceManager.GetString("NetworkDeviceManagerToolTipGreenKey", resourceCulture);
            }
        }
        
        internal static string NetworkDeviceManagerToolTipGreenUser {
            get {
                return ResourceManager.GetString("NetworkDeviceManagerToolTipGreenUser", resourceCulture);
            }
        }
        
        internal static string NetworkDeviceManagerToolTipRed {
            get {
                return ResourceManager.GetString("NetworkDeviceManagerToolTipRed", resourceCulture);
            }
        }
        
        internal static string NetworkDeviceManagerToolTipYellow {
            get {
                return ResourceManager.GetString("NetworkDeviceManagerToolTipYellow", resourceCulture);
            }
        }
        
        internal static string NetworkDeviceManagerToolTipYellowKey {
            get {
                return ResourceManager.GetString("NetworkDeviceManagerToolTipYellowKey", resourceCulture);
            }
        }
        
        internal static string NetworkDeviceManagerToolTipYellowUser {
            get {
                return ResourceManager.GetString("NetworkDeviceManagerToolTipYellowUser", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap NewDocumentHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("NewDocumentHS", resourceCulture)));
            }
        }
        
        internal static string NewProgramErrorInsufficientLicence {
            get {
                return ResourceManager.GetString("NewProgramErrorInsufficientLicence", resourceCulture);
            }
        }
        
        internal static string NewProgramErrorInvalidName {
            get {
                return ResourceManager.GetString("NewProgramErrorInvalidName", resourceCulture);
            }
        }
        
        internal static string NewProgramErrorMaximumNumberOfProgramsReached {
            get {
                return ResourceManager.GetString("NewProgramErrorMaximumNumberOfProgramsReached", resourceCulture);
            }
        }
        
        internal static string NewProgramErrorOutOfMemory {
            get {
                return ResourceManager.GetString("NewProgramErrorOutOfMemory", resourceCulture);
            }
        }
        
        internal static string NewProgramFailed {
            get {
                return ResourceManager.GetString("NewProgramFailed", resourceCulture);
            }
        }
        
        internal static string NewProgramQuestion {
            get {
                return ResourceManager.GetString("NewProgramQuestion", resourceCulture);
            }
        }
        
        internal static string NewProgramTitle {
            get {
                return ResourceManager.GetString("NewProgramTitle", resourceCulture);
            }
        }
        
        internal static string NoDisconnect {
            get {
                return ResourceManager.GetString("NoDisconnect", resourceCulture);
            }
        }
        
        internal static string NoDisconnectNoReboot {
            get {
                return ResourceManager.GetString("NoDisconnectNoReboot", resourceCulture);
            }
        }
        
        internal static string NoRebootOnDisconnect {
            get {
                return ResourceManager.GetString("NoRebootOnDisconnect", resourceCulture);
            }
        }
        
        internal static string NoType {
            get {
                return ResourceManager.GetString("NoType", resourceCulture);
            }
        }
        
        internal static string NotAssigned {
            get {
                return ResourceManager.GetString("NotAssigned", resourceCulture);
            }
        }
        
        internal static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        internal static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
        
        internal static string OnlyDigitsError {
            get {
                return ResourceManager.GetString("OnlyDigitsError", resourceCulture);
            }
        }
        
        internal static string OnlyNumbersError {
            get {
                return ResourceManager.GetString("OnlyNumbersError", resourceCulture);
            }
        }
        
        internal static string OnlyPositiveNumbersError {
            get {
                return ResourceManager.GetString("OnlyPositiveNumbersError", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap OpenImageSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("OpenImageSH", resourceCulture)));
            }
        }
        
        internal static string OpenProgramError {
            get {
                return ResourceManager.GetString("OpenProgramError", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorFlashMemoryFull {
            get {
                return ResourceManager.GetString("OpenProgramErrorFlashMemoryFull", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorInsufficientLicence {
            get {
                return ResourceManager.GetString("OpenProgramErrorInsufficientLicence", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorInvalidName {
            get {
                return ResourceManager.GetString("OpenProgramErrorInvalidName", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorMaximumNumberOfProgramsReached {
            get {
                return ResourceManager.GetString("OpenProgramErrorMaximumNumberOfProgramsReached", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorOutOfMemory {
            get {
                return ResourceManager.GetString("OpenProgramErrorOutOfMemory", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorProgramDataError {
            get {
                return ResourceManager.GetString("OpenProgramErrorProgramDataError", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorProgramDataVersion {
            get {
                return ResourceManager.GetString("OpenProgramErrorProgramDataVersion", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorProgramUnsupported {
            get {
                return ResourceManager.GetString("OpenProgramErrorProgramUnsupported", resourceCulture);
            }
        }
        
        internal static string OpenProgramErrorTooManyFunctions {
            get {
                return ResourceManager.GetString("OpenProgramErrorTooManyFunctions", resourceCulture);
            }
        }
        
        internal static string OpenProgramFromPCOneQuestion {
            get {
                return ResourceManager.GetString("OpenProgramFromPCOneQuestion", resourceCulture);
            }
        }
        
        internal static string OpenProgramFromPCTitle {
            get {
                return ResourceManager.GetString("OpenProgramFromPCTitle", resourceCulture);
            }
        }
        
        internal static string OpenProgramQuestion {
            get {
                return ResourceManager.GetString("OpenProgramQuestion", resourceCulture);
            }
        }
        
        internal static string OpeningProgramFromPC {
            get {
                return ResourceManager.GetString("OpeningProgramFromPC", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap OptionsHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("OptionsHS", resourceCulture)));
            }
        }
        
        internal static string OutNameFormat2 {
            get {
                return ResourceManager.GetString("OutNameFormat2", resourceCulture);
            }
        }
        
        internal static string PatternOptimization {
            get {
                return ResourceManager.GetString("PatternOptimization", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap PlayHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PlayHS", resourceCulture)));
            }
        }
        
        internal static string PlcIdInUse {
            get {
                return ResourceManager.GetString("PlcIdInUse", resourceCulture);
            }
        }
        
        internal static string ProcessComSaveReboot {
            get {
                return ResourceManager.GetString("ProcessComSaveReboot", resourceCulture);
            }
        }
        
        internal static string ProcessComSaveRebootManually {
            get {
                return ResourceManager.GetString("ProcessComSaveRebootManually", resourceCulture);
            }
        }
        
        internal static string ProcessComSaveRebootTitle {
            get {
                return ResourceManager.GetString("ProcessComSaveRebootTitle", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap ProgramManagerSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ProgramManagerSH", resourceCulture)));
            }
        }
        
        internal static string ProgramPartMissingError {
            get {
                return ResourceManager.GetString("ProgramPartMissingError", resourceCulture);
            }
        }
        
        internal static string ProgramToNewError {
            get {
                return ResourceManager.GetString("ProgramToNewError", resourceCulture);
            }
        }
        
        internal static string ProgramnameAlreadyExists {
            get {
                return ResourceManager.GetString("ProgramnameAlreadyExists", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Properties {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Properties", resourceCulture)));
            }
        }
        
        internal static string Protocol {
            get {
                return ResourceManager.GetString("Protocol", resourceCulture);
            }
        }
        
        internal static string Protocol3964RName {
            get {
                return ResourceManager.GetString("Protocol3964RName", resourceCulture);
            }
        }
        
        internal static string ProtocolASCII {
            get {
                return ResourceManager.GetString("ProtocolASCII", resourceCulture);
            }
        }
        
        internal static string ProtocolCANopen {
            get {
                return ResourceManager.GetString("ProtocolCANopen", resourceCulture);
            }
        }
        
        internal static string ProtocolSchunkName {
            get {
                return ResourceManager.GetString("ProtocolSchunkName", resourceCulture);
            }
        }
        
        internal static string ProtocolSercosFspIO {
            get {
                return ResourceManager.GetString("ProtocolSercosFspIO", resourceCulture);
            }
        }
        
        internal static string ProtocolUnknown {
            get {
                return ResourceManager.GetString("ProtocolUnknown", resourceCulture);
            }
        }
        
        internal static string QuitProgramQuestion {
            get {
                return ResourceManager.GetString("QuitProgramQuestion", resourceCulture);
            }
        }
        
        internal static string QuitProgramQuestionDevice {
            get {
                return ResourceManager.GetString("QuitProgramQuestionDevice", resourceCulture);
            }
        }
        
        internal static string QuitProgramTitle {
            get {
                return ResourceManager.GetString("QuitProgramTitle", resourceCulture);
            }
        }
        
        internal static string RebootOnDisconnectFailed {
            get {
                return ResourceManager.GetString("RebootOnDisconnectFailed", resourceCulture);
            }
        }
        
        internal static string RebootQuestion {
            get {
                return ResourceManager.GetString("RebootQuestion", resourceCulture);
            }
        }
        
        internal static string RebootTitle {
            get {
                return ResourceManager.GetString("RebootTitle", resourceCulture);
            }
        }
        
        internal static string RebootingDevice {
            get {
                return ResourceManager.GetString("RebootingDevice", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Red {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Red", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Rename {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Rename", resourceCulture)));
            }
        }
        
        internal static string RenameProgram {
            get {
                return ResourceManager.GetString("RenameProgram", resourceCulture);
            }
        }
        
        internal static string ResetToFactorySettings {
            get {
                return ResourceManager.GetString("ResetToFactorySettings", resourceCulture);
            }
        }
        
        internal static string ResetToFactorySettingsFailed {
            get {
                return ResourceManager.GetString("ResetToFactorySettingsFailed", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Sandglass {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Sandglass", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap SaveAsFormDesignSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SaveAsFormDesignSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap SaveFormDesignHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SaveFormDesignHS", resourceCulture)));
            }
        }
        
        internal static string SaveIPSettings {
            get {
                return ResourceManager.GetString("SaveIPSettings", resourceCulture);
            }
        }
        
        internal static string SaveIPSettingsFailed {
            get {
                return ResourceManager.GetString("SaveIPSettingsFailed", resourceCulture);
            }
        }
        
        internal static string SaveIPSettingsFlashMemoryError {
            get {
                return ResourceManager.GetString("SaveIPSettingsFlashMemoryError", resourceCulture);
            }
        }
        
        internal static string SaveIPSettingsInternalErrorCode {
            get {
                return ResourceManager.GetString("SaveIPSettingsInternalErrorCode", resourceCulture);
            }
        }
        
        internal static string SaveImageFailed {
            get {
                return ResourceManager.GetString("SaveImageFailed", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap SaveImageSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("SaveImageSH", resourceCulture)));
            }
        }
        
        internal static string SavePassword {
            get {
                return ResourceManager.GetString("SavePassword", resourceCulture);
            }
        }
        
        internal static string SavePasswordFailed {
            get {
                return ResourceManager.GetString("SavePasswordFailed", resourceCulture);
            }
        }
        
        internal static string SaveProgram {
            get {
                return ResourceManager.GetString("SaveProgram", resourceCulture);
            }
        }
        
        internal static string SaveProgramErrorFlashMemoryFull {
            get {
                return ResourceManager.GetString("SaveProgramErrorFlashMemoryFull", resourceCulture);
            }
        }
        
        internal static string SaveProgramErrorInsufficientLicence {
            get {
                return ResourceManager.GetString("SaveProgramErrorInsufficientLicence", resourceCulture);
            }
        }
        
        internal static string SaveProgramErrorMaximumNumberOfProgramsReached {
            get {
                return ResourceManager.GetString("SaveProgramErrorMaximumNumberOfProgramsReached", resourceCulture);
            }
        }
        
        internal static string SaveProgramErrorOutOfMemory {
            get {
                return ResourceManager.GetString("SaveProgramErrorOutOfMemory", resourceCulture);
            }
        }
        
        internal static string SaveProgramErrorProgramDataError {
            get {
                return ResourceManager.GetString("SaveProgramErrorProgramDataError", resourceCulture);
            }
        }
        
        internal static string SaveProgramFailed {
            get {
                return ResourceManager.GetString("SaveProgramFailed", resourceCulture);
            }
        }
        
        internal static string SaveSettings {
            get {
                return ResourceManager.GetString("SaveSettings", resourceCulture);
            }
        }
        
        internal static string SaveSettingsFailed {
            get {
                return ResourceManager.GetString("SaveSettingsFailed", resourceCulture);
            }
        }
        
        internal static string SaveViewError {
            get {
                return ResourceManager.GetString("SaveViewError", resourceCulture);
            }
        }
        
        internal static string SchunkSystemOfUnits1 {
            get {
                return ResourceManager.GetString("SchunkSystemOfUnits1", resourceCulture);
            }
        }
        
        internal static string SchunkSystemOfUnits2 {
            get {
                return ResourceManager.GetString("SchunkSystemOfUnits2", resourceCulture);
            }
        }
        
        internal static string SetPropertyError {
            get {
                return ResourceManager.GetString("SetPropertyError", resourceCulture);
            }
        }
        
        internal static string SettingDataToDevice {
            get {
                return ResourceManager.GetString("SettingDataToDevice", resourceCulture);
            }
        }
        
        internal static string SingleTest {
            get {
                return ResourceManager.GetString("SingleTest", resourceCulture);
            }
        }
        
        internal static string StatusBarProgramNotSaved {
            get {
                return ResourceManager.GetString("StatusBarProgramNotSaved", resourceCulture);
            }
        }
        
        internal static string StatusBarProgramSaved {
            get {
                return ResourceManager.GetString("StatusBarProgramSaved", resourceCulture);
            }
        }
        
        internal static string StatusBarSettingsNotSaved {
            get {
                return ResourceManager.GetString("StatusBarSettingsNotSaved", resourceCulture);
            }
        }
        
        internal static string StatusBarSettingsSaved {
            get {
                return ResourceManager.GetString("StatusBarSettingsSaved", resourceCulture);
            }
        }
        
        internal static string StatusBarUser {
            get {
                return ResourceManager.GetString("StatusBarUser", resourceCulture);
            }
        }
        
        internal static string SwitchToMonitoringQuestion {
            get {
                return ResourceManager.GetString("SwitchToMonitoringQuestion", resourceCulture);
            }
        }
        
        internal static string SwitchToMonitoringTitle {
            get {
                return ResourceManager.GetString("SwitchToMonitoringTitle", resourceCulture);
            }
        }
        
        internal static string TargetTypeFailed {
            get {
                return ResourceManager.GetString("TargetTypeFailed", resourceCulture);
            }
        }
        
        internal static string TeachError {
            get {
                return ResourceManager.GetString("TeachError", resourceCulture);
            }
        }
        
        internal static string TeachErrorInsufficientLicence {
            get {
                return ResourceManager.GetString("TeachErrorInsufficientLicence", resourceCulture);
            }
        }
        
        internal static string TeachErrorOutOfPatternMemory {
            get {
                return ResourceManager.GetString("TeachErrorOutOfPatternMemory", resourceCulture);
            }
        }
        
        internal static string TeachErrorPatternSizeTooLarge {
            get {
                return ResourceManager.GetString("TeachErrorPatternSizeTooLarge", resourceCulture);
            }
        }
        
        internal static string TeachErrorTeachAreaOutOfImage {
            get {
                return ResourceManager.GetString("TeachErrorTeachAreaOutOfImage", resourceCulture);
            }
        }
        
        internal static string TeachHint {
            get {
                return ResourceManager.GetString("TeachHint", resourceCulture);
            }
        }
        
        internal static string TeachWindow {
            get {
                return ResourceManager.GetString("TeachWindow", resourceCulture);
            }
        }
        
        internal static string TestAll {
            get {
                return ResourceManager.GetString("TestAll", resourceCulture);
            }
        }
        
        internal static string TestImageFileName {
            get {
                return ResourceManager.GetString("TestImageFileName", resourceCulture);
            }
        }
        
        internal static string TestNotRunning {
            get {
                return ResourceManager.GetString("TestNotRunning", resourceCulture);
            }
        }
        
        internal static string TestRunning {
            get {
                return ResourceManager.GetString("TestRunning", resourceCulture);
            }
        }
        
        internal static string TestWithoutTeachData {
            get {
                return ResourceManager.GetString("TestWithoutTeachData", resourceCulture);
            }
        }
        
        internal static string TestWithoutTeachDataTitle {
            get {
                return ResourceManager.GetString("TestWithoutTeachDataTitle", resourceCulture);
            }
        }
        
        internal static string TestWithoutTeachDataTracking {
            get {
                return ResourceManager.GetString("TestWithoutTeachDataTracking", resourceCulture);
            }
        }
        
        internal static string TrackingChanging {
            get {
                return ResourceManager.GetString("TrackingChanging", resourceCulture);
            }
        }
        
        internal static string TrackingChangingTitle {
            get {
                return ResourceManager.GetString("TrackingChangingTitle", resourceCulture);
            }
        }
        
        internal static string TrackingControlNoTracking {
            get {
                return ResourceManager.GetString("TrackingControlNoTracking", resourceCulture);
            }
        }
        
        internal static string TransferingUpdate {
            get {
                return ResourceManager.GetString("TransferingUpdate", resourceCulture);
            }
        }
        
        internal static string TypeCalibration {
            get {
                return ResourceManager.GetString("TypeCalibration", resourceCulture);
            }
        }
        
        internal static string TypeMonitoring {
            get {
                return ResourceManager.GetString("TypeMonitoring", resourceCulture);
            }
        }
        
        internal static string UnsupportedImageFormat {
            get {
                return ResourceManager.GetString("UnsupportedImageFormat", resourceCulture);
            }
        }
        
        internal static string UploadOverrideCurrentProgramQuestion {
            get {
                return ResourceManager.GetString("UploadOverrideCurrentProgramQuestion", resourceCulture);
            }
        }
        
        internal static string UploadProgram {
            get {
                return ResourceManager.GetString("UploadProgram", resourceCulture);
            }
        }
        
        internal static string UploadProgramError {
            get {
                return ResourceManager.GetString("UploadProgramError", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorFlashMemoryFull {
            get {
                return ResourceManager.GetString("UploadProgramErrorFlashMemoryFull", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorInsufficientLicence {
            get {
                return ResourceManager.GetString("UploadProgramErrorInsufficientLicence", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorInvalidName {
            get {
                return ResourceManager.GetString("UploadProgramErrorInvalidName", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorMaximumNumberOfProgramsReached {
            get {
                return ResourceManager.GetString("UploadProgramErrorMaximumNumberOfProgramsReached", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorOutOfMemory {
            get {
                return ResourceManager.GetString("UploadProgramErrorOutOfMemory", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorProgramDataError {
            get {
                return ResourceManager.GetString("UploadProgramErrorProgramDataError", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorProgramDataVersion {
            get {
                return ResourceManager.GetString("UploadProgramErrorProgramDataVersion", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorProgramUnsupported {
            get {
                return ResourceManager.GetString("UploadProgramErrorProgramUnsupported", resourceCulture);
            }
        }
        
        internal static string UploadProgramErrorTooManyFunctions {
            get {
                return ResourceManager.GetString("UploadProgramErrorTooManyFunctions", resourceCulture);
            }
        }
        
        internal static string UploadProgramTitle {
            get {
                return ResourceManager.GetString("UploadProgramTitle", resourceCulture);
            }
        }
        
        internal static string VersionFormat {
            get {
                return ResourceManager.GetString("VersionFormat", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap VideoCamera {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VideoCamera", resourceCulture)));
            }
        }
        
        internal static string ViewControlShowAllFunctions {
            get {
                return ResourceManager.GetString("ViewControlShowAllFunctions", resourceCulture);
            }
        }
        
        internal static string ViewControlShowNoFunction {
            get {
                return ResourceManager.GetString("ViewControlShowNoFunction", resourceCulture);
            }
        }
        
        internal static string ViewControlShowSelectedFunction {
            get {
                return ResourceManager.GetString("ViewControlShowSelectedFunction", resourceCulture);
            }
        }
        
        internal static string ViewLoadError {
            get {
                return ResourceManager.GetString("ViewLoadError", resourceCulture);
            }
        }
        
        internal static string WTCalibrationForm {
            get {
                return ResourceManager.GetString("WTCalibrationForm", resourceCulture);
            }
        }
        
        internal static string WTCameraForm {
            get {
                return ResourceManager.GetString("WTCameraForm", resourceCulture);
            }
        }
        
        internal static string WTFunctionsForm {
            get {
                return ResourceManager.GetString("WTFunctionsForm", resourceCulture);
            }
        }
        
        internal static string WTMonitoringForm {
            get {
                return ResourceManager.GetString("WTMonitoringForm", resourceCulture);
            }
        }
        
        internal static string WTOutputForm {
            get {
                return ResourceManager.GetString("WTOutputForm", resourceCulture);
            }
        }
        
        internal static string WTTrackingForm {
            get {
                return ResourceManager.GetString("WTTrackingForm", resourceCulture);
            }
        }
        
        internal static string WTViewerForm {
            get {
                return ResourceManager.GetString("WTViewerForm", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap WindowsHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("WindowsHS", resourceCulture)));
            }
        }
        
        internal static string WrongIPSettings {
            get {
                return ResourceManager.GetString("WrongIPSettings", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap XSDSchema_ClearWorkspaceCmd {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("XSDSchema_ClearWorkspaceCmd", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap Yellow {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Yellow", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap calibration {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("calibration", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap camera {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("camera", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap cameraDisabledSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("cameraDisabledSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap cameraEnabledSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("cameraEnabledSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap com {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("com", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap connectSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("connectSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap disconnectSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("disconnectSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap fullscreen {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("fullscreen", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap function {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("function", resourceCulture)));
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
        
        internal static global::System.Drawing.Bitmap openDeviceSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("openDeviceSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap openHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("openHS", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap picture {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("picture", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap repeat {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("repeat", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap results {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("results", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap saveAsSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("saveAsSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap saveDeviceAsSH {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("saveDeviceAsSH", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap saveDeviceSH2 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("saveDeviceSH2", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap saveHS {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("saveHS", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap tracking {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("tracking", resourceCulture)));
            }
        }
        
        internal static string um {
            get {
                return ResourceManager.GetString("um", resourceCulture);
            }
        }
    }
}
