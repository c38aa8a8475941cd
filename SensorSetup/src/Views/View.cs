using System;
using System.IO;
using Viewer.Drawing;
using System.Xml;
using System.Xml.Serialization;
using Foundation;
using Sensor.IO;
using System.Collections.Generic;
using System.Threading;

namespace Sensor.Forms.Views
{
	/// <summary>
	/// The <c>View</c> stores the graphical representation of either an image or a geometric element,
	/// which is graphically overlayed over an image.
	/// </summary>
	public class View
	{
		/// <summary>
		/// visualizing an image or a graphical element?
		/// </summary>
		private ViewType viewType = ViewType.Image;
		
		/// <summary>
		/// stores the svxFile of a view
		/// </summary>
		private string svxfile;
		
		/// <summary>
		/// This version must be updated whenever the view-file format is changed.
		/// </summary>
		private static int currentVersion = 1;
		
		/// <summary>
		/// The svx-version of the respective view.
		/// </summary>
		private int version;
		
		/// <summary>
		/// The name of the view in the German language.
		/// </summary>
		private string nameDE;
		
		/// <summary>
		/// The name of the view in the English language.
		/// </summary>
		private string nameEN;
		
		/// <summary>
		/// flags, if the view can be deleted by the user.
		/// </summary>
		private bool deleteAllowed;

		/// <summary>
		/// flags, if the view can be edited by the user.
		/// </summary>
		private bool editAllowed;
		
		/// <summary>
		/// The list of all <c>ToolStripData</c> items. This member is stored 
		/// in the svx-file
		/// </summary>
		private List<ToolStripData> toolStripList;
		
		#region Serialization
		/// <summary>
		/// Returns a new instance of the <c>View</c> class loaded from XML from a stream.
		/// </summary>
		/// <param name="source">The source stream</param>
		/// <returns>A view</returns>
		private static View Read(Stream source)
		{	
			if (source == null) {
				throw new ArgumentNullException("source");
			}
			
			XmlSerializer serializer = new XmlSerializer(typeof(View));
			StreamReader reader = new StreamReader(source);
			XmlTextReader xmlReader = new XmlTextReader(reader);
			// Only significant whitespace is kept, and DTDs and external resolution are refused,
			// so a view file cannot pull in outside content while it is read.
			xmlReader.WhitespaceHandling = WhitespaceHandling.Significant;
			xmlReader.Normalization = true;
			xmlReader.DtdProcessing = DtdProcessing.Prohibit;
			xmlReader.XmlResolver = null;
			// The "as" cast gives null instead of throwing when the root does not deserialize to a
			// View.
			return serializer.Deserialize(xmlReader) as View;
		}

		/// <summary>
		/// Writes a view to stream as XML.
		/// </summary>
		/// <param name="view">The view to save</param>
		/// <param name="destination">The destination stream</param>
		public static void Write(View view, Stream destination) 
		{
			if (view == null) {
				throw new ArgumentNullException("view");
			}
			
			if (destination == null) {
				throw new ArgumentNullException("destination");
			}
			
			XmlSerializer serializer = new XmlSerializer(typeof(View));
			StreamWriter writer = new StreamWriter(destination);
			// The writer is neither flushed nor disposed here; the bytes reach the file only when
			// the caller closes the stream, as SaveXml and SaveAsXml do.
			serializer.Serialize(writer, view);
		}

		/// <summary>
		/// Loads a particular svx-file and returns the deserialized view 
		/// for the corresponding dpx-file and the respective tool stips.
		/// </summary>
		/// <param name="svxFile">The svx-file that should be loaded.</param>
		/// <returns>The resulting view</returns>
		public static View Load(string svxFile)
		{
			// If Read throws, the stream is not closed, and the file stays open until the stream
			// is finalized.
			FileStream stream = File.Open(svxFile, FileMode.Open, FileAccess.Read);
			View view = Read(stream);
			stream.Close();
			// The path is not part of the XML data, so it is set after reading; Dpxfile is derived
			// from it.
			view.Svxfile = svxFile;
			return view;
		}

		/// <summary>
		/// Clones an existing view and saves it to a new svx-file
		/// </summary>
		/// <param name="name">The name of the view (does not contain the file ending)</param>
		/// <param name="oldSvxFile">The file name of the view that should be copied</param>
		/// <param name="newSvxFile">The file name of the view that should be created</param>
		/// <returns>The created clone</returns>
		public static View Clone(string name, string oldSvxFile, string newSvxFile)
		{
			View newView = View.Load(oldSvxFile);
			// The old companion path is captured before Svxfile changes, because Dpxfile follows
			// the current svx path. For example, "a/x.svx" gives "a/x.dpx".
			string oldDpxFile = newView.Dpxfile;
			newView.Svxfile = newSvxFile;
			// File.Copy throws if the target dpx file already exists; the new svx file is only
			// written after the copy succeeds.
			File.Copy(oldDpxFile, newView.Dpxfile);
			newView.NameEN = name;
			// Clearing the German name makes Name fall back to the given English name in every
			// culture.
			newView.NameDE = null;
			newView.SaveXml();
			return newView;
		}
		#endregion
	
