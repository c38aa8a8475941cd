/*
 * Drives the user-facing sensor commands from a Windows Forms UI: activating, creating, uploading,
 * downloading, deleting, saving and renaming programs, saving settings, logging in, changing
 * credentials, updating firmware and resetting the device. Long-running device calls share one
 * pattern. The public method starts a dedicated BackgroundWorker and shows the shared modal
 * progress form, then reads the shared BackgroundResult field, which the common completion handler
 * fills before closing that form. Device error codes are then mapped to resource messages shown
 * with ErrorBox, and most public methods report success as a bool. SessionController must be set
 * before use, because nearly every path reads its ConnectedSensor. TopLevelControl is optional and
 * only disables the UI during some calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Foundation;
using Foundation.Forms;
using Foundation.Threading;
using Sensor.Core;
using Sensor.IO;
using Sensor.Session;
using Sensor.Model;

namespace Sensor.Forms
{
    /// <summary>
    /// A Component, so the designer can host its workers and dialogs. It keeps no device state of
    /// its own beyond the last background result.
    /// </summary>
    public class CommandController : Component
    {
        #region Fields

        /// <summary>
        /// Source of ConnectedSensor. Every command reaches the sensor through it, and most return
        /// false or null when it or its sensor is null.
        /// </summary>
        private SessionController sessionController;
        /// <summary>
        /// Read only to learn whether the calibration view is current, which decides whose shutter
        /// and lighting settings are pushed after an activation.
        /// </summary>
        private UiController uiController;

        /// <summary>
        /// Disabled while some device calls run so the user cannot start another command; Enable
        /// does nothing when this is null.
        /// </summary>
        private Control topLevelControl;

        /// <summary>
        /// Designer container, disposed in Dispose.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// One BackgroundWorker per operation. Each has its own DoWork handler, but all share
        /// BackgroundWorker_RunWorkerCompleted, which closes bar and stores the result.
        /// </summary>
        private BackgroundWorker DeleteBackgroundWorker;
        private BackgroundWorker UploadToFlashBackgroundWorker;
        private BackgroundWorker SaveBackgroundWorker;
        private BackgroundWorker DownloadBackgroundWorker;
        private BackgroundWorker ActivateBackgroundWorker;
        private BackgroundWorker SaveProgramBackgroundWorker;
        /// <summary>
        /// The single progress dialog, reused by every operation. It is shown modally after a
        /// worker starts and is closed by the completion handler. Because all workers close this
        /// one form and write one result slot, operations must not overlap.
        /// </summary>
        private ProgressBar2kForm bar = new ProgressBar2kForm();
        /// <summary>
        /// Shared result slot written by the completion handler. It holds a response object, a
        /// bool, or null after a failure, and each caller casts it to the type its worker produces.
        /// Reading it before ShowDialog returns would see the previous operation's value.
        /// </summary>
        private object BackgroundResult = new object();
        /// <summary>
        /// Open dialog for .sp program files, shared by UploadToRAM and UploadToFlash.
        /// </summary>
        private OpenFileDialog uploadProgramFileSelector;
        /// <summary>
        /// Save dialog for downloads. DownloadBackgroundWorker opens the file chosen here on its
        /// own thread, so the choice must be made before the worker starts.
        /// </summary>
        private SaveFileDialog downloadProgramFileSelector;
        private BackgroundWorker UploadToRamBackgroundWorker;
        private BackgroundWorker saveIPsettingsBackgroundWorker;
        private BackgroundWorker savePasswordFileBackgroundWorker;
        private BackgroundWorker updateDeviceBackgroundWorker;
        private BackgroundWorker resetToFactorySettingsBackgroundWorker;
        /// <summary>
        /// Target dialog for SaveUpdateLog; the designer defaults it to file name Update with
        /// extension log.
        /// </summary>
        private SaveFileDialog saveUpdateLogDialog;
        #endregion

        #region Constructor

        /// <summary>
        /// Used when the component is not hosted in a container; builds the workers and dialogs and
        /// wires their handlers.
        /// </summary>
        public CommandController()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registering with the container lets the container dispose this component together with
        /// its host.
        /// </summary>
        public CommandController(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }
        #endregion



        #region Properties

        /// <summary>
        /// Must be assigned before any command runs. Nothing here subscribes to it, so it can be
        /// replaced between calls.
        /// </summary>
        public SessionController SessionController
        {
            get
            {
                return sessionController;
            }
            set
            {
                sessionController = value;
            }
        }

        /// <summary>
        /// Optional. When it is null, ActivateProgramWithoutQuestion uses the active program's
        /// settings.
        /// </summary>
        public UiController UiController
        {
            get
            {
                return uiController;
            }
            set
            {
                uiController = value;
            }
        }

        /// <summary>
        /// Optional control whose Enabled flag Enable toggles around blocking calls.
        /// </summary>
        public Control TopLevelControl
        {
            get
            {
                return topLevelControl;
            }
            set
            {
                topLevelControl = value;
            }
        }
        #endregion
        #region Methods

        #region Programs

        /// <summary>
        /// Lets the user pick a flash program and activates it on the device; returns true only
        /// when the device answers Ok. The save prompt appears only when SensorCanChangeProgram is
        /// false, the active program has unsaved changes and the user is at ProcessEdit level or
        /// higher. Yes saves in place, No discards and Cancel aborts. On Ok, TestCalibration
        /// reconciles calibration with the newly active program.
        /// </summary>
        public bool ActivateProgram()
        {
            // Without a connected sensor there is nothing to activate, so this returns false
            // without showing any dialog.
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }
            if (!sessionController.ConnectedSensor.SensorCanChangeProgram && sessionController.ConnectedSensor.ActiveProgram.IsModified && sessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit)
            {
                switch (MessageBox.Show(string.Format(Properties.Resources.OpenProgramQuestion, sessionController.ConnectedSensor.ActiveProgram.Name), Properties.Resources.ActivateProgramTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        // A failed save is reported by SaveActiveProgram itself; activation
                        // continues whatever that result was.
                        SaveActiveProgram();
                        break;
                    case DialogResult.Cancel:
                        return false;
                }
            }
            DialogResult result;
            // The picker lists FlashPrograms, and its Selection is passed on as the program
            // reference to activate.
            OpenForm activateProgramForm = new OpenForm(sessionController.ConnectedSensor.FlashPrograms);
            result = activateProgramForm.ShowDialog();
            if (result != DialogResult.OK)
            {
                return false;
            }
            // The UI stays disabled during the background activation and is enabled again before
            // any error box appears.
            Enable(false);
            LoadProgramResponse response = ActivateProgramWithoutQuestion(activateProgramForm.Selection);
            Enable(true);

            // Null means the worker threw, as set by the completion handler; IsDataValid false
            // means the reply could not be used.
            if (response == null || response.IsDataValid == false)
            {
                ErrorBox.Show(Properties.Resources.OpenProgramError);
                return false;
            }
            switch (response.ErrorCode)
            {
                case (short)LoadProgramResponse.ErrorCodes.Ok:
                    // Calibration is checked only after a successful activation, because the check
                    // compares against the new ActiveProgram.
                    TestCalibration();
                    return true;
                case (short)LoadProgramResponse.ErrorCodes.OutOfMemory:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorOutOfMemory);
                    return false;
                // Code 3 is reported with the insufficient-licence message, the same mapping used
                // by the other program commands.
                case 3:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorInsufficientLicence);
                    return false;
                case (short)LoadProgramResponse.ErrorCodes.ProgramDataError:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorProgramDataError);
                    return false;
                case (short)LoadProgramResponse.ErrorCodes.ProgramDataVersion:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorProgramDataVersion);
                    return false;
                case (short)LoadProgramResponse.ErrorCodes.ProgramUnsupported:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorProgramUnsupported);
                    return false;
                case (short)LoadProgramResponse.ErrorCodes.ToManyFunctions:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorTooManyFunctions);
                    return false;
                // Any code not listed gets the generic open error.
                default:
                    ErrorBox.Show(Properties.Resources.OpenProgramError);
                    return false;
            }
        }


        /// <summary>
        /// Activates a program with no prompts and returns the raw LoadProgramResponse. It returns
        /// null when there is no sensor or the worker threw. UploadToFlash also calls it, to
        /// reactivate a program it just overwrote. After the worker finishes, it copies shutter,
        /// lighting mode and active lighting mask from the relevant program onto the sensor.
        /// </summary>
        public LoadProgramResponse ActivateProgramWithoutQuestion(ProgramReference program)
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
                return null;
            // Rejects a null program before it reaches the worker thread, where it would surface
            // only as a null result.
            if (program == null)
                throw new NullReferenceException("program");

            // The worker must start before ShowDialog. ShowDialog blocks this thread in a modal
            // loop until the completion handler, raised back on this UI thread, closes bar.
            ActivateBackgroundWorker.RunWorkerAsync(program);
            bar.Text = Properties.Resources.ActivatingProgram;
            bar.ShowDialog();



            Program activeProgram;
            // In the calibration view the calibration program's settings are copied instead of the
            // active program's.
            if (this.UiController != null && this.UiController.CurrentViewType == ViewType.Calibration)
            {
                activeProgram = sessionController.ConnectedSensor.CalibrationProgram;
            }
            else
            {
                activeProgram = sessionController.ConnectedSensor.ActiveProgram;
            }


            if (activeProgram != null)
            {
                sessionController.ConnectedSensor.Shutter = activeProgram.Shutter;
                sessionController.ConnectedSensor.LightingMode = activeProgram.LightingMode;
                sessionController.ConnectedSensor.ActiveLightingMask = activeProgram.ActiveLightingMask;

                // Only these three copied settings are committed here; the activation itself was
                // done by the worker.
                sessionController.ConnectedSensor.CommitAsync();
            }
            // The cast yields null when the worker threw, because the completion handler stores
            // null for this worker.
            return BackgroundResult as LoadProgramResponse;
        }

        /// <summary>
        /// Creates a new program on the device under a name the user chooses, first offering to
        /// save unsaved changes to the active program. Unlike ActivateProgram, the save prompt
        /// depends only on IsModified. Returns true only for the Ok code.
        /// </summary>
        public bool CreateNewProgramWithSaveQuestion()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
                return false;

            if (sessionController.ConnectedSensor.ActiveProgram.IsModified)
            {
                switch (MessageBox.Show(string.Format(Properties.Resources.NewProgramQuestion, sessionController.ConnectedSensor.ActiveProgram.Name), Properties.Resources.NewProgramTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        SaveActiveProgram();
                        break;
                    case DialogResult.Cancel:
                        return false;
                }
            }


            DialogResult result;
            // The form receives the device's name-length limit and the flash program list.
            NewProgramForm createNewProgramForm = new NewProgramForm();
            createNewProgramForm.MaxProgramNameLength = sessionController.ConnectedSensor.StringMaxLength;
            createNewProgramForm.Programs = sessionController.ConnectedSensor.FlashPrograms;
            result = createNewProgramForm.ShowDialog();
            if (result != DialogResult.OK)
            {
                return false;
            }
            string name = createNewProgramForm.ProgramName;
            // The limit counts UTF-8 bytes, so characters are dropped from the end until the
            // encoded name fits. With a limit of 4, "aébc" (5 bytes, because é takes 2) becomes
            // "aéb" (4 bytes).
            while (Encoding.UTF8.GetByteCount(name) > sessionController.ConnectedSensor.StringMaxLength)
            {
                name = name.Substring(0, name.Length - 1);
            }
            // Runs on the UI thread with neither the progress dialog nor Enable, unlike the
            // worker-based commands.
            Response response = sessionController.ConnectedSensor.CreateProgram(name);

            if (response.IsDataValid == false)
            {
                ErrorBox.Show(Properties.Resources.NewProgramFailed);
                return false;
            }
            // CreateProgram's reply is read as a NewProgramResponse to get its error code.
            switch ((response as NewProgramResponse).ErrorCode)
            {
                case (short)NewProgramResponse.ErrorCodes.Ok:
                    return true;
                case (short)NewProgramResponse.ErrorCodes.OutOfMemory:
                    ErrorBox.Show(Properties.Resources.NewProgramErrorOutOfMemory);
                    return false;
                case 3:
                    ErrorBox.Show(Properties.Resources.NewProgramErrorInsufficientLicence);
                    return false;
                case (short)NewProgramResponse.ErrorCodes.MaximumNumberOfProgramsReached:
                    ErrorBox.Show(Properties.Resources.NewProgramErrorMaximumNumberOfProgramsReached);
                    return false;
                case (short)NewProgramResponse.ErrorCodes.InvalidName:
                    ErrorBox.Show(Properties.Resources.NewProgramErrorInvalidName);
                    return false;
                default:
                    ErrorBox.Show(Properties.Resources.NewProgramFailed);
                    return false;
            }

        }

        /// <summary>
        /// Loads a program file from disk and uploads it to the device with the RAM destination,
        /// after checking it against the device's program version. When MaximumProgramCount is 1,
        /// the user confirms replacing the current program. Otherwise the user may first save
        /// unsaved changes under a new name. Returns true only when the device answers Ok, after
        /// which calibration is reconciled.
        /// </summary>
        public bool UploadToRAM()
        {

            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }

            // When MaximumProgramCount is 1, the question is a plain Yes/No confirmation with no
            // save option.
            if (sessionController.ConnectedSensor.MaximumProgramCount == 1)
            {
                DialogResult question = MessageBox.Show(string.Format(Properties.Resources.OpenProgramFromPCOneQuestion, sessionController.ConnectedSensor.ActiveProgram.Name), Properties.Resources.OpenProgramFromPCTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (question == DialogResult.No)
                {
                    return false;
                }
            }
            else
            {
                if (sessionController.ConnectedSensor.ActiveProgram.IsModified && sessionController.ConnectedSensor.CurrentUserLevel >= (int)UserEntry.UserLevelType.ProcessEdit)
                {
                    DialogResult question = MessageBox.Show(string.Format(Properties.Resources.OpenProgramQuestion, sessionController.ConnectedSensor.ActiveProgram.Name), Properties.Resources.OpenProgramFromPCTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    switch (question)
                    {
                        case DialogResult.No:
                            break;
                        case DialogResult.Yes:
                            // Here Yes saves through SaveActiveProgramAs, which asks for a name;
                            // ActivateProgram saves in place instead.
                            SaveActiveProgramAs();
                            break;
                        case DialogResult.Cancel:
                            return false;
                    }
                }
            }

            // Cancel aborts; any other result goes on to read the chosen file.
            if (uploadProgramFileSelector.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }
            
            ProgramData data;
            try
            {
                // The file is parsed completely inside the using block, so the stream is closed
                // before any device traffic.
                using (System.IO.Stream stream = uploadProgramFileSelector.OpenFile())
                {
                    data = ProgramData.Read(stream);
                }
            }
            catch(IOException)
            {
                // Unreadable files and files that ProgramData.Read rejects with
                // InvalidOperationException get different messages; other exception types
                // propagate to the caller.
                ErrorBox.Show(Properties.Resources.CouldNotReadProgramFile);
                return false;
            }
            catch (InvalidOperationException)
            {
                ErrorBox.Show(Properties.Resources.InvalidProgramFile);
                return false;
            }

            // A file whose ProgramVersion is newer than the device's is refused, while equal or
            // older versions pass. A device at version 5 accepts files of version 5 or 4 but not
            // 6.
            if (sessionController.ConnectedSensor.DeviceProgramVersion < data.ProgramVersion)
            {
                ErrorBox.Show(Properties.Resources.ProgramToNewError);
                return false;
            }

            NewProgramForm fileNameForm = new NewProgramForm();
            fileNameForm.Text = Properties.Resources.OpenProgramFromPCTitle;
            fileNameForm.MaxProgramNameLength = sessionController.ConnectedSensor.StringMaxLength;
            fileNameForm.Programs = sessionController.ConnectedSensor.FlashPrograms;
            // The dialog is prefilled with the name stored in the file, and the user's edited name
            // replaces it in data.
            fileNameForm.ProgramName = data.Name;
            DialogResult fileNameResult = fileNameForm.ShowDialog();
            if (fileNameResult == DialogResult.Cancel)
            {
                return false;
            }
            data.Name = fileNameForm.ProgramName;


            // When MaximumProgramCount is 1, the key of Programs[0] is stamped into the data and
            // sent with the upload, so Programs needs at least one entry. Otherwise NoDomain is
            // used.
            if (sessionController.ConnectedSensor.MaximumProgramCount == 1)
            {
                data.SetKey(sessionController.ConnectedSensor.Programs[0].Key);
            }
            else
            {
                data.SetKey(DomainID.NoDomain);
            }





            // The UI stays disabled while the digest is checked and the worker runs. A file with
            // an invalid digest never reaches the device and leaves response null, which is
            // reported below as the generic open error.
            Enable(false);
            UploadProgramResponse response = null;
            if (data != null && data.IsDigestValid)
            {
                UploadToRamBackgroundWorker.RunWorkerAsync(data);
                bar.Text = Properties.Resources.OpeningProgramFromPC;
                bar.ShowDialog();
                response = BackgroundResult as UploadProgramResponse;
            }
            Enable(true);

            if (response == null || response.IsDataValid == false)
            {
                ErrorBox.Show(Properties.Resources.OpenProgramError);
                return false;
            }
            switch(response.ErrorCode)
            {
                case (short)UploadProgramResponse.ErrorCodes.Ok:
                    // As with activation, a successful RAM upload is followed by the calibration
                    // check.
                    TestCalibration();
                    return true;
                case (short)UploadProgramResponse.ErrorCodes.OutOfMemory:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorOutOfMemory);
                    return false;
                case 3:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorInsufficientLicence);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.MaximumNumberOfProgramsReached:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorMaximumNumberOfProgramsReached);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.FlashMemoryFull:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorFlashMemoryFull);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.InvalidName:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorInvalidName); 
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.ProgramDataError:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorProgramDataError);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.ProgramDataVersion:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorProgramDataVersion);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.ProgramUnsupported:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorProgramUnsupported);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.TooManyFunctions:
                    ErrorBox.Show(Properties.Resources.OpenProgramErrorTooManyFunctions);
                    return false;
                default:
                    ErrorBox.Show(Properties.Resources.OpenProgramError);
                    return false;
            }
        }

    




        /// <summary>
        /// Stores a program file from disk in the device's flash, either as a new program or over
        /// an existing one the user picks. The name, and the PlcID when the sensor supports it, can
        /// be edited before the upload. On success the PlcID is synced if needed. If the
        /// overwritten program was the active one, it is reactivated. This method makes no Enable
        /// calls.
        /// </summary>
        public bool UploadToFlash()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }
            if (uploadProgramFileSelector.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            ProgramData data;
            try
            {
                using (System.IO.Stream stream = uploadProgramFileSelector.OpenFile())
                {
                    data = ProgramData.Read(stream);
                }
            }
            catch(IOException)
            {
                ErrorBox.Show(Properties.Resources.CouldNotReadProgramFile);
                return false;
            }
            catch (InvalidOperationException)
            {
                ErrorBox.Show(Properties.Resources.InvalidProgramFile);
                return false;
            }

            if (sessionController.ConnectedSensor.DeviceProgramVersion < data.ProgramVersion)
            {
                ErrorBox.Show(Properties.Resources.ProgramToNewError);
                return false;
            }


            SaveToDeviceAsForm saveToDeviceAsForm;
            bool isValidProgramName;
            short key;
            // The form is rebuilt on each pass. The loop repeats only when the chosen key equals
            // the active program's key and the user answers No; Cancel leaves the method at once.
            do{
                isValidProgramName = true;
                saveToDeviceAsForm = new SaveToDeviceAsForm(sessionController.ConnectedSensor.Programs);
                saveToDeviceAsForm.MaxProgramNameLength = sessionController.ConnectedSensor.StringMaxLength;
                saveToDeviceAsForm.Text = Properties.Resources.UploadProgramTitle;
                saveToDeviceAsForm.FileName = data.Name;

                if (sessionController.ConnectedSensor.IsPlcIdSupported)
                {
                    saveToDeviceAsForm.PlcID = data.PlcID;
                }

                if (saveToDeviceAsForm.ShowDialog() == DialogResult.Cancel)
                {
                    return false;
                }
                // Overwriting reuses the chosen program's key; otherwise the key is NoDomain.
                if (saveToDeviceAsForm.OverrideFile)
                {
                    key = saveToDeviceAsForm.ProgramToOverride.Key;
                }
                else
                {
                    key = DomainID.NoDomain;
                }
                
                // Choosing the key of the currently active program needs one extra confirmation.
                if (key == sessionController.ConnectedSensor.ActiveProgram.Key)
                {
                    if (MessageBox.Show(Properties.Resources.UploadOverrideCurrentProgramQuestion, Properties.Resources.UploadProgramTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        isValidProgramName = false;
                    }
                }
                // Key, name and PlcID are written to data on every pass, so only the last pass's
                // choices reach the upload.
                data.SetKey(key);
 
                data.Name = saveToDeviceAsForm.FileName;

                if (sessionController.ConnectedSensor.IsPlcIdSupported)
                {
                    data.PlcID = saveToDeviceAsForm.PlcID;
                }
            }while(!isValidProgramName);


            UploadProgramResponse response = null;
            // An invalid digest skips the upload and leaves response null, which is reported as
            // the generic upload error.
            if (data.IsDigestValid)
            {
                UploadToFlashBackgroundWorker.RunWorkerAsync(data);
                bar.Text = Properties.Resources.UploadProgram;
                bar.ShowDialog();
                response = BackgroundResult as UploadProgramResponse;
            }
            if (response == null || response.IsDataValid == false)
            {
                ErrorBox.Show(Properties.Resources.UploadProgramError);
                return false;
            }
            short errCode = response.ErrorCode;
            switch (errCode)
            {
                case (short)UploadProgramResponse.ErrorCodes.Ok:
                    // The device's ProgramID replaces key, so an upload sent with NoDomain now
                    // holds the key the device assigned.
                    key = response.ProgramID;

                    ProgramReference program = null;

                    // Looks the stored program up by key in the sensor's list. If it is not found,
                    // program stays null and both follow-up steps are skipped.
                    foreach(ProgramReference progRef in sessionController.ConnectedSensor.Programs)
                    {
                        if(key == progRef.Key)
                        {
                            program = progRef;
                            break;
                        }
                    }

                    if (sessionController.ConnectedSensor.IsPlcIdSupported && program != null)
                    {
                        // The PlcID from the form is sent separately, and only when it differs
                        // from the PlcID the device lists.
                        if (data.PlcID != program.PlcID)
                        {
                            ChangePlcId(key, data.PlcID);
                        }
                    }

                    // When the upload replaced the active program it is reactivated. A failed
                    // reactivation makes the result false without an error box of its own.
                    if (key == sessionController.ConnectedSensor.ActiveProgram.Key && program != null)
                    {
                        LoadProgramResponse loadResponse = ActivateProgramWithoutQuestion(program);
                        if (loadResponse == null || loadResponse.IsDataValid == false || loadResponse.ErrorCode != (short)LoadProgramResponse.ErrorCodes.Ok)
                            return false;
                    }
                    return true;
                case (short)UploadProgramResponse.ErrorCodes.OutOfMemory:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorOutOfMemory);
                    return false;
                case 3:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorInsufficientLicence);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.MaximumNumberOfProgramsReached:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorMaximumNumberOfProgramsReached);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.FlashMemoryFull:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorFlashMemoryFull);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.InvalidName:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorInvalidName);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.ProgramDataError:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorProgramDataError);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.ProgramDataVersion:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorProgramDataVersion);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.ProgramUnsupported:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorProgramUnsupported);
                    return false;
                case (short)UploadProgramResponse.ErrorCodes.TooManyFunctions:
                    ErrorBox.Show(Properties.Resources.UploadProgramErrorTooManyFunctions);
                    return false;
                default:
                    ErrorBox.Show(Properties.Resources.UploadProgramError);
                    return false;
            }
        }


        /// <summary>
        /// Saves a device program to a file the user chooses, wrapped in a ProgramData header that
        /// carries the device's program version and the program's PlcID. This method builds the
        /// header; the worker fills in the bytes and digest and writes the file. Returns the
        /// worker's bool and shows one error message for any failure.
        /// </summary>
        public bool DownloadProgram(ProgramReference program)
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
                return false;
            if (program == null)
                throw new NullReferenceException("program");
            bool retValue = false;
            string name;

            // For the active program, the current Name of ActiveProgram is used rather than the
            // reference's name.
            if (program.IsActive)
            {
                name = sessionController.ConnectedSensor.ActiveProgram.Name;
            }
            else
            {
                name = program.Name;
            }
            // Prefills the save dialog. The worker later opens the file selected here, so the
            // dialog must not be reused until the worker finishes.
            downloadProgramFileSelector.FileName = name;

            if (downloadProgramFileSelector.ShowDialog() == DialogResult.Cancel)
            {
                return retValue;
            }

            ProgramData data = new ProgramData()
            {
                Name = name,
                ProgramVersion = sessionController.ConnectedSensor.DeviceProgramVersion,
                PlcID = program.PlcID
            };

            ProgramDataAndReference progr = new ProgramDataAndReference(data, program);

            DownloadBackgroundWorker.RunWorkerAsync(progr);
            bar.Text = Properties.Resources.DownloadingProgram;
            bar.ShowDialog();
            // The download worker and the failure branch of the completion handler both store a
            // bool, so the unboxing cast holds.
            retValue = (bool)BackgroundResult;
            if (!retValue)
            {
                ErrorBox.Show(Properties.Resources.DownloadedProgramSaveError);
            }
            return retValue;
        }

        /// <summary>
        /// Removes a program from the device, optionally after a Yes/No confirmation that names it.
        /// Returns the worker's bool and shows no error box on failure.
        /// </summary>
        public bool DeleteProgram(ProgramReference program, bool ask)
        {
            if (program == null)
                throw new NullReferenceException("program");
            bool retValue = false;
            string name;

            if (program.IsActive)
            {
                name = sessionController.ConnectedSensor.ActiveProgram.Name;
            }
            else
            {
                name = program.Name;
            }
            // With ask set to false the confirmation is skipped; any answer other than Yes returns
            // false.
            if (ask && MessageBox.Show(string.Format(Properties.Resources.DeleteProgramQuestion, name), Properties.Resources.DeleteProgramTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                return retValue;
            }

            DeleteBackgroundWorker.RunWorkerAsync(program);
            bar.Text = Properties.Resources.DeleteProgram;
            bar.ShowDialog();
            retValue = (bool)BackgroundResult;
            return retValue;
        }

        /// <summary>
        /// Saves the active program on the device in place and maps the SaveProgramResponse error
        /// code to messages. It is used directly and as the Yes branch of the save prompts. The
        /// worker receives false here, where SaveActiveProgramAs passes true.
        /// </summary>
        public bool SaveActiveProgram()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }

            Enable(false);
            SaveProgramBackgroundWorker.RunWorkerAsync(false);
            bar.Text = Properties.Resources.SaveProgram;
            bar.ShowDialog();
            SaveProgramResponse response = BackgroundResult as SaveProgramResponse;
            Enable(true);

            if (response == null || response.IsDataValid == false)
            {
                ErrorBox.Show(Properties.Resources.SaveProgramFailed);
                return false;
            }
            switch (response.ErrorCode)
            {
                case (short)SaveProgramResponse.ErrorCodes.Ok:
                    return true;
                case (short)SaveProgramResponse.ErrorCodes.OutOfMemory:
                    ErrorBox.Show(Properties.Resources.SaveProgramErrorOutOfMemory);
                    return false;
                case 3:
                    ErrorBox.Show(Properties.Resources.SaveProgramErrorInsufficientLicence);
                    return false;
                case (short)SaveProgramResponse.ErrorCodes.ProgramDataError:
                    ErrorBox.Show(Properties.Resources.SaveProgramErrorProgramDataError);
                    return false;
                case (short)SaveProgramResponse.ErrorCodes.MaximumNumberOfProgramsReached:
                    ErrorBox.Show(Properties.Resources.SaveProgramErrorMaximumNumberOfProgramsReached);
                    return false;
                case (short)SaveProgramResponse.ErrorCodes.FlashMemoryFull:
                    ErrorBox.Show(Properties.Resources.SaveProgramErrorFlashMemoryFull);
                    return false;
                default:
                    ErrorBox.Show(Properties.Resources.SaveProgramFailed);
                    return false;
            }
        }

        /// <summary>
        /// Saves the active program under a name chosen in SaveToDeviceAsForm, optionally over an
        /// existing program. The order is fixed: rename and commit the active program, delete the
        /// program being overwritten, save, then move the overwritten program's PlcID to the new
        /// ProgramID. The startup role moves only on Ok. Closing the form without OK returns false.
        /// </summary>
        public bool SaveActiveProgramAs()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }

            SaveToDeviceAsForm saveToDeviceAsForm = new SaveToDeviceAsForm(sessionController.ConnectedSensor.Programs);
            saveToDeviceAsForm.MaxProgramNameLength = sessionController.ConnectedSensor.StringMaxLength;
            if (saveToDeviceAsForm.ShowDialog() == DialogResult.OK)
            {
                Enable(false); 

                if (saveToDeviceAsForm.FileName != sessionController.ConnectedSensor.ActiveProgram.Name)
                {
                    // The new name is committed to the active program before the save runs.
                    sessionController.ConnectedSensor.ActiveProgram.Name = saveToDeviceAsForm.FileName;
                    sessionController.ConnectedSensor.ActiveProgram.Commit();
                }


                if (saveToDeviceAsForm.OverrideFile)
                {
                    // The target is deleted first. Its bool lands in BackgroundResult but is
                    // replaced by the save result below.
                    DeleteBackgroundWorker.RunWorkerAsync(saveToDeviceAsForm.ProgramToOverride);
                    bar.Text = Properties.Resources.DeleteProgram;
                    bar.ShowDialog();
                }


                SaveProgramBackgroundWorker.RunWorkerAsync(true);
                bar.Text = Properties.Resources.SaveProgram;
                bar.ShowDialog();
                SaveProgramResponse saveResponse = BackgroundResult as SaveProgramResponse;


                // The overwritten program's PlcID is moved to the ProgramID from the save reply
                // whenever a reply arrived; this runs before the validity and error-code checks
                // below.
                if (saveResponse != null && sessionController.ConnectedSensor.IsPlcIdSupported && saveToDeviceAsForm.OverrideFile)
                {
                    ChangePlcId(saveResponse.ProgramID, saveToDeviceAsForm.ProgramToOverride.PlcID);
                }


                Enable(true);

                if (saveResponse == null || saveResponse.IsDataValid == false)
                {
                    ErrorBox.Show(Properties.Resources.SaveProgramFailed);
                    return false;
                }
                switch (saveResponse.ErrorCode)
                {
                    case (short)SaveProgramResponse.ErrorCodes.Ok:

                        // If the overwritten program was the startup program, the newly saved one
                        // becomes the startup program.
                        if (saveToDeviceAsForm.OverrideFile && saveToDeviceAsForm.ProgramToOverride.IsStartup)
                        {
                            SetStartupProgram(saveResponse.ProgramID);
                        }
                        Enable(true);

                        return true;
                    case (short)SaveProgramResponse.ErrorCodes.OutOfMemory:
                        ErrorBox.Show(Properties.Resources.SaveProgramErrorOutOfMemory);
                        return false;
                    case 3:
                        ErrorBox.Show(Properties.Resources.SaveProgramErrorInsufficientLicence);
                        return false;
                    case (short)SaveProgramResponse.ErrorCodes.ProgramDataError:
                        ErrorBox.Show(Properties.Resources.SaveProgramErrorProgramDataError);
                        return false;
                    case (short)SaveProgramResponse.ErrorCodes.MaximumNumberOfProgramsReached:
                        ErrorBox.Show(Properties.Resources.SaveProgramErrorMaximumNumberOfProgramsReached);
                        return false;
                    case (short)SaveProgramResponse.ErrorCodes.FlashMemoryFull:
                        ErrorBox.Show(Properties.Resources.SaveProgramErrorFlashMemoryFull);
                        return false;
                    default:
                        ErrorBox.Show(Properties.Resources.SaveProgramFailed);
                        return false;
                }
            }
            return false;
        }

        #endregion
        #region Settings
        /// <summary>
        /// Saves the sensor's settings through SaveSettings on a worker and returns that bool;
        /// false shows one generic error.
        /// </summary>
        public bool SaveGlobalSettings()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }
            SaveBackgroundWorker.RunWorkerAsync();
            bar.Text = Properties.Resources.SaveSettings;
            bar.ShowDialog();
            bool response = (bool)BackgroundResult;
            if (!response)
            {
                ErrorBox.Show(Properties.Resources.SaveSettingsFailed);
            }
            return response;
        }

        /// <summary>
        /// Same worker-and-bool pattern as SaveGlobalSettings, applied to the IP settings.
        /// </summary>
        public bool SaveIPSettings()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }
            saveIPsettingsBackgroundWorker.RunWorkerAsync();

            bar.Text = Properties.Resources.SaveIPSettings;
            bar.ShowDialog();

            bool response = (bool)BackgroundResult;
            if (!response)
            {
                ErrorBox.Show(Properties.Resources.SaveIPSettingsFailed);
            }

            return response;
        }

        /// <summary>
        /// Same worker-and-bool pattern, applied to the password file.
        /// </summary>
        public bool SavePasswordFile()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }
            savePasswordFileBackgroundWorker.RunWorkerAsync();

            bar.Text = Properties.Resources.SavePassword;
            bar.ShowDialog();

            bool response = (bool)BackgroundResult;
            if (!response)
            {
                ErrorBox.Show(Properties.Resources.SavePasswordFailed);
            }
            return response;
        }
        #endregion

        #region Misc

        /// <summary>
        /// Asks the device to reboot on disconnect by calling the sensor directly on the UI thread.
        /// Only Ok returns true, and RebootUnsupported gets its own message. It reads
        /// ConnectedSensor without a null check, so a sensor must be connected.
        /// </summary>
        public bool RebootOnDisconnect()
        {
            Response response = sessionController.ConnectedSensor.RebootOnDisconnect();
            if (response.IsDataValid == false)
            {
                ErrorBox.Show(Properties.Resources.RebootOnDisconnectFailed);
                return false;
            }
            switch ((response as RebootOnDisconnectResponse).ErrorCode)
            {
                case (short)RebootOnDisconnectResponse.ErrorCodes.Ok:
                    return true;
                case (short)RebootOnDisconnectResponse.ErrorCodes.RebootUnsupported:
                    ErrorBox.Show(Properties.Resources.NoRebootOnDisconnect);
                    return false;
                default:
                    ErrorBox.Show(Properties.Resources.RebootOnDisconnectFailed);
                    return false;
            }
        }

        /// <summary>
        /// Renames the active program in memory, marks it modified and commits the program object;
        /// it does not call SaveActiveProgram. Returns false when the dialog is cancelled or when
        /// the trimmed name equals the current one.
        /// </summary>
        public bool RenameActiveProgram()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
                return false;
            NewProgramForm createRenameProgramForm = new NewProgramForm();
            createRenameProgramForm.MaxProgramNameLength = sessionController.ConnectedSensor.StringMaxLength;
            createRenameProgramForm.Text = Properties.Resources.RenameProgram;
            createRenameProgramForm.ProgramName = sessionController.ConnectedSensor.ActiveProgram.Name;
            // RenameName is set to the current name. Programs is the full program list rather than
            // FlashPrograms, which CreateNewProgramWithSaveQuestion uses.
            createRenameProgramForm.RenameName = sessionController.ConnectedSensor.ActiveProgram.Name;
            createRenameProgramForm.Programs = sessionController.ConnectedSensor.Programs;
            if (createRenameProgramForm.ShowDialog() == DialogResult.OK)
            {           
                string newName = createRenameProgramForm.ProgramName;

                // Same UTF-8 byte trimming as in CreateNewProgramWithSaveQuestion.
                while (Encoding.UTF8.GetByteCount(newName) > sessionController.ConnectedSensor.StringMaxLength)
                {
                    newName = newName.Substring(0, newName.Length - 1);
                }

                // An unchanged name, including one that only becomes equal after trimming, counts
                // as no rename.
                if (newName == sessionController.ConnectedSensor.ActiveProgram.Name)
                {
                    return false;
                }
                sessionController.ConnectedSensor.ActiveProgram.Name = newName;
                // Marking the program modified makes the next program switch offer to save it.
                sessionController.ConnectedSensor.ActiveProgram.IsModified = true;
                sessionController.ConnectedSensor.ActiveProgram.Commit();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets StartupProgramKey on the sensor and commits; returns true once committed, without
        /// reading a device reply.
        /// </summary>
        public bool SetStartupProgram(short key)
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
                return false;

            sessionController.ConnectedSensor.StartupProgramKey = key;
            sessionController.ConnectedSensor.Commit();
            return true;
        }

        /// <summary>
        /// Logs a user into the sensor by challenge-response. The value sent is SHA-256 of the
        /// device challenge followed by getHash(password, salt), so the password string itself is
        /// not sent. An empty password sends a null hash. After WrongPassword the login form is
        /// shown again. Cancel, a missing user, a missing challenge or any other error code ends
        /// with false.
        /// </summary>
        public bool Authenticate()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }

            Response response;
            do
            {
                // A fresh form is built on each pass from the device's user list.
                LoginForm loginForm = new LoginForm(sessionController.ConnectedSensor.UserList);

                if (loginForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                if (loginForm.User == null)
                {
                    ErrorBox.Show(Properties.Resources.LoginInternalError);
                    return false;
                }
            
                Int16 userID = loginForm.User.UserID;
                string password = loginForm.Password;
                // Each user brings its own salt from the user list, which getHash appends to the
                // password.
                byte[] Salt = loginForm.User.Salt;

                byte[] CbRHash = null;
                if (password != "")
                {
                    byte[] Phash = getHash(password, Salt);
                    byte[] challenge = sessionController.ConnectedSensor.GetAuthChallenge();
                    if (challenge == null)
                    {
                        return false;
                    }

                    // For a challenge of n bytes the buffer holds n plus 32 bytes, the challenge
                    // first and then the password hash; its SHA-256 is what gets sent.
                    byte[] buffer = new byte[challenge.Length + Phash.Length];
                    challenge.CopyTo(buffer, 0);
                    Phash.CopyTo(buffer, challenge.Length);
                    CbRHash = (new SHA256Managed()).ComputeHash(buffer);
                }

                // The user ID and the possibly null hash go to the device on the UI thread.
                response = sessionController.ConnectedSensor.Authenticate(userID, CbRHash);

                if (response == null || response.IsDataValid == false)
                {
                    ErrorBox.Show(Properties.Resources.LoginInternalError);
                    return false;
                }
                else if ((response as AuthenticateResponse).ErrorCode != (short)AuthenticateResponse.ErrorCodes.Ok && (response as AuthenticateResponse).ErrorCode != (short)AuthenticateResponse.ErrorCodes.WrongPassword)
                {
                    ErrorBox.Show(Properties.Resources.LoginInternalError);
                    return false;
                }
                else if ((response as AuthenticateResponse).ErrorCode == (short)AuthenticateResponse.ErrorCodes.WrongPassword)
                {
                    // WrongPassword shows a message and loops back to the login form; Ok leaves
                    // the loop.
                    ErrorBox.Show(Properties.Resources.LoginPasswordError);
                }
            } while ((response as AuthenticateResponse).ErrorCode != (short)AuthenticateResponse.ErrorCodes.Ok);

            return true;
        }

        /// <summary>
        /// Changes a user's password. It proves the current user's password with the same
        /// challenge-response as Authenticate, then sends the new password hash XOR-masked with the
        /// current user's password hash. The proof uses CurrentUser's salt and the new hash uses
        /// the target user's salt, and user may differ from CurrentUser. An empty current or new
        /// password sends null for that part.
        /// </summary>
        public bool ChangePassword(string currentUserPassword, UserEntry user, string newPassword)
        {
            Response response;
            byte[] CbHash = null;
            byte[] Phash = null;

            if (currentUserPassword != "")
            {
                Phash = getHash(currentUserPassword, sessionController.ConnectedSensor.CurrentUser.Salt);
                byte[] challenge = sessionController.ConnectedSensor.GetAuthChallenge();
                if (challenge == null)
                {
                    return false;
                }
                byte[] buffer = new byte[challenge.Length + Phash.Length];
                challenge.CopyTo(buffer, 0);
                Phash.CopyTo(buffer, challenge.Length);
                CbHash = (new SHA256Managed()).ComputeHash(buffer);
            }

            byte[] Yhash = null;
            if (newPassword != "")
            {
                // When a current password was given, each byte of the new hash is XORed with the
                // matching byte of Phash; both are 32-byte SHA-256 outputs. For bytes 0x5A and
                // 0x0F the sent byte is 0x55. With an empty current password the new hash is sent
                // unmasked.
                Yhash = getHash(newPassword, user.Salt);

                if (Phash != null)
                {
                    for (int i = 0; i < Phash.Length; i++)
                    {
                        Yhash[i] = (byte)(Phash[i] ^ Yhash[i]);
                    }
                }
            }
            // Runs on the UI thread, like Authenticate.
            response = sessionController.ConnectedSensor.ChangePassword(CbHash, user.UserID, Yhash);
            if (response == null || response.IsDataValid == false)
            {
                ErrorBox.Show(Properties.Resources.ChangePasswordInternalError);
                return false;
            }
            // Both PasswordRequired (4097) and WrongPassword (4098) are reported to the user as a
            // wrong password.
            if ((response as ChangePasswordResponse).ErrorCode == (short)ChangePasswordResponse.ErrorCodes.WrongPassword || (response as ChangePasswordResponse).ErrorCode == (short)ChangePasswordResponse.ErrorCodes.PasswordRequired)
            {
                ErrorBox.Show(Properties.Resources.ChangePasswordPasswordError);
                return false;
            }
            else if ((response as ChangePasswordResponse).ErrorCode != (short)ChangePasswordResponse.ErrorCodes.Ok)
            {
                // Any other code that is not Ok is reported as an internal error.
                ErrorBox.Show(Properties.Resources.ChangePasswordInternalError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Renames a user on the device after the same challenge proof as ChangePassword. The new
        /// name is sent as given, without the UTF-8 trimming used for program names. WrongPassword
        /// and PasswordRequired share one message, and other codes that are not Ok share another.
        /// </summary>
        public bool ChangeUserName(string currentUserPassword, UserEntry user, string newName)
        {
            Response response;
            byte[] CbHash = null;
            byte[] Phash = null;
            if (currentUserPassword != "")
            {
                Phash = getHash(currentUserPassword, sessionController.ConnectedSensor.CurrentUser.Salt);
                byte[] challenge = sessionController.ConnectedSensor.GetAuthChallenge();
                if (challenge == null)
                {
                    return false;
                }

                byte[] buffer = new byte[challenge.Length + Phash.Length];
                challenge.CopyTo(buffer, 0);
                Phash.CopyTo(buffer, challenge.Length);
                CbHash = (new SHA256Managed()).ComputeHash(buffer);
            }

            response = sessionController.ConnectedSensor.ChangeUserName(CbHash, user.UserID, newName);
            if (response == null || response.IsDataValid == false)
            {
                ErrorBox.Show(Properties.Resources.ChangeUserNameInternalError);
                return false;
            }
            if ((response as ChangeUserNameResponse).ErrorCode == (short)ChangeUserNameResponse.ErrorCodes.WrongPassword || (response as ChangeUserNameResponse).ErrorCode == (short)ChangeUserNameResponse.ErrorCodes.PasswordRequired)
            {
                ErrorBox.Show(Properties.Resources.ChangeUserNamePasswordError);
                return false;
            }
            else if ((response as ChangeUserNameResponse).ErrorCode != (short)ChangeUserNameResponse.ErrorCodes.Ok)
            {
                ErrorBox.Show(Properties.Resources.ChangeUserNameInternalError);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates a device update package read from the given stream and sends it to the sensor
        /// on a worker. The checks run in order: readable, digest valid, same system type, update
        /// newer than the current software, current software at least the minimal version. The
        /// stream is not closed here. Returns true only on Ok.
        /// </summary>
        public bool UpdateDevice(System.IO.Stream filestream)
        {
            DeviceUpdateData data;
            try
            {
                data = DeviceUpdateData.Read(filestream);
            }
            catch (IOException)
            {
                ErrorBox.Show(Properties.Resources.CouldNotReadFile);
                return false;
            }
            catch (InvalidOperationException)
            {
                ErrorBox.Show(Properties.Resources.DeviceUpdateInvalidError);
                return false;
            }
            if (data.IsDigestValid == false)
            {
                ErrorBox.Show(Properties.Resources.DeviceUpdateInvalidError);
                return false;
            }
            if (data.SystemType != sessionController.ConnectedSensor.DeviceSystemType)
            {
                ErrorBox.Show(Properties.Resources.DeviceUpdateSystemTypeError);
                return false;
            }
            // With software version 5, an update of version 6 and a minimal version of 4, both
            // checks pass. An update of version 5 is refused as not newer, and a sensor at 3 is
            // refused against a minimal version of 4.
            if (sessionController.ConnectedSensor.SensorSoftwareVersion >= data.UpdateVersion)
            {
                ErrorBox.Show(Properties.Resources.DeviceUpdateVersionError);
                return false;
            }
            if (sessionController.ConnectedSensor.SensorSoftwareVersion < data.MinimalVersion)
            {
                ErrorBox.Show(Properties.Resources.DeviceUpdateMinimalVersionError);
                return false;
            }
            updateDeviceBackgroundWorker.RunWorkerAsync(data);
            bar.Text = Properties.Resources.TransferingUpdate;
            bar.ShowDialog();
            // Both casts are needed: response is null when the worker threw, and updateresponse is
            // null when the reply has another type.
            Response response = BackgroundResult as Response;
            UpdateDeviceResponse updateresponse = response as UpdateDeviceResponse;
            if (response == null || response.IsDataValid == false || updateresponse == null)
            {
                ErrorBox.Show(Properties.Resources.DeviceUpdateError);
                return false;
            }
            else
            {
                switch (updateresponse.ErrorCode)
                {
                    case (short)UpdateDeviceResponse.ErrorCodes.Ok:
                        return true;
                    case (short)UpdateDeviceResponse.ErrorCodes.DataError:
                    // These three codes share a message that includes the numeric code; unlisted
                    // codes use a different format that also shows the code.
                    case (short)UpdateDeviceResponse.ErrorCodes.OutOfMemory:
                    case (short)UpdateDeviceResponse.ErrorCodes.SystemError:
                        ErrorBox.Show(string.Format(Properties.Resources.DeviceUpdateInternalErrorCode, updateresponse.ErrorCode));
                        return false;
                    case (short)UpdateDeviceResponse.ErrorCodes.UpdateUnsupported:
                        ErrorBox.Show(Properties.Resources.DeviceUpdateUnsupportedError);
                        return false;
                    default:
                        ErrorBox.Show(string.Format(Properties.Resources.DeviceUpdateErrorCode, updateresponse.ErrorCode));
                        return false;
                }
            }
        }

        /// <summary>
        /// Writes the sensor's DeviceUpdateLog text to the file chosen in saveUpdateLogDialog. Any
        /// exception while creating or writing the file shows one error and returns false.
        /// </summary>
        public bool SaveUpdateLog()
        {
            if (SessionController == null || SessionController.ConnectedSensor == null)
                return false;
            if (saveUpdateLogDialog.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }
            try
            {
                // StreamWriter with a path overwrites an existing file and writes UTF-8.
                StreamWriter writer = new StreamWriter(saveUpdateLogDialog.FileName);
                writer.Write(SessionController.ConnectedSensor.DeviceUpdateLog);
                writer.Close();
            }
            catch
            {
                ErrorBox.Show(Properties.Resources.DeviceUpdateSaveError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the sensor's factory reset on a worker, with the same bool pattern as the settings
        /// saves; it asks for no confirmation itself.
        /// </summary>
        public bool ResetToFactorySettings()
        {
            if (sessionController == null || sessionController.ConnectedSensor == null)
            {
                return false;
            }

            resetToFactorySettingsBackgroundWorker.RunWorkerAsync();
            bar.Text = Properties.Resources.ResetToFactorySettings;


            bar.ShowDialog();
            bool response = (bool)BackgroundResult;
            if (!response)
            {
                ErrorBox.Show(Properties.Resources.ResetToFactorySettingsFailed);
            }
            
            return response;
        }

        /// <summary>
        /// Sends a new PlcID for the program with programKey; a false reply from the sensor is
        /// reported in an error box.
        /// </summary>
        public bool ChangePlcId(short programKey, short plcId)
        {
            if(false == sessionController.ConnectedSensor.ChangePlcId(programKey, plcId))
            {
                ErrorBox.Show(Properties.Resources.ChangePlcError);
            }
            return true;
        }
        

        #endregion

        #region Helpers

        /// <summary>
        /// Reconciles the sensor's calibration with the recommended calibration stored in the
        /// active program. It acts only if the X or Y multipliers differ. If calibration is allowed
        /// and the program's recommended X multiplier is nonzero, the user chooses, with No as the
        /// default. Yes copies the program's mode, multipliers and offsets to the sensor; No copies
        /// the sensor's values into the program. Otherwise the sensor's values are written into the
        /// program without asking.
        /// </summary>
        private void TestCalibration()
        {
            SensorGlobal sensorGlobal = sessionController.ConnectedSensor;
            Program program = sessionController.ConnectedSensor.ActiveProgram;
            // Only the multipliers are compared, so a different mode or offset alone triggers
            // nothing. With both X values at 1.0 and both Y values at 2.0, nothing happens even if
            // the offsets differ.
            if (sensorGlobal.CalibrationMultiplyX != program.RecommendedCalibrationMultiplyX || sensorGlobal.CalibrationMultiplyY != program.RecommendedCalibrationMultiplyY)
            {
                // With a recommended X of 0, for example sensor X 1.5 and program X 0, the else
                // branch copies the sensor's 1.5 and its other calibration values into the
                // program.
                if (sensorGlobal.CalibrationAllowed && program.RecommendedCalibrationMultiplyX != 0)
                {
                    if (MessageBox.Show(Properties.Resources.CalibrationDifferentQuestion, Properties.Resources.CalibrationDifferentTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        sensorGlobal.CalibrationMode = program.RecommendedCalibrationMode; ;
                        sensorGlobal.CalibrationMultiplyX = program.RecommendedCalibrationMultiplyX;
                        sensorGlobal.CalibrationMultiplyY = program.RecommendedCalibrationMultiplyY;
                        sensorGlobal.CalibrationOffsetX = program.RecommendedCalibrationOffsetX;
                        sensorGlobal.CalibrationOffsetY = program.RecommendedCalibrationOffsetY;
                        sensorGlobal.Commit();
                    }
                    else
                    {
                        program.RecommendedCalibrationMode = sensorGlobal.CalibrationMode;
                        program.RecommendedCalibrationMultiplyX = sensorGlobal.CalibrationMultiplyX;
                        program.RecommendedCalibrationMultiplyY = sensorGlobal.CalibrationMultiplyY;
                        program.RecommendedCalibrationOffsetX = sensorGlobal.CalibrationOffsetX;
                        program.RecommendedCalibrationOffsetY = sensorGlobal.CalibrationOffsetY;
                        program.Commit();

                    }
                }
                else
                {
                    program.RecommendedCalibrationMode = sensorGlobal.CalibrationMode;
                    program.RecommendedCalibrationMultiplyX = sensorGlobal.CalibrationMultiplyX;
                    program.RecommendedCalibrationMultiplyY = sensorGlobal.CalibrationMultiplyY;
                    program.RecommendedCalibrationOffsetX = sensorGlobal.CalibrationOffsetX;
                    program.RecommendedCalibrationOffsetY = sensorGlobal.CalibrationOffsetY;
                    program.Commit();
                }
            }
        }

        /// <summary>
        /// Toggles the whole top-level control so the user cannot act during blocking calls; does
        /// nothing when TopLevelControl is unset.
        /// </summary>
        private void Enable(bool enable)
        {
            if (topLevelControl != null)
            {
                topLevelControl.Enabled = enable;
            }
        }


        /// <summary>
        /// Returns SHA-256 of the password's ASCII bytes followed by the salt, which is always 32
        /// bytes; ChangePassword relies on that length for its XOR. ASCIIEncoding turns each
        /// character outside 0 to 127 into '?'.
        /// </summary>
        private byte[] getHash(string password, byte[] salt)
        {
            SHA256Managed sha256 = new SHA256Managed();
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            byte[] passwordByte = asciiEncoding.GetBytes(password);
            byte[] buffer = new byte[passwordByte.Length + salt.Length];
            passwordByte.CopyTo(buffer, 0);
            salt.CopyTo(buffer, passwordByte.Length);
            return sha256.ComputeHash(buffer);
        }

        #endregion

        #region Background Methods
        /// <summary>
        /// Runs on a thread-pool thread. The two CustomizedThread calls set up that thread before
        /// the sensor is touched, as in every DoWork handler here except the download one. The bool
        /// argument is passed straight to the sensor's SaveActiveProgram.
        /// </summary>
        private void SaveProgramBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);


            e.Result = sessionController.ConnectedSensor.SaveActiveProgram((bool)e.Argument);
        }

        /// <summary>
        /// Shared by every worker and raised on the UI thread. The caller's ShowDialog returns only
        /// once control goes back to the modal loop, after this handler has set BackgroundResult.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bar.Close();
            if (e.Error != null)
            {
                // A failed worker yields null for the response-returning workers and false for
                // the bool-returning ones, so each caller reports its usual error.
                bool returnsResponse = sender == ActivateBackgroundWorker || sender == SaveProgramBackgroundWorker
                    || sender == UploadToFlashBackgroundWorker || sender == UploadToRamBackgroundWorker
                    || sender == updateDeviceBackgroundWorker;
                BackgroundResult = returnsResponse ? null : (object)false;
            }
            else
            {
                // On success the worker's e.Result is stored unchanged.
                BackgroundResult = e.Result;
            }
        }

        /// <summary>
        /// The result of SaveSettings, unboxed as a bool by SaveGlobalSettings.
        /// </summary>
        private void SaveBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);


            e.Result = sessionController.ConnectedSensor.SaveSettings();
        }

        /// <summary>
        /// Read as a bool by SaveIPSettings.
        /// </summary>
        private void saveIPsettingsBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);
            e.Result = sessionController.ConnectedSensor.SaveIPSettings();
        }

        /// <summary>
        /// Read as a bool by SavePasswordFile.
        /// </summary>
        private void savePasswordFileBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);
            e.Result = sessionController.ConnectedSensor.SavePasswordFile();
        }

        /// <summary>
        /// Read as a bool by ResetToFactorySettings.
        /// </summary>
        private void resetToFactorySettingsBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);

            e.Result = sessionController.ConnectedSensor.ResetToFactorySettings();
        }

        /// <summary>
        /// Wraps the file bytes in a memory stream and uploads them to flash under data's name and
        /// key. The reply is the UploadProgramResponse that UploadToFlash reads.
        /// </summary>
        private void UploadToFlashBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);

            ProgramData data = (ProgramData)e.Argument;

            using (Stream stream = new System.IO.MemoryStream(data.Bytes))
            {
                // A new MemoryStream already starts at position 0, so the Seek only makes the
                // start explicit.
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                e.Result = sessionController.ConnectedSensor.UploadProgram(data.Name, data.GetKey(), stream, UploadProgramRequest.UploadDestination.flashDestination);
            }
        }

        /// <summary>
        /// Same as the flash upload but with the RAM destination; its reply is read by UploadToRAM.
        /// </summary>
        private void UploadToRamBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);
            ProgramData data = (ProgramData)e.Argument;
            using (Stream stream = new System.IO.MemoryStream(data.Bytes))
            {
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                e.Result = sessionController.ConnectedSensor.UploadProgram(data.Name, data.GetKey(), stream, UploadProgramRequest.UploadDestination.ramDestination);
            }
        }

        /// <summary>
        /// The bool from RemoveProgram. DeleteProgram reads it, and SaveActiveProgramAs lets the
        /// following save overwrite it.
        /// </summary>
        private void DeleteBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);

            e.Result = sessionController.ConnectedSensor.RemoveProgram((ProgramReference)e.Argument);
        }

        /// <summary>
        /// The LoadProgramResponse that ActivateProgramWithoutQuestion reads.
        /// </summary>
        private void ActivateBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);

            e.Result = sessionController.ConnectedSensor.ActivateProgram((ProgramReference)e.Argument);
        }

        /// <summary>
        /// Downloads the program bytes, fills the header built by DownloadProgram, creates its
        /// digest and writes the file opened from downloadProgramFileSelector. Any exception
        /// becomes false, so this worker's failures never reach the completion handler's error
        /// branch. It makes no CustomizedThread calls.
        /// </summary>
        private void DownloadBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                byte[] data = sessionController.ConnectedSensor.DownloadProgram(((ProgramDataAndReference)e.Argument).ProgramReference);
                ProgramData header = ((ProgramDataAndReference)e.Argument).ProgramData;
                header.Bytes = data;
                // The digest is created after Bytes is set, so it covers the downloaded data.
                // UploadToRAM and UploadToFlash skip the upload when IsDigestValid is false.
                header.CreateDigest();
                using (Stream fileStream = downloadProgramFileSelector.OpenFile())
                {
                    ProgramData.Write(header, fileStream);
                }
                e.Result = true;
            }
            catch
            {
                e.Result = false;
            }
        }



        /// <summary>
        /// Sends the package bytes to the sensor; UpdateDevice reads the reply as an
        /// UpdateDeviceResponse.
        /// </summary>
        private void updateDeviceBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(Thread.CurrentThread);
            DeviceUpdateData data = (DeviceUpdateData)e.Argument;

            e.Result = sessionController.ConnectedSensor.UpdateDevice(data.Bytes);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer-held components when disposing explicitly, then the base
        /// Component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandController));
            this.DeleteBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.UploadToFlashBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SaveBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.DownloadBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.ActivateBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SaveProgramBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.uploadProgramFileSelector = new System.Windows.Forms.OpenFileDialog();
            this.downloadProgramFileSelector = new System.Windows.Forms.SaveFileDialog();
            this.UploadToRamBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.saveIPsettingsBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.savePasswordFileBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.updateDeviceBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.resetToFactorySettingsBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.saveUpdateLogDialog = new System.Windows.Forms.SaveFileDialog();
            // 
            // DeleteBackgroundWorker
            // 
            this.DeleteBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DeleteBackgroundWorker_DoWork);
            this.DeleteBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // UploadToFlashBackgroundWorker
            // 
            this.UploadToFlashBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.UploadToFlashBackgroundWorker_DoWork);
            this.UploadToFlashBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // SaveBackgroundWorker
            // 
            this.SaveBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.SaveBackgroundWorker_DoWork);
            this.SaveBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // DownloadBackgroundWorker
            // 
            this.DownloadBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DownloadBackgroundWorker_DoWork);
            this.DownloadBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // ActivateBackgroundWorker
            // 
            this.ActivateBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ActivateBackgroundWorker_DoWork);
            this.ActivateBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // SaveProgramBackgroundWorker
            // 
            this.SaveProgramBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.SaveProgramBackgroundWorker_DoWork);
            this.SaveProgramBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // uploadProgramFileSelector
            // 
            this.uploadProgramFileSelector.DefaultExt = "sp";
            resources.ApplyResources(this.uploadProgramFileSelector, "uploadProgramFileSelector");
            this.uploadProgramFileSelector.SupportMultiDottedExtensions = true;
            // 
            // downloadProgramFileSelector
            // 
            this.downloadProgramFileSelector.DefaultExt = "sp";
            resources.ApplyResources(this.downloadProgramFileSelector, "downloadProgramFileSelector");
            this.downloadProgramFileSelector.SupportMultiDottedExtensions = true;
            // 
            // UploadToRamBackgroundWorker
            // 
            this.UploadToRamBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.UploadToRamBackgroundWorker_DoWork);
            this.UploadToRamBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // saveIPsettingsBackgroundWorker
            // 
            this.saveIPsettingsBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.saveIPsettingsBackgroundWorker_DoWork);
            this.saveIPsettingsBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // savePasswordFileBackgroundWorker
            // 
            this.savePasswordFileBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.savePasswordFileBackgroundWorker_DoWork);
            this.savePasswordFileBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // updateDeviceBackgroundWorker
            // 
            this.updateDeviceBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.updateDeviceBackgroundWorker_DoWork);
            this.updateDeviceBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // resetToFactorySettingsBackgroundWorker
            // 
            this.resetToFactorySettingsBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.resetToFactorySettingsBackgroundWorker_DoWork);
            this.resetToFactorySettingsBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            // 
            // saveUpdateLogDialog
            // 
            this.saveUpdateLogDialog.DefaultExt = "log";
            this.saveUpdateLogDialog.FileName = "Update";
            resources.ApplyResources(this.saveUpdateLogDialog, "saveUpdateLogDialog");
            this.saveUpdateLogDialog.SupportMultiDottedExtensions = true;
        }

        #endregion
        #endregion
    }
}
