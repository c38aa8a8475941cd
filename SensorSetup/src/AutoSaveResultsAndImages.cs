/*
 * Follows a chain of event subscriptions, from session controller to its connected sensor to that
 * sensor's active program, so that exactly one program's CycleCompleted handler is attached at a
 * time. Each link detaches the one below it before attaching anew, which keeps handlers from
 * piling up when the connection or the active program changes. On each completed cycle the matched
 * type is checked against the program's flag arrays, then a CSV line, an image, or both are
 * written. Any exception while saving is traced and swallowed, so a failed write never propagates
 * into the cycle event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Sensor.Model;
using Sensor.Session;

namespace Sensor.Forms
{
    /// <summary>
    /// Saves the results and the image of each completed test cycle to the work directory, as the
    /// active program's per-type SortSaveResults and SortSaveImage say for the matched type. The
    /// results of a program go to one file, "program name.csv", one line a cycle; each image gets
    /// its own file in the program's ImageFormat.
    /// </summary>
    public class AutoSaveResultsAndImages : Component
    {
        private SessionController sessionController;
        /// <summary>
        /// sensor and program mirror what is currently subscribed; they change only through
        /// AttachSensor, DetachSensor and AttachProgram, which keeps one subscription each.
        /// </summary>
        private SensorGlobal sensor;
        private Program program;
        private string workDirectory;

        public AutoSaveResultsAndImages()
        {
        }

        public AutoSaveResultsAndImages(IContainer container)
        {
            // Registering with the container lets it dispose this component, and Dispose
            // unsubscribes everything.
            container.Add(this);
        }

        public SessionController SessionController
        {
            get { return sessionController; }
            set
            {
                // Same value returns early, so the existing subscriptions are not torn down and
                // rebuilt.
                if (sessionController == value)
                    return;
                if (sessionController != null)
                {
                    sessionController.ConnectCompletedLockedSensor -= sessionController_ConnectCompleted;
                    sessionController.Disconnecting -= sessionController_Disconnecting;
                    DetachSensor();
                }
                sessionController = value;
                if (sessionController != null)
                {
                    sessionController.ConnectCompletedLockedSensor += sessionController_ConnectCompleted;
                    sessionController.Disconnecting += sessionController_Disconnecting;
                    // Without this, a controller that is already online would not be attached
                    // until its next connect.
                    if (sessionController.IsOnline)
                        AttachSensor(sessionController.ConnectedSensor);
                }
            }
        }

        /// <summary>
        /// The folder for the saved files. Empty saves nothing.
        /// </summary>
        public string WorkDirectory
        {
            get { return workDirectory; }
            set { workDirectory = value; }
        }

        private void sessionController_ConnectCompleted(object sender, AsyncCompletedEventArgs e)
        {
            AttachSensor(sessionController.ConnectedSensor);
        }

        private void sessionController_Disconnecting(object sender, EventArgs e)
        {
            DetachSensor();
        }

        private void AttachSensor(SensorGlobal connected)
        {
            // Detaching first means switching sensors never leaves handlers on the previous one; a
            // null sensor leaves everything detached.
            DetachSensor();
            sensor = connected;
            if (sensor == null)
                return;
            sensor.ActiveProgramChanging += sensor_ActiveProgramChanging;
            sensor.ActiveProgramChanged += sensor_ActiveProgramChanged;
            AttachProgram(sensor.ActiveProgram);
        }

        private void DetachSensor()
        {
            // The program is released first because it was reached through the sensor being
            // dropped.
            AttachProgram(null);
            if (sensor == null)
                return;
            sensor.ActiveProgramChanging -= sensor_ActiveProgramChanging;
            sensor.ActiveProgramChanged -= sensor_ActiveProgramChanged;
            sensor = null;
        }

        private void AttachProgram(Program active)
        {
            if (program != null)
                program.CycleCompleted -= program_CycleCompleted;
            program = active;
            if (program != null)
                program.CycleCompleted += program_CycleCompleted;
        }

        private void sensor_ActiveProgramChanging(object sender, ProgramEventArgs args)
        {
            // Releasing on Changing means no cycle is saved while the switch is in progress;
            // Changed then attaches the new program.
            AttachProgram(null);
        }

        private void sensor_ActiveProgramChanged(object sender, ProgramEventArgs args)
        {
            AttachProgram(args.Program);
        }

        private void program_CycleCompleted(object sender, EventArgs e)
        {
            Program completed = sender as Program;
            // A null or empty work directory turns saving off, as does having no sensor.
            if (completed == null || sensor == null || string.IsNullOrEmpty(workDirectory))
                return;

            int type = completed.Sort;
            bool[] saveResults = completed.SortSaveResults;
            bool[] saveImage = completed.SortSaveImage;
            // Out-of-range types count as false instead of throwing: with SortSaveResults
            // {false,false,true}, type 2 gives true, while type 3 or -1 gives false.
            bool results = type >= 0 && type < saveResults.Length && saveResults[type];
            bool image = type >= 0 && type < saveImage.Length && saveImage[type];
            if (!results && !image)
                return;

            // One timestamp serves both the CSV line and the image name, so the two can be
            // matched.
            DateTime now = DateTime.Now;
            // Characters invalid in file names become '_', e.g. "A/B" gives "A_B".
            string baseName = MakeFileName(completed.Name);
            try
            {
                // Creates the folder on the first save; an existing folder is left as it is.
                Directory.CreateDirectory(workDirectory);
                if (results)
                    SaveResults(completed, type, now, Path.Combine(workDirectory, baseName + ".csv"));
                if (image)
                    SaveImage(completed, Path.Combine(workDirectory, baseName + "_" + now.ToString("yyyyMMdd_HHmmss_fff") + "_" + type));
            }
            catch (Exception ex)
            {
                // Only the message is traced and nothing is rethrown; if the image fails, the CSV
                // line may already have been written.
                SessionTrace.Source.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Auto save failed: {0}", ex.Message);
            }
        }

        /// <summary>
        /// One line a cycle: date and time; type; total result; cycle time; then each function's
        /// file formatted results (type code; name; result; cycle time; value count; values).
        /// </summary>
        private static void SaveResults(Program completed, int type, DateTime now, string fileName)
        {
            StringBuilder line = new StringBuilder();
            // Every field ends with ';', and each function's results are appended straight after
            // with no separator added here.
            line.Append(now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(';');
            line.Append(type).Append(';');
            line.Append(completed.Result).Append(';');
            line.Append(completed.CycleTime).Append(';');
            foreach (Function function in completed.FunctionsWithTracking)
                line.Append(function.Context.FileFormattedResults);
            // The first cycle creates the file, and later cycles append one line each.
            File.AppendAllText(fileName, line.ToString() + Environment.NewLine, Encoding.UTF8);
        }

        private void SaveImage(Program completed, string fileName)
        {
            // The picture is taken from the sensor at save time, not from the program; with no
            // image, nothing is written.
            Bitmap picture = sensor.Image;
            if (picture == null)
                return;
            // Matching ignores case; a null format or any value other than bmp, jpg or jpeg saves
            // as PNG.
            string format = (completed.ImageFormat ?? "").ToLowerInvariant();
            if (format == "bmp")
            {
                picture.Save(fileName + ".bmp", ImageFormat.Bmp);
            }
            else if (format == "jpg" || format == "jpeg")
            {
                // The JPEG encoder is looked up by format GUID, because saving with a quality
                // parameter needs the codec object.
                ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), codec => codec.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters parameters = new EncoderParameters(1);
                // The program's SavePictureJPGquality is passed as the encoder's Quality value.
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)completed.SavePictureJPGquality);
                picture.Save(fileName + ".jpg", jpeg, parameters);
            }
            else
            {
                picture.Save(fileName + ".png", ImageFormat.Png);
            }
        }

        private static string MakeFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }

        protected override void Dispose(bool disposing)
        {
            // Clearing the controller through its setter removes the controller, sensor and
            // program subscriptions in one go.
            if (disposing)
                SessionController = null;
            base.Dispose(disposing);
        }
    }
}
