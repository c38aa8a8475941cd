using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Foundation.IO.Ports;
using Foundation.Net;
using Foundation.Threading;
using Sensor.Core;
using Sensor.IO;
using Sensor.Model;
using Sensor.Model.Functions;
using Sensor.Session;
using SensorStandIn;
using Xunit;

namespace Tests.Model
{
    /// <summary>
    /// The session controller and the sensor model against the sensor stand-in, which runs in this
    /// process on a free port of loopback; each test connects as the program does.
    /// </summary>
    public class SessionTests : IDisposable
    {
        // A folder without sensor.cfg and TestImage.bmp: the stand-in shows its own scene.
        readonly StandInSensor device = new StandInSensor(Path.Combine(Path.GetTempPath(), "no-sensor-files"));
        readonly SessionController session;
        Exception connectError;
        string password = "";
        int logins;

        public SessionTests()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            CustomizedThread.SynchronizationContext = SynchronizationContext.Current;
            device.Start(0);
            session = new SessionController();
            session.GuiVersion = "1.0.0.0";
            session.ConnectCompletedUnlockedSensor += delegate(object sender, AsyncCompletedEventArgs args) { connectError = args.Error; };
            session.Authenticate += delegate { Login(); };
        }

        public void Dispose()
        {
            // Not on this thread, so that a test whose live video hangs does not hang the run.
            Task.Run(delegate { session.Disconnect(); }).Wait(10000);
            device.Stop();
        }

        SensorGlobal Sensor
        {
            get { return session.ConnectedSensor; }
        }

        static byte[] Hash(params byte[][] parts)
        {
            return SHA256.Create().ComputeHash(parts.SelectMany(each => each).ToArray());
        }

        /// <summary>Logs in as the program's login form does: SHA-256 of the challenge and of the password with the salt.</summary>
        void Login()
        {
            logins++;
            UserEntry user = Sensor.UserList.Single(each => each.UserLevel == 100);
            byte[] challenge = Sensor.GetAuthChallenge();
            Sensor.Authenticate(user.UserID, Hash(challenge, Hash(Encoding.ASCII.GetBytes(password), user.Salt)));
        }

        /// <summary>Gives every user of the sensor a password, the administrator last, so that a connect needs a login.</summary>
        void SetPasswords(string newPassword)
        {
            Connect();
            foreach (UserEntry user in Sensor.UserList.OrderBy(each => each.UserLevel))
            {
                Sensor.ChangePassword(null, user.UserID, Hash(Encoding.ASCII.GetBytes(newPassword), user.Salt));
            }
            session.Disconnect();
        }

        void Connect()
        {
            session.Connect(new Device(new TcpClientTransport(), "sensor", "127.0.0.1:" + device.Port));
            Assert.Null(connectError);
        }

        static void WaitFor(ManualResetEvent done)
        {
            Assert.True(done.WaitOne(10000), "the sensor did not finish the cycle");
        }

        [Fact]
        public void ConnectsWithALoginByPassword()
        {
            SetPasswords("secret");
            password = "secret";
            Connect();

            Assert.Equal(1, logins);
            Assert.True(session.IsOnline);
            Assert.Equal(100, Sensor.CurrentUserLevel);
            Assert.NotNull(Sensor.ActiveProgram);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            SetPasswords("secret");
            password = "wrong";
            session.Connect(new Device(new TcpClientTransport(), "sensor", "127.0.0.1:" + device.Port));

            Assert.NotNull(connectError);
            Assert.False(session.IsOnline);
        }

        [Fact]
        public void AGuiVersionBelowTheRequiredOneIsRefused()
        {
            device.RequiredGuiVersion = 0x02000103;
            session.Connect(new Device(new TcpClientTransport(), "sensor", "127.0.0.1:" + device.Port));

            Assert.Contains("2.0.1.3", connectError.Message);
            Assert.False(session.IsOnline);
        }

        [Fact]
        public void ARefusedFirmwareVersionIsRefused()
        {
            device.FirmwareVersion = 66566;
            session.Connect(new Device(new TcpClientTransport(), "sensor", "127.0.0.1:" + device.Port));

            Assert.NotNull(connectError);
            Assert.False(session.IsOnline);
        }

