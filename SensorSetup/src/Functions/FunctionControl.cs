using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sensor;
using Sensor.Core;

namespace Sensor.Forms.Functions
{
	/// <summary>
	/// This class represent a visual control which is associated to
	/// a function, and controls the editing of the parameters for that
	/// function. For inheritance purposes the function type is
	/// protected.<br/>
	/// <br/>
	/// Note that the Function property should be changed to a null value
	/// when disposing the entire app, to prevent exceptions for allocated
	/// instances of this control.
	/// </summary>
	public class FunctionControl : UserControl
	{
		protected Sensor.Model.Function function;

		/// <summary>
		/// True while a newly set function is shown. The handlers of values that the controls
		/// round or clamp write nothing then, so showing a function does not change it.
		/// </summary>
		protected bool updating;
		
		public Sensor.Model.Function Function
		{
			get
			{
				return this.function;
			}
			set
			{
				if (this.function != value)
				{
					if (this.function != null)
					{
						// Unsubscribe from the old function before replacing it, so its search
						// area changes no longer reach this control.
						function.Properties["Sensor.Function.Geometry.SearchArea"].Changed -= new EventHandler(this.SearchAreaChanged);
					}
					
					functionChanging();
					this.function = value;
					functionChanged();
					
					if (this.function != null)
					{
						// The concrete type must match FunctionType exactly; a subclass of it is
						// rejected as well. The field has already been set at this point.
						if (function.GetType() != FunctionType)
							throw new ArgumentException("function");
						
						function.Properties["Sensor.Function.Geometry.SearchArea"].Changed += new EventHandler(this.SearchAreaChanged);
						fillGeometryElementTypesComboBoxes();
					}
					else
					{
						// With no function, the panel is detached but keeps its parameter control.
						Detach(false);
					}
					updating = true;
					try
					{
						UpdateFromData();
					}
					finally
					{
						updating = false;
					}
				}
			}
		}
		
		/// <summary>
		/// This function is called after setting a new function to this
		/// control.
		/// </summary>
		protected virtual void functionChanged()
		{
		}
		
		/// <summary>
		/// This function is called before setting a new function in
		/// this control.
		/// </summary>
		protected virtual void functionChanging()
		{
		}
		
		/// <summary>
		/// This function is called when the search area of this control's function changes.
		/// </summary>
		protected virtual void SearchAreaChanged(object sender, EventArgs args)
		{
		}
		
		public virtual System.Int16 TypeCode
		{
			get
			{
				return -1;
			}
		}
		
		/// <summary>
		/// The type of function this object works with
		/// </summary>
		public virtual Type FunctionType
		{
			get
			{
				return null;
			}
		}
		
		protected virtual void Detach(bool removeParameterControl)
		{
		}
		
		/// <summary>
		/// Updates the GUI from the function
		/// </summary>
		protected virtual void UpdateFromData()
		{
		}
		
		protected virtual void fillGeometryElementTypesComboBoxes()
		{
		}
		protected void fillGeometryElementTypesComboBox(ComboBox typeBox)
		{
			ICollection<GeometryElementBuilder> l = GeometryElementFactory.AvailableTypes;
			typeBox.Items.Clear();
			foreach (GeometryElementBuilder builder in l)
			{
				// since the polygon is only in there for backwards compatibility, it should never appear from the builder, let alone twice.
				if (builder.TypeCode != PolygonElement.PolygonTypeCode || function.BasisVersion >= 1)
				{
					// Only type codes up to 4 are offered.
					if (builder.TypeCode <= 4)
						typeBox.Items.Add(new GeometryElementDisplayReference(builder));
				}
			}
		}
		
		protected void SetSearchAreaType(short areaType)
		{
			if (function == null)
			{
				return;
			}
			GeometryElement newElement = CreateWithTypeAndCopyParameters(areaType, function.SearchArea);
			function.SearchArea = newElement;
			// Commit after the assignment so the new search area takes effect.
			function.Commit();
		}
		
