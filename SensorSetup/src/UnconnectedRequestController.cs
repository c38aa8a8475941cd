/*
 * Sends single request/response exchanges to a device over an unconnected communications
 * controller: reading and writing numbered properties, saving network settings, scheduling a
 * reboot, and a guided IP-address change that chains these together. Every request is serialized
 * under one lock because all calls share one controller, one BackgroundWorker, one progress form
 * and one result field. With a progress bar, the worker runs the exchange while a modal progress
 * form blocks the caller. The completion handler closes the form and stores the response for the
 * caller to read. Without a bar, the exchange runs directly on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using Foundation;
using Foundation.IO.Ports;
using Foundation.Threading;
using Foundation.Forms;

using Sensor.Properties;
using Sensor.IO;
using Sensor.IO.Properties;
using Sensor.Model;

namespace Sensor.Forms
{
    public class UnconnectedRequestController : Component
    {
        /// <summary>
        /// Domain path placed on every request this class builds; set once in the constructor to a
        /// single NoDomain entry.
        /// </summary>
        DomainID RootDomainID;

        /// <summary>
        /// One progress form reused for every request with a bar; its modal ShowDialog is how the
        /// caller waits for the background worker.
        /// </summary>
        ProgressBar2kForm bar = new ProgressBar2kForm();
        /// <summary>
        /// Hand-off slot: the worker's completion handler writes the response here and the waiting
        /// method reads it after ShowDialog returns.
        /// </summary>
        object BackgroundResult = new object();

        private IContainer components;
        private Sensor.IO.UnconnectedCommunicationsController unconnectedCommunicationsController;
        private BackgroundWorker requestBackgroundWorker;
        /// <summary>
        /// Held for the whole build-send-read cycle so that two calls cannot overlap on the shared
        /// controller, worker or BackgroundResult.
        /// </summary>
        readonly object syncRequest = new object();

        public UnconnectedRequestController()
        {
            InitializeComponent();

            // A one-element path holding only NoDomain, so requests target the device's root
            // rather than a subdomain.
            short[] rootdomain = { DomainID.NoDomain };
            this.RootDomainID = new DomainID(rootdomain);
        }
        public UnconnectedRequestController(IContainer container)
            : this()
        {
            // Registering with the container means disposing the container also disposes this
            // controller.
            container.Add(this);
        }

        /// <summary>
        /// Returns one value per requested id, in the same order as properties, or null when no
        /// response arrived, the data was invalid, or the status was not NoError.
        /// </summary>
        public Sensor.IO.Properties.Value[] GetProperties(Device target, int timeout, bool showBar, short[] properties)
        {
            GetPropertiesResponse response;
            lock (this.syncRequest)
            {
                GetPropertiesRequest request = new GetPropertiesRequest(RootDomainID);
                setRequestParameter(request, target.GUID, timeout);
                foreach (short prop in properties)
                {
                    request.Keys.Add(prop);
                }

                if (showBar)
                {
                    // Starts the exchange on the worker, then blocks in the modal bar until the
                    // completion handler closes it.
                    requestBackgroundWorker.RunWorkerAsync(new RequestData(target, request));
                    bar.Text = Resources.GettingDataFromDevice;
                    bar.ShowDialog();
                    response = BackgroundResult as GetPropertiesResponse;
                }
                else
                {
                    // A null result from requestNow, or a response of another type, becomes null
                    // through the as cast and is rejected below.
                    response = requestNow(target, request) as GetPropertiesResponse;
                }
            }

            if (response is null || !response.IsDataValid || response.Status != ResponseStatus.NoError)
            {
                return null;
            }

            Value[] values = new Value[properties.Length];
            for (int i = 0; i < properties.Length; i++)
            {
                values[i] = null;
            }
            // Each result maps a property id to a pair of per-property code and value; only code 0
            // is accepted. Example: requesting {18, 81} with results 81→(0, v) and 18→(nonzero, w)
            // returns {null, v}.
            foreach (KeyValuePair<short, KeyValuePair<short, Value>> result in response.PropertyResultValues)
            {
                if (result.Value.Key == 0)
                {
                    int index = -1;
                    // Finds the first request position with this id; ids the device returns but
                    // that were never requested are ignored, and a duplicated request id fills
                    // only its first slot.
                    for (int i = 0; i < properties.Length; i++)
                    {
                        if (properties[i] == result.Key)
                        {
                            index = i;
                            break;
                        }
                    }

                    if (index != -1)
                    {
                        values[index] = result.Value.Value;
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// Returns one flag per entry of propertyValues, in the same order, or null when no valid
        /// response arrived; only IsDataValid is checked here, not Status.
        /// </summary>
        public bool[] SetProperties(Device target, int timeout, bool showBar, List<KeyValuePair<short, Value>> propertyValues)
        {
            SetPropertiesResponse response;
            lock (this.syncRequest)
            {
                SetPropertiesRequest request = new SetPropertiesRequest(RootDomainID);
                setRequestParameter(request, target.GUID, timeout);
                request.PropertyValues.AddRange(propertyValues);

                if (showBar)
                {
                    requestBackgroundWorker.RunWorkerAsync(new RequestData(target, request));
                    bar.Text = Resources.SettingDataToDevice;
                    bar.ShowDialog();
                    response = BackgroundResult as SetPropertiesResponse;
                }
                else
                {
                    response = requestNow(target, request) as SetPropertiesResponse;
                }
            }

            if (response is null || !response.IsDataValid)
            {
                return null;
            }

            bool[] success = new bool[propertyValues.Count];
            for (int i = 0; i < success.Length; i++) success[i] = false;
            // Each result pairs a property id with a code; code 0 marks that entry written.
            // Example: writing ids {16464, 16465} with results 16464→0 and 16465→5 returns {true,
            // false}; ids missing from the results stay false.
            foreach (KeyValuePair<short, short> result in response.Results)
            {
                int index = -1;
                for (int i = 0; i < propertyValues.Count; i++)
                {
                    if (propertyValues[i].Key == result.Key)
                    {
                        index = i;
                        break;
                    }
                }
                if (index != -1 && result.Value == 0)
                {
                    success[index] = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Always shows the progress bar and reports failures itself through ErrorBox, so callers
        /// only need the returned bool.
        /// </summary>
        public bool SaveIPSettings(Device target)
        {
            SaveIPSettingsResponse response;
            lock (this.syncRequest)
            {
                SaveIPSettingsRequest request = new SaveIPSettingsRequest(RootDomainID);
                // A 60000 timeout, longer than the 10000 used for the IP property reads and
                // writes.
                setRequestParameter(request, target.GUID, 60000);
                requestBackgroundWorker.RunWorkerAsync(new RequestData(target, request));
                bar.Text = Resources.SaveIPSettings;
                bar.ShowDialog();

                response = (SaveIPSettingsResponse)BackgroundResult;
            }

            if (response is null || !response.IsDataValid || response.Status != ResponseStatus.NoError)
            {
                ErrorBox.Show(Resources.SaveIPSettingsFailed);
                return false;
            }
            // Beyond Status, the response carries its own error code: 0 is success, 0x1000 has a
            // dedicated message, and any other code is shown in the formatted message.
            switch (response.ErrorCode)
            {
                case 0:
                    return true;
                case 0x1000:
                    ErrorBox.Show(Resources.SaveIPSettingsFlashMemoryError);
                    return false;
                default:
                    ErrorBox.Show(string.Format(Resources.SaveIPSettingsInternalErrorCode, response.ErrorCode));
                    return false;
            }
        }

        /// <summary>
        /// Same pattern as SaveIPSettings with a 10000 timeout; returns true only for error code 0.
        /// </summary>
        public bool RebootOnDisconnect(Device target)
        {
            RebootOnDisconnectResponse response;
            lock (this.syncRequest)
            {
                RebootOnDisconnectRequest request = new RebootOnDisconnectRequest(RootDomainID);
                setRequestParameter(request, target.GUID, 10000);
                requestBackgroundWorker.RunWorkerAsync(new RequestData(target, request));
                bar.Text = Resources.RebootingDevice;
                bar.ShowDialog();

                response = (RebootOnDisconnectResponse)BackgroundResult;
            }

            if (response is null || !response.IsDataValid || response.Status != ResponseStatus.NoError)
            {
                ErrorBox.Show(Resources.RebootOnDisconnectFailed);
                return false;
            }
            switch (response.ErrorCode)
            {
                case 0:
                    return true;
                case 0x1000:
                    ErrorBox.Show(Resources.NoRebootOnDisconnect);
                    return false;
                default:
                    ErrorBox.Show(Resources.RebootOnDisconnectFailed);
                    return false;
            }
        }

        /// <summary>
        /// Reads property 18 without a bar and with a 200 timeout; any failure, whether no
        /// response, a null slot or a value that is not an Int64Value, is caught and turned into
        /// Device.BroadcastGUID.
        /// </summary>
        public long GetGUID(Device target)
        {
            short[] properties = { 18 };
            Sensor.IO.Properties.Value[] values = GetProperties(target, 200, false, properties);
            try
            {
                return ((Sensor.IO.Properties.Int64Value)values[0]).Value;
            }
            catch
            {
                return Device.BroadcastGUID;
            }
        }

        /// <summary>
        /// Sends a read with an empty key list, so a target counts as reachable as soon as it
        /// answers with valid data and NoError status.
        /// </summary>
        public bool IsReachable(Device target, int timeout)
        {
            if (GetProperties(target, timeout, false, new short[0]) is null) return false;
            return true;
        }

        public void ChangeIPAddress(Device udpdevice)
        {
            if (udpdevice is null) return;

            // Read order matters: each position below is read back by index, so index 0 is the
            // GUID, 1 the supported types, 2 to 6 the current settings, 7 and 8 the two gate
            // values and 9 the configurable flag.
            short[] ipProperties = { 18,
                                       81,
                                       16464,
                                       16465,
                                       16466,
                                       16467,
                                       16468,
                                       97,
                                       98,
                                       80 };

            Sensor.IO.Properties.Value[] properiesValues = GetProperties(udpdevice, 10000, true, ipProperties);
            int[] supportedConfigurationTypes;
            Sensor.Model.SensorGlobal.IPv4ConfigurationType ipv4ConfigurationType;
            int userlevel;
            int guiConnected;

            byte[] ipAddress, subnetmask, gateway, dnsServer;

            bool isConfigurable;

            try
            {
                // Stores the GUID the device reports, so the later write, save and reboot requests
                // address it by that value.
                udpdevice.GUID = ((Sensor.IO.Properties.Int64Value)properiesValues[0]).Value;

                supportedConfigurationTypes = ((Sensor.IO.Properties.Int32ArrayValue)properiesValues[1]).Value;
                ipv4ConfigurationType = (Sensor.Model.SensorGlobal.IPv4ConfigurationType)((Sensor.IO.Properties.Int32Value)properiesValues[2]).Value;
                ipAddress = this.ipv4int2byteArray(((Sensor.IO.Properties.Int32Value)properiesValues[3]).Value);
                subnetmask = this.ipv4int2byteArray(((Sensor.IO.Properties.Int32Value)properiesValues[4]).Value);
                gateway = this.ipv4int2byteArray(((Sensor.IO.Properties.Int32Value)properiesValues[5]).Value);
                dnsServer = this.ipv4int2byteArray(((Sensor.IO.Properties.Int32Value)properiesValues[6]).Value);
                userlevel = ((Sensor.IO.Properties.Int32Value)properiesValues[7]).Value;
                guiConnected = ((Sensor.IO.Properties.Int32Value)properiesValues[8]).Value;
                isConfigurable = ((Sensor.IO.Properties.Int32Value)properiesValues[9]).Value == 1;
            }
            catch
            {
                ErrorBox.Show(Resources.GetPropertyError);
                return;
            }

            bool isChangeConfigurationAllowed = false;
            // Change is allowed only when property 80 equals 1 and at least one supported
            // configuration type is nonzero; an empty type list blocks it.
            if (isConfigurable)
            {
                foreach (int ct in supportedConfigurationTypes)
                {
                    if (ct != 0)
                        isChangeConfigurationAllowed = true;
                }
            }

            if (!isChangeConfigurationAllowed)
            {
                ErrorBox.Show(Resources.ChangeIPNotAllowed);
                return;
            }

            // A user level from 1 to 99 blocks the change; 0, and values of 100 or more, pass.
            if (userlevel > 0 && userlevel < 100)
            {
                ErrorBox.Show(Resources.ChangeIPPasswordSet);
                return;
            }
            if (guiConnected > 0)
            {
                ErrorBox.Show(Resources.ChangeIPGuiConnected);
                return;
            }

            NetworkSettingsForm settingsForm = new NetworkSettingsForm();
            settingsForm.Ipv4ConfigurationType = ipv4ConfigurationType;
            settingsForm.IpAddress = ipAddress;
            settingsForm.Subnetmask = subnetmask;
            settingsForm.Gateway = gateway;
            settingsForm.DNSserver = dnsServer;
            settingsForm.SupportedConfigurationTypes = supportedConfigurationTypes;
            settingsForm.UserLevel = userlevel;

            settingsForm.ShowDialog();

            if (settingsForm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Writes only the configuration type and the four addresses; property 18 and the
                // read-only gate values are not sent back.
                List<KeyValuePair<short, Sensor.IO.Properties.Value>> changeProperties = new List<KeyValuePair<short, Sensor.IO.Properties.Value>>();
                changeProperties.Add(new KeyValuePair<short, Sensor.IO.Properties.Value>(16464, new Sensor.IO.Properties.Int32Value((int)settingsForm.Ipv4ConfigurationType)));
                changeProperties.Add(new KeyValuePair<short, Sensor.IO.Properties.Value>(16465, new Sensor.IO.Properties.Int32Value(this.ipv4byteArray2int(settingsForm.IpAddress))));
                changeProperties.Add(new KeyValuePair<short, Sensor.IO.Properties.Value>(16466, new Sensor.IO.Properties.Int32Value(this.ipv4byteArray2int(settingsForm.Subnetmask))));
                changeProperties.Add(new KeyValuePair<short, Sensor.IO.Properties.Value>(16467, new Sensor.IO.Properties.Int32Value(this.ipv4byteArray2int(settingsForm.Gateway))));
                changeProperties.Add(new KeyValuePair<short, Sensor.IO.Properties.Value>(16468, new Sensor.IO.Properties.Int32Value(this.ipv4byteArray2int(settingsForm.DNSserver))));

                bool[] setSuccess = SetProperties(udpdevice, 10000, true, changeProperties);
                if (setSuccess is null)
                {
                    ErrorBox.Show(Resources.SetPropertyError);
                    return;
                }
                // Any single failed write stops the sequence before the settings are saved.
                foreach (bool success in setSuccess)
                {
                    if (!success)
                    {
                        ErrorBox.Show(Resources.SetPropertyError);
                        return;
                    }
                }

                // SaveIPSettings shows its own error message, so a false result returns silently
                // here.
                if (!SaveIPSettings(udpdevice))
                {
                    return;
                }

                // The reboot is only requested after a successful save and only if the user
                // answers Yes.
                if (MessageBox.Show(Resources.RebootQuestion, Resources.RebootTitle, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                {
                    RebootOnDisconnect(udpdevice);
                }
            }
        }

        /// <summary>
        /// Splits a big-endian packed address into four bytes, highest byte first. Example:
        /// 0xC0A8010A gives {192, 168, 1, 10}; the mask after each shift discards sign extension
        /// for negative inputs.
        /// </summary>
        private byte[] ipv4int2byteArray(int addressInt32)
        {
            return new byte[] {
                (byte)((addressInt32>>24) & 0xFF),
                (byte)((addressInt32>>16) & 0xFF),
                (byte)((addressInt32>>8) & 0xFF),
                (byte)(addressInt32 & 0xFF)
            };
        }

        /// <summary>
        /// Inverse of ipv4int2byteArray; the array must hold exactly 4 bytes or this throws.
        /// Example: {192, 168, 1, 10} gives 0xC0A8010A, which is negative as an int because the
        /// first byte is 128 or more, and it round-trips unchanged.
        /// </summary>
        private int ipv4byteArray2int(byte[] byteArray)
        {
            if (byteArray is null)
                throw new System.NullReferenceException("byteArray");
            if (byteArray.Length != 4)
                throw new System.Exception("No 4 byte array!");

            byte b1 = byteArray[0];
            int b2 = byteArray[1];
            int b3 = byteArray[2];
            int b4 = byteArray[3];

            return (b1 << 24) + (b2 << 16) + (b3 << 8) + b4;
        }

        /// <summary>
        /// Every request is sent with the target's GUID attached, and the timeout is passed through
        /// in whatever unit the callers use.
        /// </summary>
        private void setRequestParameter(Request request, long guid, int timeout)
        {
            request.SendGUID = true;
            request.GUID = guid;
            request.ResponseTimeout = timeout;
        }

        /// <summary>
        /// Runs one exchange and turns any exception into a null response; Close is called after
        /// the try block, so it runs on both success and failure, including when Open threw.
        /// </summary>
        private Response requestNow(Device target, Request request)
        {
            Response result;
            try
            {
                unconnectedCommunicationsController.Target = target;
                unconnectedCommunicationsController.Open();
                result = unconnectedCommunicationsController.Execute(request);
            }
            catch
            {
                result = null;
            }
            unconnectedCommunicationsController.Close();
            return result;
        }

        /// <summary>
        /// Runs on the worker thread; the thread is first prepared through CustomizedThread, then
        /// the request runs and its response becomes e.Result.
        /// </summary>
        private void requestBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(System.Threading.Thread.CurrentThread);

            e.Result = requestNow(((RequestData)e.Argument).Target, ((RequestData)e.Argument).Request);
        }

        /// <summary>
        /// Closing the bar ends the caller's ShowDialog; the response is stored in BackgroundResult
        /// in the same handler, before the caller reads it.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bar.Close();
            BackgroundResult = e.Result;
        }

        /// <summary>
        /// The components container owns the communications controller, so disposing it releases
        /// that controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Must run before any request: creates the container, registers the communications
        /// controller in it and wires the worker's DoWork and RunWorkerCompleted handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.unconnectedCommunicationsController = new Sensor.IO.UnconnectedCommunicationsController(this.components);
            this.requestBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            // 
            // unconnectedCommunicationsController
            // 
            this.unconnectedCommunicationsController.Target = null;

            this.requestBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.requestBackgroundWorker_DoWork);
            this.requestBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Bundles target and request into the single argument that RunWorkerAsync accepts; DoWork
        /// unpacks both.
        /// </summary>
        private class RequestData
        {
            public Device Target;
            public Request Request;

            public RequestData(Device target, Request request)
            {
                this.Target = target;
                this.Request = request;
            }
        }
    }
}