        [Fact]
        public void ReadsAndWritesTheSettingsOfTheSensor()
        {
            device.FirmwareVersion = 0x010A03;
            Connect();
            Sensor.Name = "line 3";
            Sensor.Commit();
            session.Disconnect();
            Connect();

            Assert.Equal(0x010A03, Sensor.SensorSoftwareVersion);
            Assert.Equal("line 3", Sensor.Name);
            Assert.Contains(PixelCount.PixelCountTypeCode, Sensor.SupportedFunctions);
            Sensor.CaptureImage();
            Sensor.Update();
            Assert.Equal(Sensor.Image.Size, Sensor.CameraInfo.Size);
        }

        [Fact]
        public void CreatesRenamesAndSavesAProgram()
        {
            Connect();

            Assert.True(Sensor.CreateProgram("first").IsDataValid);
            Assert.Equal("first", Sensor.ActiveProgram.Name);
            Sensor.ActiveProgram.Name = "renamed";
            Sensor.ActiveProgram.Commit();
            Sensor.SaveActiveProgram(false);

            Assert.Contains(Sensor.FlashPrograms, each => each.Name == "renamed" && each.IsActive);
        }

        [Fact]
        public void ActivatesAndRemovesAProgram()
        {
            Connect();
            Sensor.CreateProgram("first");
            Sensor.SaveActiveProgram(false);
            ProgramReference first = Sensor.ActiveProgramReference;
            Sensor.CreateProgram("second");
            Sensor.SaveActiveProgram(false);

            Sensor.ActivateProgram(first);
            Assert.Equal("first", Sensor.ActiveProgram.Name);
            ProgramReference second = Sensor.FlashPrograms.Single(each => each.Name == "second");
            Assert.True(Sensor.RemoveProgram(second));

            Assert.DoesNotContain(Sensor.Programs, each => each.Name == "second");
        }

        [Fact]
        public void AProgramGoesToAFileAndBackIntoTheSensor()
        {
            Connect();
            Sensor.CreateProgram("saved");
            Sensor.ActiveProgram.AddFunction(PixelCount.PixelCountTypeCode, "count", null, null);
            Sensor.SaveActiveProgram(false);

            // As the program's download and upload commands do it: the bytes with a digest in a file.
            ProgramData data = new ProgramData { Name = "loaded", Bytes = Sensor.DownloadProgram(Sensor.ActiveProgramReference) };
            data.CreateDigest();
            MemoryStream file = new MemoryStream();
            ProgramData.Write(data, file);
            file.Position = 0;
            ProgramData read = ProgramData.Read(file);
            Assert.True(read.IsDigestValid);
            Response response = Sensor.UploadProgram(read.Name, read.GetKey(), new MemoryStream(read.Bytes), UploadProgramRequest.UploadDestination.ramDestination);

            Assert.True(response.IsDataValid);
            Assert.Equal("loaded", Sensor.ActiveProgram.Name);
            Assert.Equal("count", Sensor.ActiveProgram.Functions.Single().Name);
            read.Bytes[read.Bytes.Length / 2] ^= 1;
            Assert.False(read.IsDigestValid);
        }

        [Fact]
        public void AddsAndRemovesAFunctionOfEachTypeTheFactoryBuilds()
        {
            Connect();

            foreach (FunctionBuilder builder in FunctionFactory.AvailableTypes.Where(each => each.TypeCode != ZeroTracking.ZeroTrackingTypeCode))
            {
                Program program = Sensor.SupportedCalibrationFunctions.Contains(builder.TypeCode) ? Sensor.CalibrationProgram : Sensor.ActiveProgram;
                Function function = program.AddFunction(builder.TypeCode, builder.TypeName, null, null);
                Assert.Equal(builder.TypeCode, function.TypeCode);
                Assert.Same(function, program.GetFunctionByKey(function.Key));
                Assert.True(program.RemoveFunction(function));
                Assert.Null(program.GetFunctionByKey(function.Key));
            }
        }

        [Fact]
        public void SetsTheTrackingFunctionAndReportsARefusal()
        {
            Connect();
            Program program = Sensor.ActiveProgram;

            Assert.True(program.SetTracking(Correlation.CorrelationTypeCode));
            Assert.IsType<Correlation>(program.TrackingFunction);
            Assert.False(program.SetTracking(1000));
            Assert.IsType<Correlation>(program.TrackingFunction);
            Assert.True(program.SetTracking(ZeroTracking.ZeroTrackingTypeCode));
            Assert.IsType<ZeroTracking>(program.TrackingFunction);
        }