		#region Constructor
		public View()
		{
		}
		
		/// <summary>
		/// Views made with this constructor carry the current format version and allow deletion and
		/// editing; views made with the parameterless constructor keep the defaults unless the XML
		/// supplies values.
		/// </summary>
		public View(string name, String svxfile) {
			this.nameEN = name;
			this.svxfile = svxfile;
			this.version = currentVersion;
			this.deleteAllowed = true;
			this.editAllowed = true;
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// the <c>ViewType</c> can be either Image or Overlay
		/// </summary>
		public ViewType ViewType {
			get { return viewType; }
			set { viewType = value; }
		}
		
		/// <summary>
		/// the path to the svx-file
		/// </summary>
		public string Svxfile {
			set { svxfile = value; }
		}
		
		/// <summary>
		/// the current version of the view
		/// </summary>
		public int Version {
			set { this.version = value; }
			get { return version; }
		}
		
		/// <summary>
		/// the name of the view.
		/// Depending on the selected language it might be nameDE or nameEN.
		/// </summary>
		public string Name {
			get { 
				// The German name is used only for the exact culture "de-DE" and only when it is
				// non-empty; other German cultures such as "de-AT" get the English name.
				if (Thread.CurrentThread.CurrentUICulture.Name == "de-DE" && nameDE != "" && nameDE != null) {
					return nameDE;
				} else {
					return nameEN;
				}
			}
		}
		
		/// <summary>
		/// The German name of the view
		/// </summary>
		public string NameDE {
			get { return nameDE; }
			set { nameDE = value; }
		}
		
		/// <summary>
		/// The English name of the view
		/// </summary>
		public string NameEN {
			get { return nameEN; }
			set { nameEN = value; }
		}
		
		/// <summary>
		/// The path to the dpx-file that is associated to the view
		/// </summary>
		public string Dpxfile {
			// Only the extension changes. For example, "views/cam.svx" becomes "views/cam.dpx". A
			// null svx path gives null.
			get { return Path.ChangeExtension(svxfile, "dpx"); }
		}
		
		/// <summary>
		/// returns/sets if the view can be deleted
		/// </summary>
		public bool DeleteAllowed {
			get { return deleteAllowed; }
			set { deleteAllowed = value; }
		}
		
		/// <summary>
		/// returns/sets if the view can be edited
		/// </summary>
		public bool EditAllowed {
			get { return editAllowed; }
			set { editAllowed = value; }
		}
		
		/// <summary>
		/// Gets/sets the <c>toolStripList</c>. If it is set, the list is sorted based on the <code>Location</code>
		/// </summary>
		public List<ToolStripData> ToolStripList {
			get { return toolStripList; }
			set { 
				// Setting null makes the Sort call below throw a NullReferenceException.
				toolStripList = value;
				// sorting, so that each toolstrip is right under the previous one
				toolStripList.Sort(new ToolStripDataLocationComparer()); 
			}
		}
		#endregion
		#region "Save/Delete
		/// <summary>
		/// reserialize to svx-File
		/// </summary>
		public void SaveXml()
		{
			// File.Create overwrites an existing file, so an earlier copy of this view is replaced
			// completely.
			FileStream stream = File.Create(svxfile);
			View.Write(this, stream);
			stream.Close();
		}
		
		/// <summary>
		/// (reserialize to an svx-File)
		/// </summary>
		/// <param name="newSvxFile">Name of the file where the view should be saved</param>
		public void SaveAsXml(string newSvxFile)
		{
		    FileStream stream = File.Create(newSvxFile);
		    View.Write(this, stream);
			stream.Close();
		}
		
		/// <summary>
		/// Deletes this view
		/// </summary>
		public void DeleteSvxFile()
		{
			// Only the svx file is deleted; the companion dpx file is left in place.
			File.Delete(svxfile);
		}
		
		/// <summary>
		/// The <c>ToString</c> of a view is equal to its name
		/// </summary>
		/// <returns>The name of the view</returns>
		public override string ToString() {
			// The English name is returned whatever the UI culture is, unlike Name.
			return nameEN;
		}
		
		/// <summary>
		/// returns the path to the svx-file of this view
		/// </summary>
		/// <returns>A complete path and filename</returns>
		[Obsolete("Use property Svxfile instead!")]
		public string getSvxFile() {
			return svxfile;
		}
		
		#endregion
	}
}
