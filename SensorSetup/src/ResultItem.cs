/*
 * Holds one result entry: per-function results, a title, timing, type fields and an image. Without
 * a working directory the image is kept in memory. Otherwise the Image setter writes it as a PNG
 * with a random hex name into Workdir, and the getter reloads it from disk, so Workdir must be set
 * before Image is assigned. Whether that file is deleted on clearing or finalization depends on
 * the deletion flag, which only ImageFileName changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sensor.Core;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Foundation;

namespace Sensor.Forms
{
	public class ResultItem
	{
		private List<FunctionResult> functionResults;
		public List<FunctionResult> FunctionResults
		{
            get { return functionResults; }
		}

        /// <summary>
        /// Decides whether the finalizer and the clearing branch of Image delete the file. The
        /// Image setter's save path writes the name field directly, so this flag keeps its previous
        /// value.
        /// </summary>
        private bool deleteImageFile = true;

        /// <summary>
        /// Shared by all instances to draw file names; Random is not thread-safe, so it is used
        /// only under a lock.
        /// </summary>
        private static readonly Random nameRandom = new Random();

        public ResultItem()
        {
            functionResults = new List<FunctionResult>();
        }

        /// <summary>
        /// Removes the image file at finalization as a best effort; errors are swallowed because an
        /// exception escaping a finalizer would end the process.
        /// </summary>
        ~ResultItem()
        {
            if (!string.IsNullOrEmpty(imageFileName) && deleteImageFile)
            {
                try
                {
                    File.Delete(Path.Combine(workdir, imageFileName));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Concatenates each FunctionResult's FileResults in list order with no separator; an empty
        /// list yields an empty string.
        /// </summary>
        public string FileFunctionResults
        {
            get
            {
                string results = "";
                foreach(FunctionResult fr in functionResults)
                {
                    results += fr.FileResults;
                }
                return results;
            }
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string title;

        public int ExecutionTime
        {
            get { return executionTime; }
            set { executionTime = value; }
        }
        private int executionTime;

        public string Workdir
        {
            get { return workdir; }
            set { workdir = value; }
        }
        private string workdir;

        /// <summary>
        /// A non-empty name marks the file as not to be deleted; a null or empty name turns
        /// deletion back on.
        /// </summary>
        public string ImageFileName
        {
            get { return imageFileName; }
            set 
            { 
                imageFileName = value;
                if (string.IsNullOrEmpty(value))
                {
                    deleteImageFile = true;
                }
                else
                {
                    deleteImageFile = false;
                }
            }
        }
        private string imageFileName;
        public Image Image
        {
            get
            {
                // With a file name, the image is reloaded from Workdir on every read, so each call
                // returns a new Image object.
                if (!string.IsNullOrEmpty(imageFileName))
                {
                        try
                        {
                            Image img = Image.FromFile(Path.Combine(workdir, imageFileName));
                            // Only 8bpp indexed bitmaps are returned as loaded; other formats go
                            // through ImageTransform sized to the image. A non-Bitmap image makes
                            // the cast null, and that exception, like a missing file, ends in
                            // null.
                            if ((img as Bitmap).PixelFormat == PixelFormat.Format8bppIndexed)
                            {
                                return img;
                            }
                            else
                            {
                                ImageTransform transform = new ImageTransform(img.Size);
                                return transform.Process(img as Bitmap );
                            }

                        }
                        catch 
                        { 
                            return null; 
                        }
                }
                else
                {
                    // With no file name, the in-memory image is returned, which is null if none
                    // was stored.
                    return image;
                }
            }
            set
            {
                if (value == null)
                {
                    if (imageFileName != string.Empty && deleteImageFile)
                    {
                        try
                        {
                            File.Delete(Path.Combine(workdir, imageFileName));
                        }
                        catch
                        {
                        }
                    }
                    image = null;
                    ImageFileName = "";
                }
                else
                {
                    // Without a working directory the image stays in memory and any file name is
                    // cleared.
                    if (string.IsNullOrEmpty(workdir))
                    {
                        image = value;
                        ImageFileName = "";
                    }
                    else
                    {
						lock (nameRandom)
						{
							// Int32.GetHashCode returns the value itself, so the name is the
							// random number in hex: 255 gives FF.png.
							imageFileName = nameRandom.Next().GetHashCode().ToString("X") + ".png";
						}
                        try
                        {
                            Directory.CreateDirectory(workdir);
                            // Save errors are swallowed while the new name is kept, so a later
                            // read fails to load and returns null.
                            value.Save(Path.Combine(workdir, imageFileName), ImageFormat.Png);
                        }
                        catch
                        {
                        }
                        // Drops the in-memory copy so that reads go to the saved file.
                        image = null;
                    }
                }
            }
        }
        private Image image;

        public bool IsResultGood
        {
            get { return isResultGood; }
            set { isResultGood = value; }
        }
        private bool isResultGood;

        public int MatchedType
        {
            get { return matchedType; }
            set { matchedType = value; }
        }
        private int matchedType;

        public int TargetType
        {
            get { return targetType; }
            set { targetType = value; }
        }
        private int targetType;

        public bool TypesValid
        {
            get { return typesValid; }
            set { typesValid = value; }
        }
        private bool typesValid;

        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }
        private DateTime dateTime;

        /// <summary>
        /// Compares shape only: the same number of function results and, position by position, the
        /// same number of value results; values are not compared. Counts 3 and 1 against 3 and 2
        /// give false, as does a null candidate.
        /// </summary>
        public bool CompareLayout(ResultItem candidate)
        {
            if (candidate == null)
            {
                return false;
            }

            if (FunctionResults.Count != candidate.FunctionResults.Count)
            {
                return false;
            }

            for (int i = 0; i < FunctionResults.Count; i++)
            {
                if (FunctionResults[i].ValueResults.Count != candidate.FunctionResults[i].ValueResults.Count)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