        [Fact]
        public void TeachesACorrelationPattern()
        {
            Connect();
            Correlation correlation = (Correlation)Sensor.ActiveProgram.AddFunction(Correlation.CorrelationTypeCode, "pattern", null, null);

            Assert.Empty(correlation.Pattern.Segments);
            Assert.Equal(0, correlation.Teach().ErrorCode);
            Assert.NotEmpty(correlation.Pattern.Segments);

            // A test finds the pattern where it was taught, a full match in thousandths of a percent.
            ManualResetEvent done = new ManualResetEvent(false);
            correlation.CycleCompleted += delegate { done.Set(); };
            Assert.True(correlation.StartTestCycle());
            WaitFor(done);
            Assert.Equal(100000, correlation.Match);
            Assert.Equal(correlation.TeachArea.Location.Point, correlation.MatchedAt.Point);
            Assert.True(correlation.Result);
        }

        [Fact]
        public void TestsOneFunctionAndFormatsItsResults()
        {
            Connect();
            PixelCount count = (PixelCount)Sensor.ActiveProgram.AddFunction(PixelCount.PixelCountTypeCode, "count", null, null);
            ManualResetEvent done = new ManualResetEvent(false);
            count.CycleCompleted += delegate { done.Set(); };

            Assert.True(count.StartTestCycle());
            WaitFor(done);

            // The line written to a result file: type code, name, result, cycle time, value count, values.
            string[] fields = count.Context.FileFormattedResults.Split(';');
            string[] values = fields.Skip(5).Take(int.Parse(fields[4])).ToArray();
            Assert.Equal(count.Context.FormattedResults, FunctionContext.GetFormattedResults(count.TypeCode, values));
        }

        [Fact]
        public void TestsTheWholeProgram()
        {
            Connect();
            Program program = Sensor.ActiveProgram;
            PixelCount count = (PixelCount)program.AddFunction(PixelCount.PixelCountTypeCode, "count", null, null);
            ManualResetEvent done = new ManualResetEvent(false);
            program.CycleCompleted += delegate { done.Set(); };

            Assert.True(program.StartTestCycle());
            WaitFor(done);

            Assert.True(count.CountedPixels > 0);
            Assert.Contains(count.CountedPixels.ToString(), count.Context.FormattedResults.Values.Single());
        }

        [Fact]
        public void SwitchesLiveVideoOnAndOff()
        {
            Connect();
            ManualResetEvent frame = new ManualResetEvent(false);
            session.LiveVideoFrame += delegate { frame.Set(); };

            session.SetLiveVideo(true);
            Assert.True(frame.WaitOne(10000));
            session.SetLiveVideo(false);

            Assert.False(session.IsLiveVideo);
            Assert.NotNull(Sensor.Image);
        }

        [Fact]
        public void LiveVideoStopsAfterACaptureFailed()
        {
            Connect();
            ManualResetEvent frame = new ManualResetEvent(false);
            session.LiveVideoFrame += delegate { frame.Set(); };

            // On one thread, since the session lock belongs to the thread that switches live video on.
            Task run = Task.Run(delegate
            {
                session.SetLiveVideo(true);
                frame.WaitOne(10000);
                // A disposed sensor throws on the next capture.
                ((IDisposable)Sensor).Dispose();
                session.SetLiveVideo(false);
            });

            Assert.True(run.Wait(10000), "stopping live video waits for ever");
        }

        [Fact]
        public void TheMasterLockHoldsUntilTheOutermostUnlock()
        {
            Connect();
            CommunicationsController io = (CommunicationsController)typeof(SessionController).GetField("ioController", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session);
            session.LockSensor();
            // As the sensor's Lock and Unlock do while live video holds the lock.
            session.LockSensor();
            session.UnlockSensor();
            Assert.True(io.MasterLock);
            session.UnlockSensor();
            Assert.False(io.MasterLock);
        }

        [Fact]
        public void Disconnects()
        {
            Connect();
            bool completed = false;
            session.DisconnectCompleted += delegate { completed = true; };

            session.Disconnect();

            Assert.True(completed);
            Assert.False(session.IsOnline);
        }

        [Fact]
        public void ALostLinkFailsTheRequestsWithoutAnException()
        {
            Connect();
            Program program = Sensor.ActiveProgram;
            Function function = program.AddFunction(PixelCount.PixelCountTypeCode, "count", null, null);
            ProgramReference active = Sensor.ActiveProgramReference;
            device.DropConnection();

            Assert.False(program.RemoveFunction(function));
            Assert.False(Sensor.ActivateProgram(active).IsDataValid);
            // The lock that ActivateProgram took is free again for another thread.
            Assert.True(Task.Run(delegate { session.LockSensor(); session.UnlockSensor(); }).Wait(10000));
        }
    }
}
