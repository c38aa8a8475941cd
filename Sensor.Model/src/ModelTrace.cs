/*
 * Gives the model layer one shared trace source, named by Name, and numbers the events it can
 * trace. SourceEvent lists those events, and its last members are second names for earlier events
 * that carry the same numbers.
 */
using System.Diagnostics;

namespace Sensor.Model
{
    public static class ModelTrace
    {
        public static TraceSource Source
        {
            get
            {
                return source;
            }
        }

        public enum SourceEvent
        {
            /// <summary>
            /// Members without an explicit value are numbered in order from zero, so inserting or
            /// reordering members shifts the number of every member after them.
            /// </summary>
            Unspecified,
            InvalidActiveProgram,
            AddFunction,
            AddFunctionFailed,
            RemoveFunction,
            RemoveFunctionFailed,
            ActivateProgram,
            ActivateProgramFailed,
            SaveProgram,
            SaveProgramFailed,
            RemoveProgram,
            RemoveProgramFailed,
            StartTestUser, 
            StartTestRemote,
            CompleteTest,
            StartFunctionTest,
            CompleteFunctionTest,
            DownloadProgram,
            DownloadProgramFailed,
            UploadProgram,
            UploadProgramFailed,
            CreateProgram,
            CreateProgramFailed,
            SaveSettings,
            SaveSettingsFailed,
            DetermineParameters,
            DetermineHistogram,
            DeterminePreview,
            SaveIPSettings,
            SaveIPSettingsFailed,
            RebootOnDisconnect,
            RebootOnDisconnectFailed,
            GetAuthChallenge,
            GetAuthChallengeFailed,
            Authenticate,
            AuthenticateFailed,
            ChangePassword,
            ChangePasswordFailed,
            SavePasswordFile,
            SavePasswordFileFailed,
            StartFunctionTestFailed,
            StartTestUserFailed,
            UpdateDevice,
            UpdateDeviceFailed,
            ResetToFactorySettings,
            ResetToFactorySettingsFailed,
            ChangeUserName,
            ChangeUserNameFailed,
            ChangePlcId,

            // The names under which Program traces these events.
            ProgramAddingFunction = AddFunction,
            ProgramCouldNotAddFunction = AddFunctionFailed,
            ProgramRemovingFunction = RemoveFunction,
            ProgramCouldNotRemoveFunction = RemoveFunctionFailed,
            TestStartingByUser = StartTestUser,
            TestStarting = StartTestRemote,
            TestComplete = CompleteTest,
            TestStartError = StartTestUserFailed
        }


        public static readonly string Name = "Sensor.Model";
        /// <summary>
        /// Static initializers run in the order written, so Name is already set when this source is
        /// built; placing this line above Name would build it with a null name.
        /// </summary>
        private static readonly TraceSource source = new TraceSource(ModelTrace.Name);
    }
}