		protected virtual GeometryElement CreateWithTypeAndCopyParameters(short elementType, GeometryElement template)
		{
			GeometryElement newElement = GeometryElementFactory.ConstructElement(elementType);
			// A polygon stores its shape in its point lists and may report an empty size, so its
			// extent has to be measured from the points instead of copied.
			if (template.Size == Size.Empty && template.TypeCode == PolygonElement.PolygonTypeCode)
			{
				int minX = int.MaxValue, maxX = int.MinValue, minY = int.MaxValue, maxY = int.MinValue;
				foreach (List<PolygonPoint> poly in ((PolygonElement) template).Polygons)
				{
					foreach (PolygonPoint pInPoly in poly)
					{
						minX = Math.Min(minX, (int) Math.Round((double)pInPoly.Point.X));
						minY = Math.Min(minY, (int) Math.Round((double)pInPoly.Point.Y));
						maxX = Math.Max(maxX, (int) Math.Round((double)pInPoly.Point.X));
						maxY = Math.Max(maxY, (int) Math.Round((double)pInPoly.Point.Y));
					}
				}
				// The bounding box of all polygon points gives the new centre and size; e.g.
				// points spanning X 10..30 and Y 0..40 give centre (20, 20) and size 20 x 40. With
				// no points at all, the template's location is kept with the new element's own size.
				if (minX > maxX)
				{
					newElement.Location = template.Location;
				}
				else
				{
					newElement.Location = new Position(minX + (maxX - minX)/2, minY + (maxY - minY) / 2, 0);
					newElement.Size = new Size(maxX - minX, maxY - minY);
				}
			}
			else
			{
				newElement.Location = template.Location;
				newElement.Size = template.Size;
			}
			newElement.Flags = template.Flags;
			// The ring width is a quarter of the template's smaller side, e.g. a 40 x 100 template
			// gives a ring width of 10.
			if (newElement.TypeCode == EllipseRingSegmentElement.EllipseRingSegmentTypeCode) ((EllipseRingSegmentElement) newElement).RingWidth = Math.Min(template.Size.Width, template.Size.Height) / 4;
			
			// if turning anything into a polygon, add a triangle, just so there are some accessible coordinates.
			if (newElement.TypeCode == PolygonElement.PolygonTypeCode)
			{
				List<PolygonPoint> pointList = new List<PolygonPoint>();
				// The triangle is built from the template's own location and size, so for a
				// polygon template of empty size all three points fall on its location.
				pointList.Add(new PolygonPoint(template.Location.X, template.Location.Y - template.Size.Height / 2, PolygonPoint.ConnectionType.Straight, 0));
				pointList.Add(new PolygonPoint(template.Location.X + template.Size.Width / 2, template.Location.Y + template.Size.Height / 2, PolygonPoint.ConnectionType.Straight, 0));
				pointList.Add(new PolygonPoint(template.Location.X - template.Size.Width / 2, template.Location.Y + template.Size.Height / 2, PolygonPoint.ConnectionType.Straight, 0));
				((PolygonElement) newElement).Polygons.Add(pointList);
			}
			return newElement;
		}
		
		protected void SearchWindowTypeComboBoxSelectedIndexChanged(ComboBox comboBox)
		{
			if (function == null)
			{
				return;
			}
			if (comboBox == null)
			{
				throw new ArgumentNullException("combobox");
			}
			GeometryElementDisplayReference selectedType = comboBox.SelectedItem as GeometryElementDisplayReference;
			if (selectedType == null)
			{
				return;
			}
			short newType = selectedType.ElementBuilder.TypeCode;
			// Picking the type already in use does nothing, so the current shape is never rebuilt
			// without need.
			if (function.SearchArea.TypeCode != newType)
			{
				SetSearchAreaType(newType);
			}
		}
		
		/// <summary>
		/// Wraps the angle into [0, 360), e.g. -90 gives 270 and 720 gives 0.
		/// </summary>
		protected float angleTo359(float angle)
		{
			while (angle < 0f) angle += 360f;
			while (angle >= 360f) angle -= 360f;
			return angle;
		}
		/// <summary>
		/// Wraps the angle into [-180, 180), e.g. 270 gives -90 and 180 gives -180.
		/// </summary>
		protected float angleTo179(float angle)
		{
			while (angle < -180f) angle += 360f;
			while (angle >= 180f) angle -= 360f;
			return angle;
		}
	}
}
