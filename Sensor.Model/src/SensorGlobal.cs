using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Foundation;
using Foundation.Threading;
using Sensor.Core;
using System.Collections.Generic;
using Sensor.IO;
using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Model
{
    /// <summary>
    /// Derives from Domain, which supplies the Properties table, the Children list, and the
    /// PerformRequest, Update, Commit, CheckInitialized and CheckNotDisposed calls that the device
    /// operations below are built from.
    /// </summary>
    public class SensorGlobal : Domain
    {
        /// <summary>
        /// InterfaceType casts the raw device integer to this enum, and a C# enum cast does not
        /// validate. A device value outside this list therefore comes through as an unnamed number,
        /// not as Unknown.
        /// </summary>
        public enum InterfaceTypes
        {
            Unknown = -1,
            None = 0,
            RS232 = 1,
            EthernetTCP = 2,
            EthernetUDP = 3,
            UsbDevice = 4,
            CanSlave = 5,
            SercosSlave = 6,
            WebServer = 7,
            EthernetTCPClient = 8,
        }

        public enum CoordinateSystem
        {
            Image = 0,
            World = 1
        }

        /// <summary>
        /// ProtocolType casts the Communication.Protocol property straight to this type, so these
        /// numbers must match the device's own numbering.
        /// </summary>
        public enum ProtocolTypes
        {
            Unknown = -1,
            None = 0,
            Schunk = 1,
            P3964R = 2,
            EpsonBasic = 3,
            MobiKAM = 4,
            CanOpen = 5,
            SimpleBinary = 6,
            ASCII = 7,
            SercosFspIO = 8,
            WebSocket = 9,
            ModbusTcp = 10,

            /// <summary>
            /// Protocol3964R and CANOpen are second names carrying the same numbers as P3964R and
            /// CanOpen. Because two names share each value, Enum.ToString may return either name,
            /// so compare values rather than name text.
            /// </summary>
            Protocol3964R = P3964R,
            CANOpen = CanOpen
        }

        public enum SystemOfUnitsTypes
        {
            FLOAT_MILIMETER = 0,
            FLOAT_METER = 1,
            FLOAT_INCH = 2,
            FLOAT_RAD = 3,
            FLOAT_GRAD = 4,
            INTERNAL = 5,
            INT_MICROMETER = 6,
            INT_MICROGRAD = 7,
            INT_MICROINCH = 8,

            /// <summary>
            /// mm and microm reuse the numbers of FLOAT_MILIMETER and INT_MICROMETER, so
            /// (SystemOfUnitsTypes)0 and SystemOfUnitsTypes.mm are one and the same value.
            /// </summary>
            mm = FLOAT_MILIMETER,
            microm = INT_MICROMETER
        }

        /// <summary>
        /// DeviceSystemType returns a plain int rather than this enum, so a comparison against
        /// these members needs an explicit cast.
        /// </summary>
        public enum SystemTypeCodes
        {
            Unkown = 0,
            LinuxM6000Base = 0x01000000,
            LinuxM6000v04 = 0x01000400
        }

        public enum IPv4ConfigurationType
        {
            None = 0,
            DhcpZeroconf = 1,
            DhcpStatic = 2,
            Static = 3,

            /// <summary>
            /// Static_autoriteAllowed equals None (0), not Static (3). DHCP_Zeroconf and
            /// DHCP_Static do match DhcpZeroconf (1) and DhcpStatic (2).
            /// </summary>
            Static_autoriteAllowed = None,
            DHCP_Zeroconf = DhcpZeroconf,
            DHCP_Static = DhcpStatic
        }

        public enum UpdateErrorCodes : int
        {
            NoUpdate = 0,

            /// <summary>
            /// Ok is 1, while the alias OK further down is 0 (NoUpdate). The two names differ only
            /// in case but stand for different results, so compare against the member, not its
            /// spelling.
            /// </summary>
            Ok = 1,
            CorruptFile = 2,
            InvalidSignature = 3,
            WrongChecksum = 4,
            WrongSystemType = 5,
            SystemVersionToBig = 6,
            SystemVersionToSmall = 7,

            ScriptError = 100,

            // The names under which the main window reports the result of an update.
            OK = NoUpdate,
            LastUpdateOK = Ok,
            CouldNotOpenFile = CorruptFile,
            WrongImageFormat = InvalidSignature,
            OSPartNotValid = WrongChecksum,
            SystemTypeMismatch = WrongSystemType,
            VersionMismatch = SystemVersionToBig,
            UpdateVersionToOld = SystemVersionToSmall,
            PackageFormatUnknown = ScriptError
        }

        public enum ByteOrder
        {
            BigEndian = 0,
            LittleEndian = 1
        }

        /// <summary>
        /// Initialize2 forces DefectType and commits it when AnalogOutputCount reads 0. After
        /// setup, a device with no analog outputs therefore starts out in DefectType.
        /// </summary>
        public enum IOModeType
        {
            DefectType = 0,
            PositionAnalog = 1,

            /// <summary>
            /// DefectCode and AnalogOutput are aliases with the same numbers as DefectType (0) and
            /// PositionAnalog (1).
            /// </summary>
            DefectCode = DefectType,
            AnalogOutput = PositionAnalog
        }

        /// <summary>
        /// The user level that may change the design of the process communication.
        /// </summary>
        public enum UserLevelType
        {
            /// <summary>
            /// Design takes its number from UserEntry's Root level, so the two values stay equal by
            /// construction.
            /// </summary>
            Design = (int)UserEntry.UserLevelType.Root
        }

        /// <summary>
        /// Child key of the optional calibration Program. Initialize2 creates that program only
        /// when SupportedCalibrationFunctions is non-empty, and CalibrationProgram finds it by this
        /// key. The field is a mutable static, so every SensorGlobal instance shares one value.
        /// </summary>
        public static short CalibrationProgramKey = -2;

        /// <summary>
        /// Bit 30 alone: 1 &lt;&lt; 30 = 1073741824 (0x40000000).
        /// </summary>
        public static int LightingOutputBitValue = 1 << 30;
        /// <summary>
        /// (1 &lt;&lt; 30) - 1 = 1073741823 (0x3FFFFFFF), which is every bit below
        /// LightingOutputBitValue. The two masks do not overlap and together cover bits 0 to 30.
        /// </summary>
        public static int DigitalOutputBitsValue = (1 << 30) - 1;

        /// <summary>
        /// Created once in the constructor with this instance as its argument and exposed through
        /// CameraInfo. Being readonly, it lasts as long as this SensorGlobal.
        /// </summary>
        private readonly CameraInfo cameraInfo;
        /// <summary>
        /// Its ModificationDetected event is wired to IsModified = true plus Commit in the
        /// constructor. It starts watching only in Initialize2, after the programs are built.
        /// </summary>
        private SensorWatchDog watchDog;

        /// <summary>
        /// Raised by both ActivateProgram overloads and by CreateProgram just before the device
        /// request. Each of those methods raises Unlock again on its normal return and on its
        /// error-code return paths.
        /// </summary>
        public event EventHandler Lock;

        protected virtual void OnLock(EventArgs args)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // delegate instance, even if the last handler unsubscribes in between.
            EventHandler lockHandler = Lock;
            if (lockHandler != null) lockHandler(this, args);
        }

        public event EventHandler Unlock;

        protected virtual void OnUnlock(EventArgs args)
        {
            EventHandler onUnlock = Unlock;
            if (onUnlock != null) onUnlock(this, args);
        }

        /// <summary>
        /// Raised after the old active Program has been disposed and its replacement built, so the
        /// event args carry the new ActiveProgram.
        /// </summary>
        public event ProgramEventHandler ActiveProgramChanged;

        protected virtual void OnActiveProgramChanged(ProgramEventArgs e)
        {
            if (ActiveProgramChanged != null) ActiveProgramChanged(this, e);
        }

        /// <summary>
        /// Private, so it has one subscriber, SensorGlobal_ChangeProgramRequest2, attached in
        /// Initialize2. It is raised only through OnProgramChangeRequest, after the request has
        /// been posted to the synchronization context.
        /// </summary>
        private event EventHandler ProgramChangeRequest;

        /// <summary>
        /// The object parameter and the "as" cast give this the SendOrPostCallback shape. Here it
        /// is called directly, so handlers run on the caller's thread. Passing anything other than
        /// ProgramEventArgs delivers null args to the handlers.
        /// </summary>
        protected void PostActiveProgramChanged(object args)
        {
            OnActiveProgramChanged(args as ProgramEventArgs);
        }

        /// <summary>
        /// Raised before the device request with the still-current program, so handlers see the old
        /// program while it is still usable.
        /// </summary>
        public event ProgramEventHandler ActiveProgramChanging;

        protected virtual void OnActiveProgramChanging(ProgramEventArgs e)
        {
            if (ActiveProgramChanging != null) ActiveProgramChanging(this, e);
        }

        /// <summary>
        /// Forwarded from the CurrentUserLevel property's Changed event, which is hooked in
        /// Initialize. The refreshes of that property in Authenticate can therefore surface here.
        /// </summary>
        public event EventHandler CurrentUserLevelChanged;

        protected virtual void OnCurrentUserLevelChanged(EventArgs args)
        {
            EventHandler onCurrentUserLevelChanged = CurrentUserLevelChanged;
            if (onCurrentUserLevelChanged != null) onCurrentUserLevelChanged(this, args);
        }

        /// <summary>
        /// Forwarded from the LightingOutputMask property's Changed event. The hook is set in
        /// Initialize2 because that property is declared only in DeclareProperties2.
        /// </summary>
        public event EventHandler LightingOutputChanged;

        protected virtual void OnLightingOutputChanged(EventArgs args)
        {
            EventHandler onLightingOutputChanged = LightingOutputChanged;
            if (onLightingOutputChanged != null) onLightingOutputChanged(this, args);
        }

        /// <summary>
        /// Only builds the helper objects and does not touch Properties. The property hooks are
        /// attached later, in Initialize and Initialize2.
        /// </summary>
        public SensorGlobal()
        {
            cameraInfo = new CameraInfo(this);
            watchDog = new SensorWatchDog();
            // Any change the watchdog reports flags the whole domain modified and commits at once.
            // Because the IsModified setter writes only on a real change, repeated detections
            // raise ModificationStateChanged just once until the flag is cleared.
            watchDog.ModificationDetected += (sender, args) =>
            {
                IsModified = true;
                Commit();
            };
        }

        /// <summary>
        /// The subscription follows base.Initialize, so the CurrentUserLevel property, which
        /// DeclareProperties declares, must already be in Properties at that point.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            Properties["Sensor.Core.CurrentUserLevel"].Changed += currentUserLevelChanged;
        }

        public void Initialize2()
        {
            // This must precede the next line, which looks up LightingOutputMask by name; that
            // property, CurrentKey and most device capabilities are declared only in
            // DeclareProperties2.
            DeclareProperties2();
            Properties["Sensor.Core.IO.DigitalOutput.LightingOutputMask"].Changed += lightingOutputChanged;

            // Fetches device values, so the version check and AnalogOutputCount below work on
            // device data.
            Update();
            // Firmware versions in the two closed ranges 66566–66820 and 67328–67340 abort setup
            // with an exception carrying the SensorVersionBlacklisted text. For example, 66700
            // throws and 66821 passes; nothing after this line runs for such a device.
            if ((SensorSoftwareVersion >= 66566 && SensorSoftwareVersion <= 66820) ||
                (SensorSoftwareVersion >= 67328 && SensorSoftwareVersion <= 67340))
                throw new Exception(Resources.SensorVersionBlacklisted);

            //M41 only has digital outputs, no analog outputs
            if (AnalogOutputCount == 0 && IOMode != IOModeType.DefectType)
            {
                // Commit sends the corrected mode at once, before any program object is built.
                IOMode = IOModeType.DefectType;
                Commit();
            }

            // The active program must exist as a child before the Programs loop below, because
            // Programs reads ActiveProgram.IsModified and ActiveProgram.Name for the active entry.
            Program active = new Program(ActiveProgramKey, this);
            active.Initialize();

            // The calibration program is optional. With an empty calibration type list,
            // CalibrationProgram later returns null and SaveSettings skips it.
            if (SupportedCalibrationFunctions.Length > 0)
                new Program(CalibrationProgramKey, this).Initialize();

            // Programs appends the active program with false as its fifth constructor argument
            // when its key is missing from the saved key list. An active entry whose IsOnFlash is
            // false here flags the active program modified.
            foreach (ProgramReference each in Programs)
                if (each.IsActive && !each.IsOnFlash)
                    active.IsModified = true;

            // Watching starts only after both programs are built, so modifications reported from
            // here on reach the constructor's handler with the children in place.
            watchDog.StartWatching(this);
            // A device-side write to ChangeProgramRequest arrives as this property's Updated
            // event. SensorGlobal_ChangeProgramRequest then posts the work instead of activating a
            // program inside the update callback.
            Properties["Sensor.Core.Programms.ChangeProgramRequest"].Updated += SensorGlobal_ChangeProgramRequest;
            // Completes the chain: the posted call raises ProgramChangeRequest, and this handler
            // reads the requested key and activates it.
            ProgramChangeRequest += SensorGlobal_ChangeProgramRequest2;
            // When DomainModified is refreshed from the device, listeners get the current state
            // even though the IsModified setter did not run.
            Properties["Sensor.UI.DomainModified"].Updated += SensorModified_Updated;
        }

        public CameraInfo CameraInfo
        {
            get { return cameraInfo; }
        }

        public override string Name
        {
            get { return (string)(Properties["Sensor.Core.DeviceName"].Value as StringValue); }
            set { Properties["Sensor.Core.DeviceName"].ValueAsString = value; }
        }
        public string TypeName
        {
            get { return (string)(Properties["Sensor.Core.TypeName"].Value as StringValue); }
        }

        /// <summary>
        /// The flag is held in the DomainModified property as 0 or 1 through BoolConverter rather
        /// than in a field, so an Update of that property changes it as well.
        /// </summary>
        public override bool IsModified
        {
            get { return BoolConverter.ToBool(Properties["Sensor.UI.DomainModified"].ValueAsInt32); }
            set
            {
                // Writing only on a real change keeps ModificationStateChanged from firing for
                // repeated sets; setting true twice raises it once.
                if (IsModified != value)
                {
                    Properties["Sensor.UI.DomainModified"].Value = new Int32Value(BoolConverter.ToInt32(value));
                    OnModificationStateChanged(new DomainModificationEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Adapts the property's Changed event to the public event. The property passed as sender
        /// is replaced by this SensorGlobal, and the args pass through unchanged.
        /// </summary>
        protected void currentUserLevelChanged(object sender, EventArgs args)
        {
            OnCurrentUserLevelChanged(args);
        }

        protected void lightingOutputChanged(object sender, EventArgs args)
        {
            OnLightingOutputChanged(args);
        }

        /// <summary>
        /// Matches on Key alone, so a reference with a stale name or PLC id still counts as
        /// present. With an empty Programs list the result is false without program.Key being read;
        /// otherwise a null argument fails on the first comparison, which is why callers check for
        /// null first.
        /// </summary>
        public bool ContainsProgram(ProgramReference program)
        {
            bool result = false;

            foreach (ProgramReference each in Programs)
            {
                if (each.Key == program.Key)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true as soon as the value 2 appears in the device's supported image format list,
        /// and false for an empty list.
        /// </summary>
        public bool IsJpgSupported
        {
            get
            {
                foreach (int each in SupportedImageFormats)
                {
                    if (each == 2) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Asks the property's status code from the device's property response rather than its
        /// value. A device that does not support the PLC id list leaves Programs and FlashPrograms
        /// using each program key as its PLC id.
        /// </summary>
        public bool IsPlcIdSupported { get { return Properties["Sensor.Core.Programs.Saved.PlcIdList"].GetPropertyStatusCode == GetPropertiesResponse.PropertyStatusCode.Supported; } }

        /// <summary>
        /// Builds one ProgramReference per saved key, in KeyList order, and appends the active
        /// program at the end when its key is not saved. Each call re-reads the three saved lists
        /// and the active key from Properties, so callers that loop over Programs rebuild the list
        /// every time.
        /// </summary>
        public IList<ProgramReference> Programs
        {
            get
            {
                short current = ActiveProgramKey;
                // KeyList and NameList are parallel: index i of one belongs to index i of the
                // other, so names[i] assumes NameList has at least as many entries as KeyList.
                int[] all = Properties["Sensor.Core.Programs.Saved.KeyList"].ValueAsInt32Array;
                IList<string> names = Properties["Sensor.Core.Programs.Saved.NameList"].ValueAsStringArray;
                // Each row of this n-by-2 table pairs a program key (column 0) with its PLC id
                // (column 1).
                int[,] plc = Properties["Sensor.Core.Programs.Saved.PlcIdList"].ValueAsInt32TupleArray;
                IList<ProgramReference> result = new List<ProgramReference>();
                bool isActive;
                bool foundActive = false;
                bool isStartup = false;
                bool isModified = false;

                for (int i = 0; i < all.Length; i++)
                {
                    string programName;
                    short currentKey = (short)all[i];

                    // For the active program, the name and modified flag come from the live
                    // ActiveProgram child rather than from NameList. The entry therefore shows the
                    // in-memory name, which can differ from the saved one.
                    if (currentKey == current)
                    {
                        isActive = true;
                        foundActive = true;
                        isModified = ActiveProgram.IsModified;
                        programName = ActiveProgram.Name;
                    }
                    else
                    {
                        isActive = false;
                        isModified = false;
                        programName = names[i];
                    }

                    // Startup is judged per entry against StartupProgramKey, which is read again
                    // for each entry.
                    isStartup = currentKey == StartupProgramKey;

                    int plcId = 0;
                    // Length counts every element, so for an n-by-2 table plc.Length / 2 is n
                    // rows. There is no break, so the last row with a matching key wins, and an
                    // unmatched key keeps plcId 0. Example: rows [[1,10],[3,12]] give key 3 the
                    // PLC id 12 and key 5 the PLC id 0.
                    if (IsPlcIdSupported)
                    {
                        for (int j = 0; j < plc.Length / 2; j++)
                        {
                            if (plc[j, 0] == currentKey)
                                plcId = plc[j, 1];
                        }
                    }
                    else
                    {
                        // Without PLC id support, the key doubles as the PLC id; key 4 is reported
                        // with PLC id 4.
                        plcId = currentKey;
                    }

                    // The (short) cast keeps the low 16 bits of plcId. Entries taken from KeyList
                    // are built with true as the fifth argument.
                    result.Add(new ProgramReference(currentKey, programName, (short)plcId, isActive, true, isStartup, isModified));
                }

                // Reached when the active key is not in KeyList. The active program is appended
                // with PLC id 0 and false as the fifth argument, so the list always contains an
                // entry built from the active key.
                if (!foundActive)
                {
                    isStartup = current == StartupProgramKey;
                    isModified = ActiveProgram.IsModified;
                    result.Add(new ProgramReference(current, ActiveProgram.Name, 0, true, false, isStartup, isModified));
                }// programm nicht im Flash


                return result;
            }
        }

        /// <summary>
        /// Same construction as Programs but without the appended entry, so it lists only keys
        /// present in the saved key list. An active program with no saved copy is absent here.
        /// </summary>
        public IList<ProgramReference> FlashPrograms
        {
            get
            {
                short current = ActiveProgramKey;
                int[] all = Properties["Sensor.Core.Programs.Saved.KeyList"].ValueAsInt32Array;
                IList<string> names = Properties["Sensor.Core.Programs.Saved.NameList"].ValueAsStringArray;
                int[,] plc = Properties["Sensor.Core.Programs.Saved.PlcIdList"].ValueAsInt32TupleArray;
                IList<ProgramReference> result = new List<ProgramReference>();
                bool isActive;
                bool isStartup = false;
                bool isModified = false;

                for (int i = 0; i < all.Length; i++)
                {
                    string programName;
                    short currentKey = (short)all[i];

                    if (currentKey == current)
                    {
                        isActive = true;
                        isModified = ActiveProgram.IsModified;
                        programName = ActiveProgram.Name;
                    }
                    else
                    {
                        isActive = false;
                        isModified = false;
                        programName = names[i];
                    }

                    isStartup = currentKey == StartupProgramKey;

                    int plcId = 0;
                    if (IsPlcIdSupported)
                    {
                        for (int j = 0; j < plc.Length / 2; j++)
                        {
                            if (plc[j, 0] == currentKey)
                                plcId = plc[j, 1];
                        }
                    }
                    else
                    {
                        plcId = currentKey;
                    }

                    result.Add(new ProgramReference(currentKey, programName, (short)plcId, isActive, true, isStartup, isModified));
                }

                return result;
            }
        }

        /// <summary>
        /// Fetches the stored bytes of one saved program from the device. It throws for a null
        /// reference or for a key not in Programs, and returns null on a communication failure or a
        /// non-Success device code. Callers must therefore treat null as failure, not as an empty
        /// program.
        /// </summary>
        public byte[] DownloadProgram(ProgramReference download)
        {
            if (download == null)
                throw new ArgumentNullException("download");
            // Membership is checked against Programs, which also includes an active program that
            // has no saved copy, so such a key passes this check.
            if (!ContainsProgram(download))
                throw new ArgumentException(ResourceUtils.GetString(this, "ErrorNoSuchProgram"), "download");

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 17, "{0}: Downloading program: {1}", this, download);

            // Only the key travels to the device; the reference's name and PLC id are not sent.
            DownloadProgramRequest request = new DownloadProgramRequest(ID) { ProgramID = download.Key };
            Response response = PerformRequest(request);

            // IsDataValid false means no usable reply arrived and is logged as Critical. A valid
            // reply with a device error code is logged as Error below.
            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 18, "{0}: Could not download program. Communications error: 0x{1:X}", this, response.Status);
                return null;
            }

            if (((DownloadProgramResponse)response).ErrorCode != DownloadProgramResponse.Success)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Error, 18, "{0}: Could not download program. Request error: 0x{1:X}", this, ((DownloadProgramResponse)response).ErrorCode);
                return null;
            }

            return ((DownloadProgramResponse)response).ProgramData;
        }

        /// <summary>
        /// Deletes a saved program on the device, returning false on either kind of failure. It
        /// throws only for a null argument; unlike DownloadProgram, it does not first check that
        /// the key is in Programs.
        /// </summary>
        public bool RemoveProgram(ProgramReference program)
        {
            if (program == null)
            {
                throw new ArgumentNullException("program");
            }
            ModelTrace.Source.TraceEvent(TraceEventType.Information, 10, "{0}: Removing program: {1}", this, program);

            RemoveProgramRequest request = new RemoveProgramRequest(ID) { ProgramID = program.Key };
            Response response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 11, "{0}: Could not remove program. Communications error: 0x{1:X}", this, response.Status);
                return false;
            }

            if (((RemoveProgramResponse)response).ErrorCode != RemoveProgramResponse.Success)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Error, 11, "{0}: Could not remove program. Request error: 0x{1:X}", this, ((RemoveProgramResponse)response).ErrorCode);
                return false;
            }

            // The saved key, name and PLC id lists are marked stale together, so the next Programs
            // read sees the three lists consistent with each other after Update.
            Properties["Sensor.Core.Programs.Saved.NameList"].NeedsUpdate = true;
            Properties["Sensor.Core.Programs.Saved.KeyList"].NeedsUpdate = true;
            Properties["Sensor.Core.Programs.Saved.PlcIdList"].NeedsUpdate = true;
            Update();

            // The program that was removed stays loaded as the active child, but its saved copy is
            // gone, so it is flagged modified and that flag is committed.
            if (program.IsActive)
            {
                ActiveProgram.IsModified = true;
                ActiveProgram.Commit();
            }

            return true;
        }

        /// <summary>
        /// Sends a program stream to the device, either to become the active program or into the
        /// saved list, depending on the destination. Failures are logged but not thrown; the
        /// returned response carries the outcome.
        /// </summary>
        public Response UploadProgram(string name, short key, Stream data, UploadProgramRequest.UploadDestination destionation)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            if (data == null)
                throw new ArgumentNullException("data");
            if (!data.CanRead)
                throw new ArgumentException(Resources.ProgramStreamUnreadable, "data");
            // A seekable stream is required because data.Length, which supplies ProgramSize, is
            // only available on seekable streams.
            if (!data.CanSeek)
                throw new ArgumentException(Resources.ProgramUploadRequireSeekableStream, "data");

            Response response;
            ModelTrace.Source.TraceEvent(TraceEventType.Information, 19, "{0}: Uploading program: Name = {1} Source = {2}", this, name, data);
            // Only an upload into the active slot announces a program change. Uploads into the
            // saved list leave the active program and its events alone.
            if (destionation == UploadProgramRequest.UploadDestination.Active)
                PostActiveProgramChanging(new ProgramEventArgs(ActiveProgram));

            UploadProgramRequest request = new UploadProgramRequest(ID);
            request.Destination = destionation;
            request.ProgramID = key;
            request.ProgramName = name;
            // The size is sent as an int, so the stream length must stay within int.MaxValue
            // bytes.
            request.ProgramSize = (int)data.Length;
            request.ProgramStream = data;



            response = PerformRequest(request);

            // Neither failure branch returns early. The refresh below runs either way, and the
            // caller reads the outcome from the returned response.
            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 20, "{0}: Could not upload program. Communications error: 0x{1:X}", this, response.Status);
            }
            else if (((UploadProgramResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 20, "{0}: Could not upload program. Request error: 0x{1:X}", this, ((UploadProgramResponse)response).ErrorCode);
            }

            // Unlike ActivateProgram and CreateProgram, this path raises no Lock or Unlock around
            // the device request.
            if (destionation == UploadProgramRequest.UploadDestination.Active)
            {
                //cleanup old program
                Program oldProgram = ActiveProgram;
                Properties["Sensor.Core.Programs.CurrentKey"].NeedsUpdate = true;
                Update();

                // The old child is removed before disposal, so no lookup by key can reach a
                // disposed Program.
                Children.Remove(oldProgram);
                ((IDisposable)oldProgram).Dispose();
                // The replacement is built for whatever CurrentKey the device now reports, which
                // after a failed upload can be the old key again, as a new instance.
                new Program(ActiveProgramKey, this).Initialize();
                PostActiveProgramChanged(new ProgramEventArgs(ActiveProgram));
            }
            else
            {
                // The saved lists are refreshed instead of CurrentKey, because an upload into the
                // saved list leaves the active key unchanged.
                Properties["Sensor.Core.Programs.Saved.NameList"].NeedsUpdate = true;
                Properties["Sensor.Core.Programs.Saved.KeyList"].NeedsUpdate = true;
                Properties["Sensor.Core.Programs.Saved.PlcIdList"].NeedsUpdate = true;
                Update();
            }

            return response;
        }

        /// <summary>
        /// Asks the device to load the referenced program and rebuilds the active child from the
        /// key the device then reports. Failures are only logged; whatever the outcome, the old
        /// Program is disposed and replaced, and listeners get Changing, Lock, Unlock and Changed
        /// in that order.
        /// </summary>
        public Response ActivateProgram(ProgramReference toActivate)
        {
            if (toActivate == null)
                throw new ArgumentNullException("toActivate");
            ModelTrace.Source.TraceEvent(TraceEventType.Information, 6, "{0}: Activating program: {1}", this, toActivate);
            Program oldProgram = ActiveProgram;

            // Changing is raised before Lock, so its handlers run while the old program is still
            // the active child and before the view is locked.
            PostActiveProgramChanging(new ProgramEventArgs(ActiveProgram));
            LoadProgramRequest request = new LoadProgramRequest(ID);
            request.ProgramID = toActivate.Key;

            // Lock is raised just before the request, and Unlock follows the rebuild below on both
            // the success and the error-code paths.
            OnLock(EventArgs.Empty);
            Response response = PerformRequest(request);
            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 7, "{0}: Could not activate program: Communications error: 0x{1:X}", this, response.Status);
            }
            else if (((LoadProgramResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 7, "{0}: Could not activate program: Request error: 0x{1:X}", this, ((LoadProgramResponse)response).ErrorCode);
            }

            // Re-reading CurrentKey is what decides which program gets built next. After a failed
            // load this is normally the key that was active before.
            Properties["Sensor.Core.Programs.CurrentKey"].NeedsUpdate = true;
            Update();

            // The old child is removed and disposed on both the success and the error-code paths.
            // A new Program instance replaces it even when the device kept the same key.
            Children.Remove(oldProgram);
            ((IDisposable)oldProgram).Dispose();
            new Program(ActiveProgramKey, this).Initialize();
            OnUnlock(EventArgs.Empty);
            PostActiveProgramChanged(new ProgramEventArgs(ActiveProgram));

            return response;
        }

        /// <summary>
        /// Activation by key, reached from the device's ChangeProgramRequest path. It reports its
        /// result through ChangeProgramRequestError instead of a return value and resets the
        /// request to -1 when it finishes.
        /// </summary>
        public void ActivateProgram(short toActivate)
        {
            // -1 is the "no request" value written back below and ignored by
            // SensorGlobal_ChangeProgramRequest2, so it cannot be a target key.
            if (toActivate == -1)
                throw new ArgumentOutOfRangeException("toActivate");

            // When the device says it cannot change program now, only the error property is set to
            // 4101. The method returns before Lock, the request, ChangeProgramRequest and Commit
            // are reached.
            if (!SensorCanChangeProgram)
            {
                ChangeProgramRequestError = 4101;
                return;
            }

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 6, "{0}: Activating program: {1}", this, toActivate);
            Program oldProgram = ActiveProgram;

            PostActiveProgramChanging(new ProgramEventArgs(ActiveProgram));
            LoadProgramRequest request = new LoadProgramRequest(ID);
            request.ProgramID = toActivate;

            OnLock(EventArgs.Empty);
            Response response = PerformRequest(request);
            // 0 means success. 1 is used for a communication failure; otherwise the device's own
            // load error code is kept. Example: a valid reply with code 3 leaves error at 3.
            int error = 0;

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 7, "{0}: Could not activate program: Communications error: 0x{1:X}", this, response.Status);
                error = 1;
            }
            else if (((LoadProgramResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 7, "{0}: Could not activate program: Request error: 0x{1:X}", this, ((LoadProgramResponse)response).ErrorCode);
                error = ((LoadProgramResponse)response).ErrorCode;
            }

            // On any failure the old program's key is loaded again so the device does not stay
            // without the program it had. The reply to this second request is not examined.
            if (!response.IsDataValid || ((LoadProgramResponse)response).ErrorCode != 0)
            {
                request = new LoadProgramRequest(ID);
                request.ProgramID = oldProgram.Key;
                response = PerformRequest(request) as LoadProgramResponse;
            }

            // CurrentKey is re-read after the possible rollback, so the program built next matches
            // what the device has actually loaded.
            Properties["Sensor.Core.Programs.CurrentKey"].NeedsUpdate = true;
            Update();

            Children.Remove(oldProgram);
            ((IDisposable)oldProgram).Dispose();
            new Program(ActiveProgramKey, this).Initialize();

            // Example: a request for key 5 that fails with code 3 and is rolled back to key 2
            // leaves CurrentKey 2, ChangeProgramRequestError 3 and ChangeProgramRequest -1.
            ChangeProgramRequestError = error;
            ChangeProgramRequest = -1;
            // Commit sends the error code and the cleared request together, so the device sees the
            // request handled.
            Commit();

            // Unlock comes after Commit, so the view stays locked until the result has been
            // written back.
            OnUnlock(EventArgs.Empty);
            PostActiveProgramChanged(new ProgramEventArgs(ActiveProgram));
        }

        /// <summary>
        /// Asks the device for a new, empty program under the given name, which becomes the active
        /// program. Failures return early with the device response.
        /// </summary>
        public Response CreateProgram(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 21, "{0}: Creating new program: Name = {1}", this, name);
            // Changing is raised before the request. On the two failure paths below, listeners get
            // Unlock but no ActiveProgramChanged, and the old program stays the active child.
            PostActiveProgramChanging(new ProgramEventArgs(ActiveProgram));
            Program oldProgram = ActiveProgram;

            NewProgramRequest request = new NewProgramRequest(ID);
            request.ProgramName = name;
            OnLock(EventArgs.Empty);
            Response response = PerformRequest(request);
            // Each failure path raises Unlock itself before returning, so Lock raised above is
            // balanced on every return of the method.
            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 22, "{0}: Could not create program: Communications error: 0x{1:X}", this, response.Status);
                OnUnlock(EventArgs.Empty);
                return response;
            }
            if (((NewProgramResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Error, 22, "{0}: Could not activate program: Request error: 0x{1:X}", this, ((NewProgramResponse)response).ErrorCode);
                OnUnlock(EventArgs.Empty);
                return response;
            }

            // On success the device has switched to the new program's key, so CurrentKey is
            // refreshed before the old child is removed and disposed.
            Properties["Sensor.Core.Programs.CurrentKey"].NeedsUpdate = true;
            Update();
            Children.Remove(oldProgram);
            ((IDisposable)oldProgram).Dispose();

            Program program = new Program(ActiveProgramKey, this);
            program.Initialize();
            OnUnlock(EventArgs.Empty);
            PostActiveProgramChanged(new ProgramEventArgs(ActiveProgram));

            // The new program is flagged modified, and that flag is committed only after
            // ActiveProgramChanged. Handlers of that event therefore see the new program before
            // the flag is committed.
            ActiveProgram.IsModified = true;
            ActiveProgram.Commit();

            return response;
        }

        /// <summary>
        /// Persists device settings and, on success, clears the modified flags of the calibration
        /// program's functions, the calibration program itself and this domain. On either kind of
        /// failure it returns false with every flag left as it was.
        /// </summary>
        public bool SaveSettings()
        {
            // Both guards run before any request, so calling this before initialization or after
            // disposal throws instead of reaching the device.
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 23, "{0}: Saving settings.", this);

            SaveSettingsRequest request = new SaveSettingsRequest(ID);
            Response response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 24, "{0}: Could not save settings. Communications error: 0x{1:X}", this, response.Status);
                return false;
            }

            if (((SaveSettingsResponse)response).ErrorCode != SaveSettingsResponse.Success)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 24, "{0}: Could not save settings. Request error: 0x{1:X}", this, ((SaveSettingsResponse)response).ErrorCode);
                return false;
            }

            // The calibration program exists only when the device listed calibration functions in
            // Initialize2, so a null here simply skips the flag reset.
            if (CalibrationProgram != null)
            {
                foreach (Function each in CalibrationProgram.AllFunctions)
                {
                    each.IsModified = false;
                    each.Commit();
                }

                CalibrationProgram.IsModified = false;
                CalibrationProgram.Commit();
            }

            // The domain flag is cleared last, after the calibration flags, and committed so
            // DomainModified on the device reads 0 as well.
            IsModified = false;
            Commit();

            return true;
        }

        /// <summary>
        /// Stores the IPv4 configuration on the device and reports success as a bool. No properties
        /// are refreshed afterwards, so the IPv4 Current values keep whatever Update last fetched.
        /// </summary>
        public bool SaveIPSettings()
        {
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 28, "{0}: Saving IP settings.", this);

            var request = new SaveIPSettingsRequest(ID);
            var response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 29, "{0}: Could not save IP settings. Communications error: 0x{1:X}", this, response.Status);
                return false;
            }

            if (((SaveIPSettingsResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 29, "{0}: Could not save IP settings. Request error: 0x{1:X}", this, ((SaveIPSettingsResponse)response).ErrorCode);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends the reboot-on-disconnect request and returns the response on every path. The two
        /// checks only choose what gets logged, so callers must inspect the response themselves.
        /// </summary>
        public Response RebootOnDisconnect()
        {
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 30, "{0}: RebootOnDisconnect.", this);

            var request = new RebootOnDisconnectRequest(ID);
            var response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 31, "{0}: RebootOnDisconnect Error. Communications error: 0x{1:X}", this, response.Status);
                return response;
            }

            if (((RebootOnDisconnectResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 31, "{0}: RebootOnDisconnect Error. Request error: 0x{1:X}", this, ((RebootOnDisconnectResponse)response).ErrorCode);
                return response;
            }

            return response;
        }

        /// <summary>
        /// Returns the device's challenge bytes for authentication, or null on a communication
        /// failure or non-Success code. A null return therefore means no challenge, not an empty
        /// one.
        /// </summary>
        public byte[] GetAuthChallenge()
        {
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 32, "{0}: GetAuthChallenge.", this);

            GetAuthChallengeRequest request = new GetAuthChallengeRequest(ID);
            Response response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 33, "{0}: GetAuthChallenge Error. Communications error: 0x{1:X}", this, response.Status);
                return null;
            }

            if (((GetAuthChallengeResponse)response).ErrorCode != GetAuthChallengeResponse.Success)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 33, "{0}: GetAuthChallenge Error. Request error: 0x{1:X}", this, ((GetAuthChallengeResponse)response).ErrorCode);
                return null;
            }

            return ((GetAuthChallengeResponse)response).Challenge;
        }

        /// <summary>
        /// Sends the user level and the hash to the device. CurrentUserLevel and CurrentUser are
        /// refreshed on every path, so after a rejected login the shown user matches the device
        /// rather than the attempted one.
        /// </summary>
        public Response Authenticate(short userlevel, byte[] hash)
        {
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 34, "{0}: Authenticate.", this);

            AuthenticateRequest request = new AuthenticateRequest(ID);
            request.UserID = userlevel;
            request.Hash = hash;

            Response response = PerformRequest(request);
            // Refreshing on a communication failure too keeps the local user state from lagging
            // behind the device if the request did reach it.
            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 35, "{0}: Authenticate Error. Communications error: 0x{1:X}", this, response.Status);
                Properties["Sensor.Core.CurrentUserLevel"].NeedsUpdate = true;
                Properties["Sensor.Core.CurrentUser"].NeedsUpdate = true;
                Update();
                return response;
            }

            if (((AuthenticateResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 35, "{0}: Authenticate Error. Request error: 0x{1:X}", this, ((AuthenticateResponse)response).ErrorCode);
                Properties["Sensor.Core.CurrentUserLevel"].NeedsUpdate = true;
                Properties["Sensor.Core.CurrentUser"].NeedsUpdate = true;
                Update();
                return response;
            }

            // Refreshing CurrentUserLevel here is what can raise CurrentUserLevelChanged through
            // the handler hooked in Initialize.
            Properties["Sensor.Core.CurrentUserLevel"].NeedsUpdate = true;
            Properties["Sensor.Core.CurrentUser"].NeedsUpdate = true;
            Update();
            return response;
        }

        /// <summary>
        /// Changes the hash stored for userID, authorised by the current user's hash.
        /// NoAuthUserLevel and UserList are re-read on every path, so the user list reflects the
        /// device whether the change was accepted or not.
        /// </summary>
        public Response ChangePassword(byte[] currentUserHash, short userID, byte[] newHash)
        {
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 36, "{0}: ChangePassword.", this);

            ChangePasswordRequest request = new ChangePasswordRequest(ID);
            request.UserID = userID;
            request.AuthHash = currentUserHash;
            request.NewHash = newHash;

            Response response = PerformRequest(request);
            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 37, "{0}: ChangePassword Error. Communications error: 0x{1:X}", this, response.Status);
                Properties["Sensor.Core.NoAuthUserLevel"].NeedsUpdate = true;
                Properties["Sensor.Core.UserList"].NeedsUpdate = true;
                Update();
                return response;
            }

            if (((ChangePasswordResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 37, "{0}: ChangePassword Error. Request error: 0x{1:X}", this, ((ChangePasswordResponse)response).ErrorCode);
                Properties["Sensor.Core.NoAuthUserLevel"].NeedsUpdate = true;
                Properties["Sensor.Core.UserList"].NeedsUpdate = true;
                Update();
                return response;
            }

            Properties["Sensor.Core.NoAuthUserLevel"].NeedsUpdate = true;
            Properties["Sensor.Core.UserList"].NeedsUpdate = true;
            Update();
            return response;
        }

        /// <summary>
        /// Renames a user, authorised by the current user's hash. UserList is re-read on every
        /// path, so the name list matches the device after both success and failure.
        /// </summary>
        public Response ChangeUserName(byte[] currentUserHash, short userID, string newUserName)
        {
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 46, "{0}: ChangeUserName.", this);

            var request = new ChangeUserNameRequest(ID);
            request.UserID = userID;
            request.AuthHash = currentUserHash;
            request.NewUserName = newUserName;

            Response response = PerformRequest(request);
            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 47, "{0}: ChangeUserName Error. Communications error: 0x{1:X}", this, response.Status);
                Properties["Sensor.Core.UserList"].NeedsUpdate = true;
                Update();
                return response;
            }

            if (((ChangeUserNameResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 47, "{0}: ChangeUserName Error. Request error: 0x{1:X}", this, ((ChangeUserNameResponse)response).ErrorCode);
                Properties["Sensor.Core.UserList"].NeedsUpdate = true;
                Update();
                return response;
            }

            Properties["Sensor.Core.UserList"].NeedsUpdate = true;
            Update();
            return response;
        }

        /// <summary>
        /// Asks the device to store its password file, returning false on either kind of failure.
        /// Nothing is refreshed afterwards.
        /// </summary>
        public bool SavePasswordFile()
        {
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 38, "{0}: Saving password file.", this);

            SavePasswordFileRequest request = new SavePasswordFileRequest(ID);
            Response response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 39, "{0}: Could not save password file. Communications error: 0x{1:X}", this, response.Status);
                return false;
            }

            if (((SavePasswordFileResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 39, "{0}: Could not save password file. Request error: 0x{1:X}", this, ((SavePasswordFileResponse)response).ErrorCode);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves the active program on the device, optionally as a copy, then refreshes the saved
        /// lists and CurrentKey. On success it clears the modified flags of the active program and
        /// its functions; on failure it returns the response with every flag untouched.
        /// </summary>
        public Response SaveActiveProgram(bool saveCopy)
        {
            // The key is captured before the save, because a copy can change the active key and
            // the old key is needed below to find the in-memory Program.
            short currentKey = ActiveProgramKey;

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 8, "{0}: Saving active program. Save to copy: {1}", this, saveCopy);

            SaveProgramRequest request = new SaveProgramRequest(ID) { SaveCopy = saveCopy };
            Response response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 9, "{0}: Could not save program. Communications error: 0x{1:X}", this, response.Status);
                return response;
            }

            if (((SaveProgramResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 9, "{0}: Could not save program. Request error: 0x{1:X}", this, ((SaveProgramResponse)response).ErrorCode);
                return response;
            }

            // All four properties are marked before a single Update, so the saved lists and the
            // possibly new active key are read together.
            Properties["Sensor.Core.Programs.Saved.KeyList"].NeedsUpdate = true;
            Properties["Sensor.Core.Programs.Saved.NameList"].NeedsUpdate = true;
            Properties["Sensor.Core.Programs.Saved.PlcIdList"].NeedsUpdate = true;
            Properties["Sensor.Core.Programs.CurrentKey"].NeedsUpdate = true;
            Update();

            // After a copy, the in-memory Program is re-keyed to the new active key. Without this,
            // ActiveProgram, which looks up Children by ActiveProgramKey, would no longer find it.
            if (saveCopy) Children.Find(currentKey).Key = ActiveProgramKey;

            // Functions are cleared before the program itself, and each is committed, so the
            // device sees every flag cleared.
            foreach (Function each in ActiveProgram.AllFunctions)
            {
                each.IsModified = false;
                each.Commit();
            }
            ActiveProgram.IsModified = false;
            ActiveProgram.Commit();

            return response;
        }

        /// <summary>
        /// Sends the whole update image in one request and returns the response; failures are only
        /// logged. The outcome is also readable later through DeviceUpdateErrorCode and
        /// DeviceUpdateLog once those properties are refreshed.
        /// </summary>
        public Response UpdateDevice(byte[] updateBytes)
        {
            if (updateBytes == null) throw new ArgumentNullException("data");

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 42, "{0}: Updating device");

            UpdateDeviceRequest request = new UpdateDeviceRequest(ID);
            request.UpdateFile = updateBytes;

            Response response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 43, "{0}: Could not update device. Communications error: 0x{1:X}", this, response.Status);
            }
            else if (((UpdateDeviceResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 43, "{0}: Could not update device. Request error: 0x{1:X}", this, ((UpdateDeviceResponse)response).ErrorCode);
            }

            return response;
        }

        /// <summary>
        /// Asks the device to reset to factory settings and reports success as a bool. Nothing is
        /// refreshed here, so property values stay as last fetched until the caller updates them.
        /// </summary>
        public bool ResetToFactorySettings()
        {
            CheckInitialized();
            CheckNotDisposed();

            ModelTrace.Source.TraceEvent(TraceEventType.Information, 44, "{0}: Reset to factory settings.", this);

            ResetToFactorySettingsRequest request = new ResetToFactorySettingsRequest(ID);
            Response response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 45, "{0}: Could not reset to factory settings. Communications error: 0x{1:X}", this, response.Status);
                return false;
            }

            if (((ResetToFactorySettingsResponse)response).ErrorCode != 0)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 45, "{0}: Could not reset to factory settings. Request error: 0x{1:X}", this, ((ResetToFactorySettingsResponse)response).ErrorCode);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Assigns a PLC id to a saved program and reports success as a bool. Only PlcIdList is
        /// refreshed, since neither the keys nor the names change.
        /// </summary>
        public bool ChangePlcId(short programKey, short PlcId)
        {
            ModelTrace.Source.TraceEvent(TraceEventType.Information, 48, "{0}: Change PLC ID of program: {1} to {2}", this, programKey, PlcId);

            ChangePlcIdRequest request = new ChangePlcIdRequest(ID);
            request.ProgramID = programKey;
            request.PlcID = PlcId;
            Response response = PerformRequest(request);

            if (!response.IsDataValid)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Critical, 48, "{0}: Could not change PLC ID of the program. Communications error: 0x{1:X}", this, response.Status);
                return false;
            }

            // This response exposes a typed ErrorCodes enumeration, so success is compared with
            // ErrorCodes.Ok rather than with 0 or a Success constant.
            if (((ChangePlcIdResponse)response).ErrorCode != ChangePlcIdResponse.ErrorCodes.Ok)
            {
                ModelTrace.Source.TraceEvent(TraceEventType.Error, 48, "{0}: Could not change PLC ID of the program. Request error: 0x{1:X}", this, ((ChangePlcIdResponse)response).ErrorCode);
                return false;
            }

            // After the refresh, Programs and FlashPrograms pick up the new id through their row
            // lookup.
            Properties["Sensor.Core.Programs.Saved.PlcIdList"].NeedsUpdate = true;
            Update();

            return true;
        }

        /// <summary>
        /// Looks up the child whose key equals the current CurrentKey, so it follows the device's
        /// active key rather than a stored reference. It returns null, logged as Critical, when no
        /// child matches, for example if CurrentKey changed without a rebuild.
        /// </summary>
        public Program ActiveProgram
        {
            get
            {
                short current = ActiveProgramKey;
                Program result = Children.Find(current) as Program;

                if (result == null)
                    ModelTrace.Source.TraceEvent(TraceEventType.Critical, 1, "No active program though key is: {0}", current);

                return result;
            }
        }

        /// <summary>
        /// Scans Programs for the active key, and the last match wins. Because Programs appends an
        /// entry built from the active key when the saved list lacks it, a match is expected even
        /// for an unsaved program.
        /// </summary>
        public ProgramReference ActiveProgramReference
        {
            get
            {
                short current = ActiveProgramKey;
                ProgramReference result = null;

                foreach (ProgramReference each in Programs)
                {
                    if (each.Key == current)
                        result = each;
                }

                return result;
            }
        }
        /// <summary>
        /// The Int32 property is narrowed to short, keeping its low 16 bits; for example, 70000
        /// would read as 4464. Program keys, child lookups and ProgramReference keys all use this
        /// short form.
        /// </summary>
        protected internal short ActiveProgramKey
        {
            get { return (short)(Properties["Sensor.Core.Programs.CurrentKey"].Value as Int32Value).Value; }
        }

        /// <summary>
        /// Looks up the child stored under CalibrationProgramKey. A miss is logged only at
        /// Information level, because this program exists only on devices that list calibration
        /// functions.
        /// </summary>
        public Program CalibrationProgram
        {
            get
            {
                Program result = Children.Find(CalibrationProgramKey) as Program;

                if (result == null)
                    ModelTrace.Source.TraceEvent(TraceEventType.Information, 1, "No calibration program");

                return result;
            }
        }

        /// <summary>
        /// Reads and writes the bitmap held in the Image property. The setter rejects null and
        /// wraps the bitmap in a new PictureValue.
        /// </summary>
        public Bitmap Image
        {
            get { return (Properties["Sensor.Core.Image"].Value as PictureValue).Image; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                Properties["Sensor.Core.Image"].Value = new PictureValue(value);
            }
        }

        /// <summary>
        /// The overlay property is excluded from the first fetch in DeclareProperties2, so it holds
        /// device data only after it has been marked NeedsUpdate and updated.
        /// </summary>
        public Bitmap Overlay { get { return (Properties["Sensor.Core.Overlay"].Value as OverlayValue).Image; } }

        /// <summary>
        /// Builds a new 32-bit ARGB bitmap the size of Image. The overlay's non-black pixels are
        /// painted in the given colour over the image, and the rest stays see-through. The caller
        /// owns the returned bitmap and must dispose it; the intermediate mask bitmap is disposed
        /// here.
        /// </summary>
        public Bitmap GetImageWithOverlay(Color color)
        {
            int width = Image.Width;
            int height = Image.Height;


            // The overlay is first redrawn onto a 32-bit ARGB canvas, so every pixel can be read
            // and written as one int whatever the overlay's own pixel format is. It is drawn
            // unscaled at the top-left, and anything beyond the image size is clipped.
            Bitmap MonochromeOverlay = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            Graphics GraphicsMonochromeOverlay = Graphics.FromImage(MonochromeOverlay);
            GraphicsMonochromeOverlay.DrawImageUnscaled(Overlay, new Point(0, 0));
            GraphicsMonochromeOverlay.Dispose();
            // Copying width * height ints straight from Scan0 relies on a 32-bit row having no
            // padding: each row is width * 4 bytes, already a multiple of 4, so the stride equals
            // the row size.
            BitmapData bitmapDataMonochromeOverlay = MonochromeOverlay.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int[] pixelMonochromeOverlay = new int[width * height];
            Marshal.Copy(bitmapDataMonochromeOverlay.Scan0, pixelMonochromeOverlay, 0, width * height);
            for (int i = 0; i < pixelMonochromeOverlay.Length; i++)
            {
                // Only exactly opaque black (ARGB 0xFF000000) counts as background and becomes
                // fully transparent. Any other value, including dark greys and transparent pixels,
                // is replaced by the chosen colour.
                if (pixelMonochromeOverlay[i] != Color.Black.ToArgb())
                {
                    pixelMonochromeOverlay[i] = color.ToArgb();
                }
                else
                {
                    pixelMonochromeOverlay[i] = Color.Transparent.ToArgb();
                }
            }
            Marshal.Copy(pixelMonochromeOverlay, 0, bitmapDataMonochromeOverlay.Scan0, width * height);
            MonochromeOverlay.UnlockBits(bitmapDataMonochromeOverlay);


            // The final image is drawn in two passes: the camera image first, then the recoloured
            // mask blended over it.
            Bitmap NewMarkedImage = new Bitmap(width, height, PixelFormat.Format32bppArgb);

            Graphics GraphicsNewMarkedImage = Graphics.FromImage(NewMarkedImage);
            GraphicsNewMarkedImage.DrawImageUnscaled(Image, new Point(0, 0));
            // SourceOver blends by alpha, so the transparent background pixels of the mask leave
            // the camera image visible and only the coloured pixels cover it.
            GraphicsNewMarkedImage.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
            GraphicsNewMarkedImage.DrawImageUnscaled(MonochromeOverlay, new Point(0, 0));
            GraphicsNewMarkedImage.Dispose();
            MonochromeOverlay.Dispose();

            return NewMarkedImage;
        }

        public int AnalogOutputCount { get { return Properties["Sensor.Core.IO.AnalogOutput.Count"].ValueAsInt32; } }
        public int AnalogOutputMinimum { get { return Properties["Sensor.Core.IO.AnalogOutput.Value.Minimum"].ValueAsInt32; } }
        public int AnalogOutputMaximum { get { return Properties["Sensor.Core.IO.AnalogOutput.Value.Maximum"].ValueAsInt32; } }
        public int AnalogOutputResolution { get { return Properties["Sensor.Core.IO.AnalogOutput.Value.Resolution"].ValueAsInt32; } }
        /// <summary>
        /// The output range is divided into Resolution steps in float arithmetic. Example: minimum
        /// 0, maximum 10000 and resolution 1000 give 10. A resolution of 0 yields infinity, or NaN
        /// when maximum equals minimum, rather than an exception.
        /// </summary>
        public float AnalogOutputStepSize { get { return (float)(AnalogOutputMaximum - AnalogOutputMinimum) / (float)AnalogOutputResolution; } }

        /// <summary>
        /// The raw device value is cast without validation. Initialize2 resets it to DefectType on
        /// devices reporting no analog outputs.
        /// </summary>
        public IOModeType IOMode
        {
            get { return (IOModeType)Properties["Sensor.Core.IO.Mode"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Mode"].ValueAsInt32 = (int)value; }
        }

        public int RS232BaudRate
        {
            get { return Properties["Sensor.Core.IO.Process.RS232.BaudRate"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.RS232.BaudRate"].ValueAsInt32 = value; }
        }

        public bool CommunicationEnabled
        {
            get { return BoolConverter.ToBool(Properties["Sensor.Core.IO.Process.Communication.Enabled"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.Process.Communication.Enabled"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        public bool NotificationEnabled
        {
            get { return BoolConverter.ToBool(Properties["Sensor.Core.IO.Process.Notification.Enabled"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.Process.Notification.Enabled"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        public int SchunkModuleID
        {
            get { return Properties["Sensor.Core.IO.Process.Schunk.ModuleID"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Schunk.ModuleID"].ValueAsInt32 = value; }
        }

        public int SchunkGroupID
        {
            get { return Properties["Sensor.Core.IO.Process.Schunk.GroupID"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Schunk.GroupID"].ValueAsInt32 = value; }
        }

        public int[] RS232BautRates { get { return Properties["Sensor.Core.IO.BaudRates.Supported.TypeList"].ValueAsInt32Array; } }

        public int ShutterMaximum { get { return Properties["Sensor.Core.ImagingSensor.Shutter.Maximum"].ValueAsInt32; } }

        /// <summary>
        /// The minimum is clamped to the maximum, so callers building a range never get minimum
        /// above maximum. Example: a reported minimum of 500 with a maximum of 300 reads as 300.
        /// </summary>
        public int ShutterMinimum
        {
            get
            {
                int minimum = Properties["Sensor.Core.ImagingSensor.Shutter.Minimum"].ValueAsInt32;
                if (minimum > ShutterMaximum)
                    return ShutterMaximum;
                return minimum;
            }
        }

        public int ImagingSensorWidth { get { return Properties["Sensor.Core.ImagingSensor.Width"].ValueAsInt32; } }
        public int ImagingSensorHeight { get { return Properties["Sensor.Core.ImagingSensor.Height"].ValueAsInt32; } }

        public PictureFormat PermanentImageFormat
        {
            get { return (PictureFormat)Properties["Sensor.Core.Image.Transfer.Format"].ValueAsInt32; }
            set { Properties["Sensor.Core.Image.Transfer.Format"].ValueAsInt32 = (int)value; }
        }
        public int PermanentImageQuality { get { return Properties["Sensor.Core.Image.Transfer.Quality"].ValueAsInt32; } set { Properties["Sensor.Core.Image.Transfer.Quality"].ValueAsInt32 = value; } }

        public PictureFormat CurrentImageFormat
        {
            get { return (PictureFormat)Properties["Sensor.Core.Image.Transfer.Format.Current"].ValueAsInt32; }
            set { Properties["Sensor.Core.Image.Transfer.Format.Current"].ValueAsInt32 = (int)value; }
        }
        public int CurrentImageQuality
        {
            get { return Properties["Sensor.Core.Image.Transfer.Quality.Current"].ValueAsInt32; }
            set { Properties["Sensor.Core.Image.Transfer.Quality.Current"].ValueAsInt32 = value; }
        }

        /// <summary>
        /// A reported stepping below 1, including 0 or a negative value, reads as 1. A loop or
        /// division using it therefore always advances.
        /// </summary>
        public int ShutterStepping
        {
            get
            {
                int stepping = Properties["Sensor.Core.ImagingSensor.Shutter.Stepping"].ValueAsInt32;
                if (stepping < 1)
                    return 1;
                return stepping;
            }
        }

        public ProtocolTypes ProtocolType
        {
            get { return (ProtocolTypes)Properties["Sensor.Core.IO.Process.Communication.Protocol"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Communication.Protocol"].ValueAsInt32 = (int)value; }
        }

        public InterfaceTypes InterfaceType
        {
            get { return (InterfaceTypes)Properties["Sensor.Core.IO.Process.Communication.Interface"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Communication.Interface"].ValueAsInt32 = (int)value; }
        }

        public SystemOfUnitsTypes SystemOfUnits
        {
            get { return (SystemOfUnitsTypes)Properties["Sensor.Core.IO.Process.Schunk.UnitSystem"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Schunk.UnitSystem"].ValueAsInt32 = (int)value; }
        }

        /// <summary>
        /// Reading returns the device's last update result. The setter accepts only NoUpdate and
        /// throws for any other value, so code can clear the stored result but not fake one.
        /// </summary>
        public UpdateErrorCodes DeviceUpdateErrorCode
        {
            get { return (UpdateErrorCodes)Properties["Sensor.Core.Update.ErrorCode"].ValueAsInt32; }
            set
            {
                if (value != UpdateErrorCodes.NoUpdate)
                    throw new ArgumentOutOfRangeException("UpdateErrorCode");
                Properties["Sensor.Core.Update.ErrorCode"].ValueAsInt32 = (int)value;
            }
        }

        public string DeviceUpdateLog { get { return (string)(Properties["Sensor.Core.Update.Log"].Value as StringValue); } }

        public int StringMaxLength { get { return Properties["Sensor.Core.Internal.String.MaximumLength"].ValueAsInt32; } }
        public int DigitalOutputSortCount { get { return Properties["Sensor.Core.IO.DigitalOutput.SortCount"].ValueAsInt32; } }
        public int DigitalOutputCount { get { return Properties["Sensor.Core.IO.DigitalOutput.Count"].ValueAsInt32; } }
        public string Licensee { get { return Properties["Sensor.Core.Licensee"].ValueAsString; } }
        public string SerialNumber { get { return Properties["Sensor.Core.SerialNumber"].ValueAsString; } }
        public int MaximumProgramCount { get { return Properties["Sensor.Core.Programs.MaximumCount"].ValueAsInt32; } }
        public int MaximumFunctionCount { get { return Properties["Sensor.Core.Functions.MaximumCount"].ValueAsInt32; } }
        /// <summary>
        /// This value feeds both the version check in Initialize2 and the feature gates further
        /// down, which compare it against fixed thresholds.
        /// </summary>
        public int SensorSoftwareVersion { get { return Properties["Sensor.Core.Version.Device"].ValueAsInt32; } }
        public int DeviceProgramVersion { get { return Properties["Sensor.Core.Version.DeviceProgramVersion"].ValueAsInt32; } }
        public string SensorOSVersion { get { return Properties["Sensor.Core.Version.DeviceOS"].ValueAsString; } }
        public int DeviceSystemType { get { return Properties["Sensor.Core.SystemTypeCode"].ValueAsInt32; } }
        public int RequiredGuiVersion { get { return Properties["Sensor.Core.Version.RequiredGui"].ValueAsInt32; } }

        public bool CaptureEnabled
        {
            get { return BoolConverter.ToBool(Properties["Sensor.Core.ImagingSensor.CaptureEnabled"].ValueAsInt32); }
            set { Properties["Sensor.Core.ImagingSensor.CaptureEnabled"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        public bool KeypadEnabled
        {
            get { return BoolConverter.ToBool(Properties["Sensor.Core.IO.Keypad.Enabled"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.Keypad.Enabled"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        public int KeypadCount { get { return Properties["Sensor.Core.IO.Keypad.Count"].ValueAsInt32; } }

        public PinActivityMode ReadyActivityMode
        {
            get { return (PinActivityMode)Properties["Sensor.Core.IO.Ready.Activity.Mode"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Ready.Activity.Mode"].ValueAsInt32 = (int)value; }
        }

        public PinActivityLevel ReadyActivityLevel
        {
            get { return (PinActivityLevel)Properties["Sensor.Core.IO.Ready.Activity.Level"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Ready.Activity.Level"].ValueAsInt32 = (int)value; }
        }

        /// <summary>
        /// Negative pulse times are rejected before any write, so the property keeps its previous
        /// value when the setter throws.
        /// </summary>
        public int ReadyActivityPulseTime
        {
            get { return Properties["Sensor.Core.IO.Ready.Activity.PulseTime"].ValueAsInt32; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("ReadyActivityTime");
                Properties["Sensor.Core.IO.Ready.Activity.PulseTime"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// The setter accepts only a key found in Programs, which includes an active program
        /// without a saved copy. Any other key throws ArgumentOutOfRangeException and leaves the
        /// stored startup key unchanged.
        /// </summary>
        public short StartupProgramKey
        {
            get { return (short)Properties["Sensor.Core.Programs.StartupKey"].ValueAsInt32; }
            set
            {
                bool found = false;
                foreach (ProgramReference each in Programs)
                {
                    if (each.Key == value)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    throw new ArgumentOutOfRangeException("StartupProgramKey");
                Properties["Sensor.Core.Programs.StartupKey"].ValueAsInt32 = value;
            }
        }

        public bool TriggerEnabled
        {
            get { return BoolConverter.ToBool(Properties["Sensor.Core.IO.TriggerEnabled"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.TriggerEnabled"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        /// <summary>
        /// The four 3964R numeric settings share one rule: zero is allowed, and a negative value
        /// throws before the property is written.
        /// </summary>
        public int P3964RCharackterTimeout
        {
            get { return Properties["Sensor.Core.IO.Process.3964R.CharackterTimeout"].ValueAsInt32; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("3964R.CharackterTimeout");
                Properties["Sensor.Core.IO.Process.3964R.CharackterTimeout"].ValueAsInt32 = value;
            }
        }

        public int P3964RReplyTimeout
        {
            get { return Properties["Sensor.Core.IO.Process.3964R.ReplyTimeout"].ValueAsInt32; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("3964R.ReplyTimeout");
                Properties["Sensor.Core.IO.Process.3964R.ReplyTimeout"].ValueAsInt32 = value;
            }
        }

        public int P3964RConnectRetry
        {
            get { return Properties["Sensor.Core.IO.Process.3964R.ConnectRetry"].ValueAsInt32; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("3964R.ConnectRetry");
                Properties["Sensor.Core.IO.Process.3964R.ConnectRetry"].ValueAsInt32 = value;
            }
        }

        public int P3964RDataRetry
        {
            get { return Properties["Sensor.Core.IO.Process.3964R.DataRetry"].ValueAsInt32; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("3964R.DataRetry");
                Properties["Sensor.Core.IO.Process.3964R.DataRetry"].ValueAsInt32 = value;
            }
        }

        /// <summary>
        /// Stored as the raw integer of ByteOrder: 0 for BigEndian, 1 for LittleEndian.
        /// </summary>
        public ByteOrder P3964RByteOrder
        {
            get { return (ByteOrder)Properties["Sensor.Core.IO.Process.3964R.ByteOrder"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.3964R.ByteOrder"].ValueAsInt32 = (int)value; }
        }

        public int CanNodeId
        {
            get { return Properties["Sensor.Core.IO.Process.Can.NodeID"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Can.NodeID"].ValueAsInt32 = value; }
        }

        public int CanBaudRate
        {
            get { return Properties["Sensor.Core.IO.Process.Can.Baudrate"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Can.Baudrate"].ValueAsInt32 = value; }
        }

        /// <summary>
        /// An empty or missing value reads as a single carriage return, so callers always get a
        /// non-empty terminator. The setter stores whatever string it is given, including an empty
        /// one.
        /// </summary>
        public string AsciiBlockEnd
        {
            get
            {
                string blockEnd = (string)(Properties["Sensor.Core.IO.Process.Ascii.BlockEnd"].Value as StringValue);
                if (string.IsNullOrEmpty(blockEnd))
                    return "\r";
                return blockEnd;
            }
            set { Properties["Sensor.Core.IO.Process.Ascii.BlockEnd"].ValueAsString = value; }
        }

        /// <summary>
        /// The char is stored as its UTF-16 code as an Int32 and cast back on read; for example,
        /// ';' is stored as 59.
        /// </summary>
        public char AsciiNumberEnd
        {
            get { return (char)Properties["Sensor.Core.IO.Process.Ascii.NumberEnd"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Ascii.NumberEnd"].ValueAsInt32 = value; }
        }

        public int SercosMaxMeassurementModules { get { return Properties["Sensor.Core.IO.Process.Sercos.MaxMeassurementModules"].ValueAsInt32; } }

        public int SercosSlaveAddress
        {
            get { return Properties["Sensor.Core.IO.Process.Sercos.SlaveAddress"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Sercos.SlaveAddress"].ValueAsInt32 = value; }
        }

        public int SercosMeassurementModules
        {
            get { return Properties["Sensor.Core.IO.Process.Sercos.MeassurementModules"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Sercos.MeassurementModules"].ValueAsInt32 = value; }
        }

        public CoordinateSystem ProcessCommunicationCoordinateSystem
        {
            get { return (CoordinateSystem)Properties["Sensor.Core.IO.Process.Communication.CoordinateSystem"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Communication.CoordinateSystem"].ValueAsInt32 = (int)value; }
        }

        public int[] SupportedFunctions { get { return Properties["Sensor.Core.Functions.Supported.TypeList"].ValueAsInt32Array; } }
        public int[] SupportedTrackingFunctions { get { return Properties["Sensor.Core.Functions.Tracking.Supported.TypeList"].ValueAsInt32Array; } }
        public int[] SupportedCalibrationFunctions { get { return Properties["Sensor.Core.Functions.Calibration.Supported.TypeList"].ValueAsInt32Array; } }
        /// <summary>
        /// Rows of the device's tuple table. Check
        /// SupportedProtocolsInterfacesCombinationsSupported first, since that reports whether the
        /// device provides this table at all.
        /// </summary>
        public int[,] SupportedProtocolsInterfacesCombinations { get { return Properties["Sensor.Core.IO.SupportedProtocolsInterfacesCombinations"].ValueAsInt32TupleArray; } }
        public bool SupportedProtocolsInterfacesCombinationsSupported { get { return Properties["Sensor.Core.IO.SupportedProtocolsInterfacesCombinations"].GetPropertyStatusCode == GetPropertiesResponse.PropertyStatusCode.Supported; } }
        public int[] SupportedImageFormats { get { return Properties["Sensor.Core.Image.Transfer.Format.Supported"].ValueAsInt32Array; } }
        public int[] UniversalFunctionsTypeList { get { return Properties["Sensor.Core.Functions.Universal.TypeList"].ValueAsInt32Array; } }
        public IList<string> UniversalFunctionsTypeNameList { get { return Properties["Sensor.Core.Functions.Universal.TypeNameList"].ValueAsStringArray; } }

        /// <summary>
        /// Only the exact value 1 counts as allowed, unlike the BoolConverter-based flags
        /// elsewhere.
        /// </summary>
        public bool CalibrationAllowed { get { return Properties["Sensor.Core.Calibration.ChangeAllowed"].ValueAsInt32 == 1; } }

        public int CalibrationMode
        {
            get { return Properties["Sensor.Core.Calibration.Mode"].ValueAsInt32; }
            set { Properties["Sensor.Core.Calibration.Mode"].ValueAsInt32 = value; }
        }

        public int CalibrationOffsetX
        {
            get { return Properties["Sensor.Core.Calibration.Offset.X"].ValueAsInt32; }
            set { Properties["Sensor.Core.Calibration.Offset.X"].ValueAsInt32 = value; }
        }

        public int CalibrationOffsetY
        {
            get { return Properties["Sensor.Core.Calibration.Offset.Y"].ValueAsInt32; }
            set { Properties["Sensor.Core.Calibration.Offset.Y"].ValueAsInt32 = value; }
        }

        /// <summary>
        /// Both multipliers throw unless CalibrationAllowed is true, and the check runs before the
        /// write. The Mode and Offset setters above write without this check.
        /// </summary>
        public double CalibrationMultiplyX
        {
            get { return Properties["Sensor.Core.Calibration.Multiply.X"].ValueAsDouble; }
            set
            {
                if (!CalibrationAllowed)
                    throw new Exception("Not allowed to change Calibration!");
                Properties["Sensor.Core.Calibration.Multiply.X"].ValueAsDouble = value;
            }
        }

        public double CalibrationMultiplyY
        {
            get { return Properties["Sensor.Core.Calibration.Multiply.Y"].ValueAsDouble; }
            set
            {
                if (!CalibrationAllowed)
                    throw new Exception("Not allowed to change Calibration!");
                Properties["Sensor.Core.Calibration.Multiply.Y"].ValueAsDouble = value;
            }
        }

        public int MaximumPolygonCount { get { return Properties["Sensor.Core.Internal.MaximumPolygonCount"].ValueAsInt32; } }
        public int MaximumPolygonPointCount { get { return Properties["Sensor.Core.Internal.MaximumPolygonPointCount"].ValueAsInt32; } }

        /// <summary>
        /// -1 means no pending request. SensorGlobal_ChangeProgramRequest2 ignores -1, and
        /// ActivateProgram(short) writes -1 back once it has handled a request.
        /// </summary>
        public int ChangeProgramRequest
        {
            get { return Properties["Sensor.Core.Programms.ChangeProgramRequest"].ValueAsInt32; }
            set { Properties["Sensor.Core.Programms.ChangeProgramRequest"].ValueAsInt32 = value; }
        }

        public int ChangeProgramRequestError
        {
            get { return Properties["Sensor.Core.Programms.ChangeProgramRequestError"].ValueAsInt32; }
            set { Properties["Sensor.Core.Programms.ChangeProgramRequestError"].ValueAsInt32 = value; }
        }

        /// <summary>
        /// Checked by ActivateProgram(short) before it sends anything; false there sets
        /// ChangeProgramRequestError to 4101 and stops.
        /// </summary>
        public bool SensorCanChangeProgram
        {
            get { return BoolConverter.ToBool(Properties["Sensor.Core.Programms.SensorCanChangeProgram"].ValueAsInt32); }
            set { Properties["Sensor.Core.Programms.SensorCanChangeProgram"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        public int Shutter
        {
            get { return Properties["Sensor.Core.ImagingSensor.Shutter"].ValueAsInt32; }
            set { Properties["Sensor.Core.ImagingSensor.Shutter"].Value = new Int32Value(value); }
        }

        public LightingMode LightingMode
        {
            get { return (LightingMode)Properties["Sensor.Core.ImagingSensor.LightingMode"].ValueAsInt32; }
            set { Properties["Sensor.Core.ImagingSensor.LightingMode"].ValueAsInt32 = (int)value; }
        }

        public long DeviceGUID { get { return Properties["Sensor.Core.DeviceGUID"].ValueAsInt64; } }
        public bool DeviceUpdateSupported { get { return BoolConverter.ToBool(Properties["Sensor.Core.UpdateSupported"].ValueAsInt32); } }
        public bool DeviceRebootSupported { get { return BoolConverter.ToBool(Properties["Sensor.Core.RebootSupported"].ValueAsInt32); } }
        public bool IPv4Supported { get { return BoolConverter.ToBool(Properties["Sensor.Core.IO.IPv4.Supported"].ValueAsInt32); } }
        public int[] IPv4SupportedConfigurationTypes { get { return Properties["Sensor.Core.IO.IPv4.SupportedConfigurationTypes"].ValueAsInt32Array; } }

        /// <summary>
        /// The four Current values are read-only views of the address the device is using, unpacked
        /// by ipv4int2byteArray into four bytes, most significant first.
        /// </summary>
        public byte[] IPv4CurrentAddress { get { return ipv4int2byteArray(Properties["Sensor.Core.IO.IPv4.Current.Address"].ValueAsInt32); } }
        public byte[] IPv4CurrentSubnetMask { get { return ipv4int2byteArray(Properties["Sensor.Core.IO.IPv4.Current.SubnetMask"].ValueAsInt32); } }
        public byte[] IPv4CurrentGateway { get { return ipv4int2byteArray(Properties["Sensor.Core.IO.IPv4.Current.Gateway"].ValueAsInt32); } }
        public byte[] IPv4CurrentDNSServer { get { return ipv4int2byteArray(Properties["Sensor.Core.IO.IPv4.Current.DNSServer"].ValueAsInt32); } }

        public IPv4ConfigurationType IPv4ConfigConfigurationType
        {
            get { return (IPv4ConfigurationType)Properties["Sensor.Core.IO.IPv4.Config.ConfigurationType"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.IPv4.Config.ConfigurationType"].ValueAsInt32 = (int)value; }
        }

        /// <summary>
        /// The Config values round-trip through ipv4byteArray2int and ipv4int2byteArray. The setter
        /// throws unless exactly four bytes are given.
        /// </summary>
        public byte[] IPv4ConfigAddress
        {
            get { return ipv4int2byteArray(Properties["Sensor.Core.IO.IPv4.Config.Address"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.IPv4.Config.Address"].ValueAsInt32 = ipv4byteArray2int(value); }
        }

        public byte[] IPv4ConfigSubnetMask
        {
            get { return ipv4int2byteArray(Properties["Sensor.Core.IO.IPv4.Config.SubnetMask"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.IPv4.Config.SubnetMask"].ValueAsInt32 = ipv4byteArray2int(value); }
        }

        public byte[] IPv4ConfigGateway
        {
            get { return ipv4int2byteArray(Properties["Sensor.Core.IO.IPv4.Config.Gateway"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.IPv4.Config.Gateway"].ValueAsInt32 = ipv4byteArray2int(value); }
        }

        public byte[] IPv4ConfigDNSServer
        {
            get { return ipv4int2byteArray(Properties["Sensor.Core.IO.IPv4.Config.DNSServer"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.IPv4.Config.DNSServer"].ValueAsInt32 = ipv4byteArray2int(value); }
        }

        public int EthernetTCPPort
        {
            get { return Properties["Sensor.Core.IO.Process.Communication.TCP.Port"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Communication.TCP.Port"].Value = new Int32Value(value); }
        }

        public List<UserEntry> UserList { get { return Properties["Sensor.Core.UserList"].ValueAsUserList; } }

        /// <summary>
        /// A stored level of 0 reads as 100; every other value, including negative ones, is
        /// returned unchanged.
        /// </summary>
        public int CurrentUserLevel
        {
            get
            {
                int level = Properties["Sensor.Core.CurrentUserLevel"].ValueAsInt32;
                if (level == 0)
                    return 100;
                return level;
            }
        }

        public int CurrentUserID { get { return Properties["Sensor.Core.CurrentUser"].ValueAsInt32; } }

        /// <summary>
        /// Linear search of UserList for CurrentUserID, returning the first match, or null when no
        /// entry has that id or the list is empty.
        /// </summary>
        public UserEntry CurrentUser
        {
            get
            {
                foreach (UserEntry each in UserList)
                {
                    if (each.UserID == CurrentUserID)
                        return each;
                }
                return null;
            }
        }

        /// <summary>
        /// Feature gates compare the firmware version against fixed thresholds: user levels need at
        /// least 67595, and the other three need at least 67593.
        /// </summary>
        public bool UserLevelSupported { get { return SensorSoftwareVersion >= 67595; } }
        public bool ResetToFactorySettingsSupported { get { return SensorSoftwareVersion >= 67593; } }
        public bool ProcessCommunicationProgramChangeAllowedSupported { get { return SensorSoftwareVersion >= 67593; } }
        public bool IOProgramChangeAllowedSupported { get { return SensorSoftwareVersion >= 67593; } }

        public int[] LoginLevelsList
        {
            get { return Properties["Sensor.Core.Login.Levels"].ValueAsInt32Array; }
            set { Properties["Sensor.Core.Login.Levels"].Value = new Int32ArrayValue(value); }
        }

        public string[] LoginNamesList
        {
            get { return Properties["Sensor.Core.Login.Names"].ValueAsStringArray; }
            set { Properties["Sensor.Core.Login.Names"].Value = new StringArrayValue(value); }
        }

        public bool IOProgramChangeAllowed
        {
            get { return BoolConverter.ToBool(Properties["Sensor.Core.IO.ProgramChangeAllowed"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.ProgramChangeAllowed"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        public bool ProcessCommunicationProgramChangeAllowed
        {
            get { return BoolConverter.ToBool(Properties["Sensor.Core.IO.Process.Communication.ProgramChangeAllowed"].ValueAsInt32); }
            set { Properties["Sensor.Core.IO.Process.Communication.ProgramChangeAllowed"].Value = new Int32Value(BoolConverter.ToInt32(value)); }
        }

        public string[] FieldbusRegisterNames
        {
            get { return Properties["Sensor.Core.IO.Process.Fieldbus.RegisterNames"].ValueAsStringArray; }
            set { Properties["Sensor.Core.IO.Process.Fieldbus.RegisterNames"].Value = new StringArrayValue(value); }
        }

        public string EthernetTcpClientAddress
        {
            get { return (string)(Properties["Sensor.Core.IO.Process.Communication.TCP.Client.Address"].Value as StringValue); }
            set { Properties["Sensor.Core.IO.Process.Communication.TCP.Client.Address"].ValueAsString = value; }
        }

        public int EthernetTcpClientPort
        {
            get { return Properties["Sensor.Core.IO.Process.Communication.TCP.Client.Port"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.Process.Communication.TCP.Client.Port"].Value = new Int32Value(value); }
        }

        public int SupportedLightingOutputMask { get { return Properties["Sensor.Core.IO.DigitalOutput.SupportedLightingOutputMask"].ValueAsInt32; } }

        /// <summary>
        /// A change of this property raises LightingOutputChanged through the hook set in
        /// Initialize2.
        /// </summary>
        public int LightingOutputMask
        {
            get { return Properties["Sensor.Core.IO.DigitalOutput.LightingOutputMask"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.DigitalOutput.LightingOutputMask"].Value = new Int32Value(value); }
        }

        public int ActiveLightingMask
        {
            get { return Properties["Sensor.Core.IO.DigitalOutput.ActiveLightingMask"].ValueAsInt32; }
            set { Properties["Sensor.Core.IO.DigitalOutput.ActiveLightingMask"].Value = new Int32Value(value); }
        }

        /// <summary>
        /// Sends the capture request without checking its reply and only marks Image stale. The new
        /// picture arrives on the next Update, not here; Overlay is not marked and keeps its last
        /// fetched value.
        /// </summary>
        public void CaptureImage()
        {
            PerformRequest(new CaptureRequest(ID));
            Properties["Sensor.Core.Image"].NeedsUpdate = true;
        }

        /// <summary>
        /// Same shape as PostActiveProgramChanged. It is called directly, so ActiveProgramChanging
        /// handlers run synchronously on the caller's thread.
        /// </summary>
        protected void PostActiveProgramChanging(object args)
        {
            OnActiveProgramChanging(args as ProgramEventArgs);
        }

        /// <summary>
        /// Posting to CustomizedThread's SynchronizationContext queues the activation instead of
        /// running it inside the property's Updated callback. The activation later runs on that
        /// context with EventArgs.Empty.
        /// </summary>
        protected void SensorGlobal_ChangeProgramRequest(object sender, EventArgs e)
        {
            CustomizedThread.SynchronizationContext.Post(PostProgramChangeRequest, EventArgs.Empty);
        }

        protected void PostProgramChangeRequest(object args)
        {
            OnProgramChangeRequest(args as EventArgs);
        }

        /// <summary>
        /// Raised only from the posted callback, so ProgramChangeRequest handlers run on the
        /// context's thread.
        /// </summary>
        protected virtual void OnProgramChangeRequest(EventArgs e)
        {
            if (ProgramChangeRequest != null)
                ProgramChangeRequest(this, e);
        }

        /// <summary>
        /// Reads the requested key when the posted callback runs, not when the request arrived. A
        /// value of -1 at that point means there is nothing to do.
        /// </summary>
        protected void SensorGlobal_ChangeProgramRequest2(object sender, EventArgs e)
        {
            short notInGivenList = -1;
            short request = (short)ChangeProgramRequest;
            if (request != notInGivenList)
                ActivateProgram(request);
        }

        /// <summary>
        /// Re-announces the device-side flag after a refresh. This path bypasses the IsModified
        /// setter, which raises the event only for local changes.
        /// </summary>
        protected void SensorModified_Updated(object sender, EventArgs e)
        {
            OnModificationStateChanged(new DomainModificationEventArgs(IsModified));
        }

        /// <summary>
        /// Packs four bytes into one Int32, most significant first. A null array or one of any
        /// length other than 4 throws before any arithmetic.
        /// </summary>
        protected int ipv4byteArray2int(byte[] byteArray)
        {
            if (byteArray == null)
                throw new NullReferenceException("byteArray");
            if (byteArray.Length != 4)
                throw new Exception("No 4 byte array!");

            // Each byte is promoted to int before shifting, and a first byte of 128 or more sets
            // the sign bit under the default unchecked arithmetic. Example: {192,168,1,10} gives
            // 0xC0A8010A, which is -1062731510 as an Int32.
            return (byteArray[0] << 24) + (byteArray[1] << 16) + (byteArray[2] << 8) + byteArray[3];
        }

        /// <summary>
        /// Inverse of ipv4byteArray2int. The &amp; 0xFF on each shifted value drops the sign bits
        /// of an arithmetic right shift, so -1062731510 unpacks to 192, 168, 1, 10 again.
        /// </summary>
        protected byte[] ipv4int2byteArray(int addressInt32)
        {
            return new byte[]
            {
                (byte)((addressInt32 >> 24) & 0xFF),
                (byte)((addressInt32 >> 16) & 0xFF),
                (byte)((addressInt32 >> 8) & 0xFF),
                (byte)(addressInt32 & 0xFF)
            };
        }

        #region Domain

        /// <summary>
        /// First property set, declared before Initialize2. Each entry pairs a short id, the name
        /// the rest of the class uses, and a value type code; the firmware version read by the
        /// check in Initialize2 comes from this set.
        /// </summary>
        protected override void DeclareProperties()
        {
            DeclareProperty(new Core.Property((short)0, "Sensor.Core.TypeName", StringValue.StringTypeCode));
            DeclareProperty(new Core.Property((short)17, "Sensor.Core.SerialNumber", StringValue.StringTypeCode));
            DeclareProperty(new Core.Property((short)18, "Sensor.Core.DeviceGUID", Int64Value.Int64TypeCode));
            DeclareProperty(new Core.Property((short)32, "Sensor.Core.Version.Device", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)33, "Sensor.Core.Version.RequiredGui", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)34, "Sensor.Core.Version.DeviceOS", StringValue.StringTypeCode));
            DeclareProperty(new Core.Property((short)82, "Sensor.Core.IO.IPv4.Current.Address", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)83, "Sensor.Core.IO.IPv4.Current.SubnetMask", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)84, "Sensor.Core.IO.IPv4.Current.Gateway", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)85, "Sensor.Core.IO.IPv4.Current.DNSServer", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)96, "Sensor.Core.CurrentUserLevel", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)97, "Sensor.Core.NoAuthUserLevel", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)98, "Sensor.Core.GUIConnected", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)99, "Sensor.Core.UserList", UserListValue.UserListTypeCode));
            DeclareProperty(new Core.Property((short)100, "Sensor.Core.CurrentUser", Int32Value.Int32TypeCode));
            // Composite ids place a group number at bit 12 and an index in the low bits. 3 << 12
            // is 12288, so Login.Names is 12289.
            DeclareProperty(new Core.Property((short)(3 << 12), "Sensor.Core.Login.Levels", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)(3 << 12 | 1), "Sensor.Core.Login.Names", StringArrayValue.StringArrayTypeCode));
            // 5 << 12 | 3 << 4 = 20480 + 48 = 20528. DeviceName sits in this first set, so Name
            // works after Initialize and before Initialize2.
            DeclareProperty(new Core.Property((short)(5 << 12 | 3 << 4), "Sensor.Core.DeviceName", StringValue.StringTypeCode));
        }

        /// <summary>
        /// Second property set, declared from Initialize2 just before the Update that fetches
        /// device values. The program keys, images, IO and process-communication settings live
        /// here, so their accessors need Initialize2 to have run.
        /// </summary>
        protected void DeclareProperties2()
        {
            DeclareProperty(new Core.Property((short)1, "Sensor.Core.IO.DigitalOutput.SortCount", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)2, "Sensor.Core.ImagingSensor.Width", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)3, "Sensor.Core.ImagingSensor.Height", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)4, "Sensor.Core.ImagingSensor.Type", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)6, "Sensor.Core.IO.AnalogOutput.Count", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)7, "Sensor.Core.IO.AnalogOutput.Value.Minimum", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)8, "Sensor.Core.IO.AnalogOutput.Value.Maximum", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)9, "Sensor.Core.IO.AnalogOutput.Value.Resolution", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)10, "Sensor.Core.IO.DigitalOutput.SupportedLightingOutputMask", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)16, "Sensor.Core.Licensee", StringValue.StringTypeCode));
            DeclareProperty(new Core.Property((short)35, "Sensor.Core.Version.DeviceProgramVersion", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)36, "Sensor.Core.SystemTypeCode", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)48, "Sensor.Core.Programs.MaximumCount", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)49, "Sensor.Core.Functions.MaximumCount", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)50, "Sensor.Core.Functions.Supported.TypeList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)51, "Sensor.Core.Functions.Supported.VersionList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)52, "Sensor.Core.IO.Protocols.Supported.TypeList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)53, "Sensor.Core.Internal.String.MaximumLength", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)54, "Sensor.Core.Internal.MaximumPatternBytes", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)55, "Sensor.Core.ImagingSensor.Shutter.Default", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)56, "Sensor.Core.ImagingSensor.Shutter.Maximum", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)57, "Sensor.Core.Functions.Tracking.Supported.TypeList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)58, "Sensor.Core.ImagingSensor.Shutter.Minimum", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)59, "Sensor.Core.IO.BaudRates.Supported.TypeList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)60, "Sensor.Core.ImagingSensor.Shutter.Stepping", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)61, "Sensor.Core.Internal.MaximumPolygonCount", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)62, "Sensor.Core.Internal.MaximumPolygonPointCount", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)63, "Sensor.Core.Functions.BaseVersion", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)64, "Sensor.Core.Calibration.ChangeAllowed", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)65, "Sensor.Core.Functions.Tracking.Supported.VersionList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)66, "Sensor.Core.Functions.Calibration.Supported.TypeList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)67, "Sensor.Core.Functions.Calibration.Supported.VersionList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)74, "Sensor.Core.Functions.Universal.TypeList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)75, "Sensor.Core.Functions.Universal.TypeNameList", StringArrayValue.StringArrayTypeCode));
            DeclareProperty(new Core.Property((short)80, "Sensor.Core.IO.IPv4.Supported", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)81, "Sensor.Core.IO.IPv4.SupportedConfigurationTypes", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)112, "Sensor.Core.IO.SupportedProcessInterfaces", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)113, "Sensor.Core.IO.SupportedProtocolsInterfacesCombinations", Int32TupleArrayValue.Int32TupleArrayTypeCode));
            DeclareProperty(new Core.Property((short)123, "Sensor.Core.IO.Process.Sercos.MaxMeassurementModules", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)128, "Sensor.Core.UpdateSupported", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)129, "Sensor.Core.RebootSupported", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)144, "Sensor.Core.Image.Transfer.Format.Supported", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)160, "Sensor.Core.Update.Log", StringValue.StringTypeCode));
            DeclareProperty(new Core.Property((short)224, "Sensor.Core.IO.DigitalInput.Count", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)225, "Sensor.Core.IO.DigitalOutput.Count", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)226, "Sensor.Core.IO.DigitalInput.Value", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)227, "Sensor.Core.IO.Keypad.Count", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)228, "Sensor.Core.IO.Keypad.Value", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)229, "Sensor.Core.IO.ProgrammableLed.Count", Int32Value.Int32TypeCode));
            // CurrentKey is declared in this set, so ActiveProgramKey, ActiveProgram and Programs
            // all depend on Initialize2 having run.
            DeclareProperty(new Core.Property((short)256, "Sensor.Core.Programs.CurrentKey", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)258, "Sensor.Core.Programs.Saved.KeyList", Int32ArrayValue.Int32ArrayTypeCode));
            DeclareProperty(new Core.Property((short)259, "Sensor.Core.Programs.Saved.NameList", StringArrayValue.StringArrayTypeCode));
            DeclareProperty(new Core.Property((short)260, "Sensor.Core.Programs.Saved.PlcIdList", Int32TupleArrayValue.Int32TupleArrayTypeCode));
            // 4 << 12 = 16384 for Image, and 16385 for Overlay.
            DeclareProperty(new Core.Property((short)(4 << 12 | 0), "Sensor.Core.Image", PictureValue.PictureTypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 1), "Sensor.Core.Overlay", OverlayValue.OverlayTypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 8), "Sensor.Core.Image.Transfer.Format.Current", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 9), "Sensor.Core.Image.Transfer.Quality.Current", Int32Value.Int32TypeCode));
            // A third field sits at bit 4: 4 << 12 | 1 << 4 | 0 = 16384 + 16 = 16400. Each further
            // index adds 1 in the low four bits.
            DeclareProperty(new Core.Property((short)(4 << 12 | 1 << 4 | 0), "Sensor.Core.ImagingSensor.CaptureEnabled", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 1 << 4 | 1), "Sensor.Core.IO.TriggerEnabled", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 1 << 4 | 2), "Sensor.Core.Programms.SensorCanChangeProgram", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 2 << 4 | 0), "Sensor.UI.DomainModified", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 2 << 4 | 1), "Sensor.Core.Programms.ChangeProgramRequest", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 2 << 4 | 2), "Sensor.Core.Programms.ChangeProgramRequestError", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 3 << 4 | 0), "Sensor.Core.ImagingSensor.Shutter", Int32Value.Int32TypeCode));

            DeclareProperty(new Core.Property((short)(4 << 12 | 3 << 4 | 1), "Sensor.Core.ImagingSensor.LightingMode", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 3 << 4 | 2), "Sensor.Core.IO.DigitalOutput.ActiveLightingMask", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 5 << 4 | 0), "Sensor.Core.IO.IPv4.Config.ConfigurationType", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 5 << 4 | 1), "Sensor.Core.IO.IPv4.Config.Address", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 5 << 4 | 2), "Sensor.Core.IO.IPv4.Config.SubnetMask", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 5 << 4 | 3), "Sensor.Core.IO.IPv4.Config.Gateway", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 5 << 4 | 4), "Sensor.Core.IO.IPv4.Config.DNSServer", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 10 << 4), "Sensor.Core.Update.ErrorCode", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 14 << 4 | 0), "Sensor.Core.IO.DigitalOutput.Value", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(4 << 12 | 14 << 4 | 2), "Sensor.Core.IO.AnalogOutput.Value", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 0), "Sensor.Core.Programs.StartupKey", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 4 | 0), "Sensor.Core.IO.Keypad.Enabled", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 4 | 1), "Sensor.Core.IO.Mode", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 4 | 3), "Sensor.Core.IO.ProgramChangeAllowed", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 2 << 4 | 1), "Sensor.Core.IO.Ready.Activity.PulseTime", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 2 << 4 | 2), "Sensor.Core.IO.Ready.Activity.Mode", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 2 << 4 | 3), "Sensor.Core.IO.Ready.Activity.Level", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 2 << 4 | 4), "Sensor.Core.IO.DigitalOutput.LightingOutputMask", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 4 << 4 | 0), "Sensor.Core.Calibration.Mode", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 4 << 4 | 1), "Sensor.Core.Calibration.Offset.X", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 4 << 4 | 2), "Sensor.Core.Calibration.Offset.Y", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 4 << 4 | 3), "Sensor.Core.Calibration.Multiply.X", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 4 << 4 | 4), "Sensor.Core.Calibration.Multiply.Y", DoubleValue.DoubleTypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 0), "Sensor.Core.IO.Process.Communication.Enabled", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 1), "Sensor.Core.IO.Process.Notification.Enabled", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 2), "Sensor.Core.IO.Process.RS232.BaudRate", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 3), "Sensor.Core.IO.Process.Communication.Protocol", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 4), "Sensor.Core.IO.Process.Communication.Interface", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 5), "Sensor.Core.IO.Process.Communication.TCP.Port", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 6), "Sensor.Core.IO.Process.Communication.ProgramChangeAllowed", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 7), "Sensor.Core.IO.Process.Communication.TCP.Client.Address", StringValue.StringTypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 5 << 4 | 8), "Sensor.Core.IO.Process.Communication.TCP.Client.Port", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 6 << 4 | 0), "Sensor.Core.Image.Transfer.Format", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 6 << 4 | 1), "Sensor.Core.Image.Transfer.Quality", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 7 << 4 | 0), "Sensor.Core.IO.Process.Fieldbus.RegisterNames", StringArrayValue.StringArrayTypeCode));
            // Here a field at bit 8 is added as well: 5 << 12 | 1 << 8 | 5 << 4 = 20480 + 256 + 80
            // = 20816. The largest id in this set, Sercos.MeassurementModules, is 20897, which
            // still fits the short cast (maximum 32767). A group number of 8 or more at bit 12
            // would not fit.
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 5 << 4 | 0), "Sensor.Core.IO.Process.Schunk.ModuleID", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 5 << 4 | 1), "Sensor.Core.IO.Process.Schunk.GroupID", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 5 << 4 | 2), "Sensor.Core.IO.Process.Schunk.UnitSystem", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 6 << 4 | 0), "Sensor.Core.IO.Process.3964R.CharackterTimeout", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 6 << 4 | 1), "Sensor.Core.IO.Process.3964R.ReplyTimeout", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 6 << 4 | 2), "Sensor.Core.IO.Process.3964R.ConnectRetry", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 6 << 4 | 3), "Sensor.Core.IO.Process.3964R.DataRetry", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 6 << 4 | 4), "Sensor.Core.IO.Process.3964R.ByteOrder", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 6 << 4 | 5), "Sensor.Core.IO.Process.Communication.CoordinateSystem", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 8 << 4 | 0), "Sensor.Core.IO.Process.Can.NodeID", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 8 << 4 | 1), "Sensor.Core.IO.Process.Can.Baudrate", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 9 << 4 | 0), "Sensor.Core.IO.Process.Ascii.BlockEnd", StringValue.StringTypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 9 << 4 | 1), "Sensor.Core.IO.Process.Ascii.NumberEnd", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 10 << 4 | 0), "Sensor.Core.IO.Process.Sercos.SlaveAddress", Int32Value.Int32TypeCode));
            DeclareProperty(new Core.Property((short)(5 << 12 | 1 << 8 | 10 << 4 | 1), "Sensor.Core.IO.Process.Sercos.MeassurementModules", Int32Value.Int32TypeCode));

            // Clearing the flag right after declaration makes the Update in Initialize2 skip the
            // overlay. It is fetched only after something marks it NeedsUpdate again.
            Properties["Sensor.Core.Overlay"].NeedsUpdate = false;
        }
        #endregion
    }
}
