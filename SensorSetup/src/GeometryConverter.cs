/*
 * Converts teach geometry between the sensor's stored element model and the viewer's drawable
 * elements, and maps positions between absolute coordinates and coordinates relative to a
 * reference pose. ToViewer picks a branch by the element's type code, turns each stored location
 * into absolute coordinates through ToAbsolute, and halves stored sizes into the half-extents the
 * viewer shapes take. ToSensor picks a branch by the viewer element's runtime type, maps positions
 * back through ToRelative, doubles half-extents, and sets the element flags from the tracked
 * argument. Rotations are integers in hundredths of a degree, 36000 per full turn. The class is
 * static and keeps no state between calls.
 */
using System;
using System.Collections.Generic;


namespace Sensor.Forms
{
    /// <summary>
    /// Stateless helpers; the same reference pose and tracked value should be passed to ToViewer
    /// and ToSensor so a converted element maps back to where it was stored.
    /// </summary>
    public static class GeometryConverter
    {
        #region ToViewer
        /// <summary>
        /// Returns a list rather than a single element because angle, corner and rotation elements
        /// become two linked viewer elements. Type codes that match no branch give an empty list.
        /// When tracked is false, positions are not moved by the reference and only rotations are
        /// normalized.
        /// </summary>
        public static List<Viewer.Services.ITeachElement> ToViewer(Sensor.Core.GeometryElement element, Sensor.Core.Position reference, bool tracked)
        {
            List<Viewer.Services.ITeachElement> result = new List<Viewer.Services.ITeachElement>();

            Viewer.Services.ITeachElement elem;

            // Each branch casts element to the class that owns the matched type code, so an
            // element whose TypeCode does not fit its actual class throws InvalidCastException.
            if (element.TypeCode == Sensor.Core.EllipseElement.EllipseTypeCode)
            {
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.EllipseElement)element).Location, reference, tracked);
                // The viewer takes half-extents, so width and height are halved here and doubled
                // again in ToSensor. If the sizes are integers, an odd width such as 101 comes out
                // as 50 and is stored back as 100.
                elem = new Viewer.Drawing.Ellipse(abs.X, abs.Y, ((Sensor.Core.EllipseElement)element).Size.Width / 2, ((Sensor.Core.EllipseElement)element).Size.Height / 2, abs.Rotation);
            }
            else if (element.TypeCode == Sensor.Core.EllipseRingSegmentElement.EllipseRingSegmentTypeCode)
            {
                // Ring width and segment start and end are passed unchanged; only the center and
                // rotation go through the reference transform.
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.EllipseRingSegmentElement)element).Location, reference, tracked);
                elem = new Viewer.Drawing.EllipseRingSegment(
                    abs.X,
                    abs.Y,
                    ((Sensor.Core.EllipseRingSegmentElement)element).Size.Width / 2,
                    ((Sensor.Core.EllipseRingSegmentElement)element).Size.Height / 2,
                    abs.Rotation,
                    ((Sensor.Core.EllipseRingSegmentElement)element).RingWidth,
                    ((Sensor.Core.EllipseRingSegmentElement)element).SegmentStart,
                    ((Sensor.Core.EllipseRingSegmentElement)element).SegmentEnd
                    );
            }
            else if (element.TypeCode == Sensor.Core.RectangleElement.RectangleTypeCode)
            {
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.RectangleElement)element).Location, reference, tracked);
                elem = new Viewer.Drawing.Rectangle(abs.X, abs.Y, ((Sensor.Core.RectangleElement)element).Size.Width / 2, ((Sensor.Core.RectangleElement)element).Size.Height / 2, abs.Rotation);
            }
            else if (element.TypeCode == Sensor.Core.PolygonElement.PolygonTypeCode)
            {
                // Polygon points are converted one by one rather than as a located shape, so the
                // element's own Location and Size are not read here.
                elem = new Viewer.Drawing.Polygon();
                Viewer.Services.ObservableList<Viewer.Services.ObservableList<Viewer.Services.PolygonPoint>> polygons = new Viewer.Services.ObservableList<Viewer.Services.ObservableList<Viewer.Services.PolygonPoint>>();
                // One inner viewer list is built per stored polygon, keeping the nesting and point
                // order of the source.
                foreach (List<Sensor.Core.PolygonPoint> polygon in ((Sensor.Core.PolygonElement)element).Polygons)
                {
                    Viewer.Services.ObservableList<Viewer.Services.PolygonPoint> pol = new Viewer.Services.ObservableList<Viewer.Services.PolygonPoint>();
                    foreach (Sensor.Core.PolygonPoint point in polygon)
                    {
                        // Points carry no angle, so rotation 0 is passed and abs.Rotation is
                        // ignored; only X and Y are taken from the result.
                        Sensor.Core.PositionF abs = GeometryConverter.ToAbsolute(new Sensor.Core.PositionF(point.Point.X, point.Point.Y, 0), reference, tracked);
                        Viewer.Services.PolygonPoint poin = new Viewer.Services.PolygonPoint();
                        // The connection value is cast between two enums by its underlying number,
                        // so both enums must keep matching values.
                        poin.Connection = (Viewer.Services.PolygonPoint.ConnectionType)point.Connection;
                        poin.Height = point.Height;
                        poin.X = abs.X;
                        poin.Y = abs.Y;
                        pol.Add(poin);
                    }
                    polygons.Add(pol);
                }
                ((Viewer.Drawing.Polygon)elem).PolygonGroup = polygons;
            }
            else if (element.TypeCode == Sensor.Core.AngleElement.AngleTypeCode)
            {
                // An angle becomes two rectangle arrows linked to each other. Only the first arrow
                // gets a ConnectionType; ToSensor relies on that to tell which arrow is Location1
                // and which is Location2.
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.AngleElement)element).Location1, reference, tracked);

                Viewer.Drawing.RectangleArrow el = new Viewer.Drawing.RectangleArrow(abs.X, abs.Y, ((Sensor.Core.AngleElement)element).Size1.Width / 2, ((Sensor.Core.AngleElement)element).Size1.Height / 2, abs.Rotation);
                // The first arrow is added here and the second is added at the end of the method,
                // so the list order follows Location1 then Location2.
                result.Add(el);

                abs = GeometryConverter.ToAbsolute(((Sensor.Core.AngleElement)element).Location2, reference, tracked);
                elem = new Viewer.Drawing.RectangleArrow(abs.X, abs.Y, ((Sensor.Core.AngleElement)element).Size2.Width / 2, ((Sensor.Core.AngleElement)element).Size2.Height / 2, abs.Rotation);
                el.ConnectedTeachElement = elem;
                el.ConnectionType = Viewer.Services.ConnectionTypes.Angle;
                ((Viewer.Drawing.RectangleArrow)elem).ConnectedTeachElement = el;

            }
            else if (element.TypeCode == Sensor.Core.LocateCornerElement.LocateCornerTypeCode)
            {
                // Built like the angle pair, but the first arrow is marked Corner so ToSensor
                // rebuilds a LocateCornerElement.
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.LocateCornerElement)element).Location1, reference, tracked);

                Viewer.Drawing.RectangleArrow el = new Viewer.Drawing.RectangleArrow(abs.X, abs.Y, ((Sensor.Core.LocateCornerElement)element).Size1.Width / 2, ((Sensor.Core.LocateCornerElement)element).Size1.Height / 2, abs.Rotation);
                result.Add(el);

                abs = GeometryConverter.ToAbsolute(((Sensor.Core.LocateCornerElement)element).Location2, reference, tracked);

                elem = new Viewer.Drawing.RectangleArrow(abs.X, abs.Y, ((Sensor.Core.LocateCornerElement)element).Size2.Width / 2, ((Sensor.Core.LocateCornerElement)element).Size2.Height / 2, abs.Rotation);
                el.ConnectedTeachElement = elem;
                el.ConnectionType = Viewer.Services.ConnectionTypes.Corner;
                ((Viewer.Drawing.RectangleArrow)elem).ConnectedTeachElement = el;
            }
            else if (element.TypeCode == Sensor.Core.CaliperElement.CaliperTypeCode)
            {
                // Both arrow sizes are halved like the other shapes; directions are cast by value
                // between the two ArrowDirection enums.
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.CaliperElement)element).Location, reference, tracked);
                Sensor.Core.ArrowDirection direction1 = ((Sensor.Core.CaliperElement)element).Direction1;
                Sensor.Core.ArrowDirection direction2 = ((Sensor.Core.CaliperElement)element).Direction2;
                short offset = ((Sensor.Core.CaliperElement)element).Offset;

                elem = new Viewer.Drawing.Caliper(
                    abs.X,
                    abs.Y,
                    (Viewer.Services.ArrowDirection)direction1,
                    (Viewer.Services.ArrowDirection)direction2,
                    offset,
                    ((Sensor.Core.CaliperElement)element).Size1.Width / 2,
                    ((Sensor.Core.CaliperElement)element).Size1.Height / 2,
                    ((Sensor.Core.CaliperElement)element).Size2.Width / 2,
                    ((Sensor.Core.CaliperElement)element).Size2.Height / 2,
                    abs.Rotation
                    );

            }

            else if (element.TypeCode == Sensor.Core.RotationElement.RotationTypeCode)
            {
                // A rotation element becomes a rectangle arrow plus a line. The line takes only a
                // position and an angle, so LineLocation has no size.
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.RotationElement)element).Location, reference, tracked);
                Viewer.Drawing.RectangleArrow el = new Viewer.Drawing.RectangleArrow(abs.X, abs.Y, ((Sensor.Core.RotationElement)element).Size.Width / 2, ((Sensor.Core.RotationElement)element).Size.Height / 2, abs.Rotation);
                result.Add(el);

                abs = GeometryConverter.ToAbsolute(((Sensor.Core.RotationElement)element).LineLocation, reference, tracked);
                elem = new Viewer.Drawing.Line(abs.X, abs.Y, abs.Rotation);
                el.ConnectedTeachElement = elem;
                // Marking the arrow as Angle, paired with a Line instead of a RectangleArrow, is
                // what makes ToSensor rebuild a RotationElement rather than an AngleElement.
                el.ConnectionType = Viewer.Services.ConnectionTypes.Angle;
                elem.ConnectedTeachElement = el;
            }
            else if (element.TypeCode == Sensor.Core.PositionElement.PositionTypeCode)
            {
                // Same pattern as the caliper branch, with a single arrow size, direction and
                // offset.
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.PositionElement)element).Location, reference, tracked);
                Sensor.Core.ArrowDirection direction1 = ((Sensor.Core.PositionElement)element).Direction1;
                short offset = ((Sensor.Core.PositionElement)element).Offset;

                elem = new Viewer.Drawing.EdgePosition(
                    abs.X,
                    abs.Y,
                    (Viewer.Services.ArrowDirection)direction1,
                    offset,
                    ((Sensor.Core.PositionElement)element).Size1.Width / 2,
                    ((Sensor.Core.PositionElement)element).Size1.Height / 2,
                    abs.Rotation
                    );
            }
            else if (element.TypeCode == Sensor.Core.MeasureCircleRingSegmentElement.MeasureCircleRingSegmentTypeCode)
            {
                var abs = GeometryConverter.ToAbsolute(((Sensor.Core.MeasureCircleRingSegmentElement)element).Location, reference, tracked);
                // Unlike the other shapes, the width is passed without halving and the height is
                // not passed at all; ToSensor restores both width and height from DeltaX without
                // doubling.
                elem = new Viewer.Drawing.MeasureCircleRingSegment(
                    abs.X,
                    abs.Y,
                    ((Sensor.Core.MeasureCircleRingSegmentElement)element).Size.Width,
                    abs.Rotation,
                    ((Sensor.Core.MeasureCircleRingSegmentElement)element).RingWidth,
                    ((Sensor.Core.MeasureCircleRingSegmentElement)element).SegmentStart,
                    ((Sensor.Core.MeasureCircleRingSegmentElement)element).SegmentEnd,
                    (Viewer.Services.ArrowDirection)((Sensor.Core.MeasureCircleRingSegmentElement)element).Direction
                    );
            }
            else
            {
                // With elem null, nothing more is added, so an unmatched type code gives an empty
                // list.
                elem = null;
            }
            if (elem != null)
            {
                result.Add(elem);
            }

            return result;
        }
        #endregion

        #region ToSensor
        /// <summary>
        /// Checks use the runtime type with is, so the first matching branch wins. Branch order
        /// matters if any of these viewer types derives from another. Unmatched types give an
        /// EmptyElement, so the method does not return null for them.
        /// </summary>
        public static Sensor.Core.GeometryElement ToSensor(Viewer.Services.ITeachElement element, Sensor.Core.Position reference, bool tracked)
        {

            Sensor.Core.GeometryElement result = null;

            if (element is Viewer.Drawing.Ellipse)
            {
                result = new Sensor.Core.EllipseElement();
                // ToRelative on integer positions rounds the result, so a shape moved to a
                // fractional relative spot is stored at the nearest whole coordinate.
                result.Location = GeometryConverter.ToRelative(new Sensor.Core.Position(element.Center.X, element.Center.Y, element.Rotation), reference, tracked);
                result.Size = new System.Drawing.Size(element.DeltaX * 2, element.DeltaY * 2);
            }

            else if (element is Viewer.Drawing.EllipseRingSegment)
            {
                result = new Sensor.Core.EllipseRingSegmentElement();
                ((Sensor.Core.EllipseRingSegmentElement)result).RingWidth = element.Width;
                ((Sensor.Core.EllipseRingSegmentElement)result).SegmentStart = element.Begin;
                ((Sensor.Core.EllipseRingSegmentElement)result).SegmentEnd = element.End;
                // Segment values are copied without change; only the center and rotation are made
                // relative.
                result.Location = GeometryConverter.ToRelative(new Sensor.Core.Position(element.Center.X, element.Center.Y, element.Rotation), reference, tracked);
                result.Size = new System.Drawing.Size(element.DeltaX * 2, element.DeltaY * 2);
            }
            else if (element is Viewer.Drawing.Rectangle)
            {
                result = new Sensor.Core.RectangleElement();
                result.Location = GeometryConverter.ToRelative(new Sensor.Core.Position(element.Center.X, element.Center.Y, element.Rotation), reference, tracked);
                result.Size = new System.Drawing.Size(element.DeltaX * 2, element.DeltaY * 2);
            }

            else if (element is Viewer.Drawing.Polygon)
            {
                // Each point is made relative on its own, and its height and connection type are
                // copied, mirroring the polygon branch of ToViewer.
                result = new Sensor.Core.PolygonElement();
                foreach (Viewer.Services.ObservableList<Viewer.Services.PolygonPoint> polygon in ((Viewer.Drawing.Polygon)element).PolygonGroup)
                {
                    List<Sensor.Core.PolygonPoint> pol = new List<Sensor.Core.PolygonPoint>();
                    foreach (Viewer.Services.PolygonPoint point in polygon)
                    {
                        // Viewer coordinates are narrowed to float before the transform.
                        Sensor.Core.PositionF rel = GeometryConverter.ToRelative(new Sensor.Core.PositionF((float)point.X, (float)point.Y, 0), reference, tracked);
                        Sensor.Core.PolygonPoint poin = new Sensor.Core.PolygonPoint();
                        poin.Connection = (Sensor.Core.PolygonPoint.ConnectionType)point.Connection;
                        poin.Height = point.Height;
                        poin.Point = new System.Drawing.PointF(rel.X, rel.Y);
                        pol.Add(poin);
                    }
                    ((Sensor.Core.PolygonElement)result).Polygons.Add(pol);
                }
                // Location and Size are also taken from the polygon's center and half-extents,
                // although ToViewer rebuilds the polygon from its points alone.
                result.Location = GeometryConverter.ToRelative(new Sensor.Core.Position(element.Center.X, element.Center.Y, element.Rotation), reference, tracked);
                result.Size = new System.Drawing.Size(element.DeltaX * 2, element.DeltaY * 2);
            }
            else if (element is Viewer.Drawing.Caliper)
            {
                // The as cast follows a matching is check, so elem is not null here.
                Viewer.Drawing.Caliper elem = element as Viewer.Drawing.Caliper;
                result = new Sensor.Core.CaliperElement();
                // The caliper is stored by its center; the two arrow sizes are doubled back from
                // their half-extents, and offset and directions are cast back by value.
                result.Location = GeometryConverter.ToRelative(new Sensor.Core.Position(element.Center.X, element.Center.Y, element.Rotation), reference, tracked);
                ((Sensor.Core.CaliperElement)result).Size1 = new System.Drawing.Size(elem.DeltaX1 * 2, elem.DeltaY1 * 2);
                ((Sensor.Core.CaliperElement)result).Size2 = new System.Drawing.Size(elem.DeltaX2 * 2, elem.DeltaY2 * 2);
                ((Sensor.Core.CaliperElement)result).Offset = (short)elem.Offset;
                ((Sensor.Core.CaliperElement)result).Direction1 = (Sensor.Core.ArrowDirection)elem.Direction1;
                ((Sensor.Core.CaliperElement)result).Direction2 = (Sensor.Core.ArrowDirection)elem.Direction2;
            }
            else if (element is Viewer.Drawing.EdgePosition)
            {
                // The edge position is handled like the caliper, with one size, one direction and
                // one offset.
                Viewer.Drawing.EdgePosition elem = element as Viewer.Drawing.EdgePosition;
                result = new Sensor.Core.PositionElement();
                result.Location = GeometryConverter.ToRelative(new Sensor.Core.Position(element.Center.X, element.Center.Y, element.Rotation), reference, tracked);
                ((Sensor.Core.PositionElement)result).Size1 = new System.Drawing.Size(elem.DeltaX1 * 2, elem.DeltaY1 * 2);
                ((Sensor.Core.PositionElement)result).Offset = (short)elem.Offset;
                ((Sensor.Core.PositionElement)result).Direction1 = (Sensor.Core.ArrowDirection)elem.Direction1;
            }
            else if (element is Viewer.Drawing.RectangleArrow || element is Viewer.Drawing.Line || element is Viewer.Drawing.Ray)
            {
                // Either half of a linked pair may be passed in. The half whose own ConnectionType
                // is Angle or Corner is taken as the first arrow, and its partner as the second,
                // so both halves give the same stored element.
                Viewer.Services.ITeachElement conn = element.ConnectedTeachElement;
                Viewer.Services.ITeachElement arrow;
                Viewer.Services.ITeachElement connected;
                Viewer.Services.ConnectionTypes connectiontype;
                if (element.ConnectionType == Viewer.Services.ConnectionTypes.Angle)
                {
                    arrow = element;
                    connected = conn;
                    connectiontype = Viewer.Services.ConnectionTypes.Angle;
                }
                else if (element.ConnectionType == Viewer.Services.ConnectionTypes.Corner)
                {
                    arrow = element;
                    connected = conn;
                    connectiontype = Viewer.Services.ConnectionTypes.Corner;
                }
                else if (conn.ConnectionType == Viewer.Services.ConnectionTypes.Angle)
                {
                    arrow = conn;
                    connected = element;
                    connectiontype = Viewer.Services.ConnectionTypes.Angle;
                }
                else if (conn.ConnectionType == Viewer.Services.ConnectionTypes.Corner)
                {
                    arrow = conn;
                    connected = element;
                    connectiontype = Viewer.Services.ConnectionTypes.Corner;
                }
                else
                {
                    // Reached when neither half carries an Angle or Corner connection type.
                    throw new Exception("Wrong connected Element!");
                }

                // The partner's type decides the stored element: a second RectangleArrow gives an
                // AngleElement or a LocateCornerElement, and a Line or Ray gives a
                // RotationElement.
                if (connected is Viewer.Drawing.RectangleArrow)
                {
                    switch (connectiontype)
                    {
                        case Viewer.Services.ConnectionTypes.Angle:
                            // Location1 and Size1 always come from the marked arrow and Location2
                            // and Size2 from its partner, whichever half was passed in.
                            result = new Sensor.Core.AngleElement();
                            ((Sensor.Core.AngleElement)result).Location1 = GeometryConverter.ToRelative(new Sensor.Core.Position(arrow.Center.X, arrow.Center.Y, arrow.Rotation), reference, tracked);
                            ((Sensor.Core.AngleElement)result).Size1 = new System.Drawing.Size(arrow.DeltaX * 2, arrow.DeltaY * 2);
                            ((Sensor.Core.AngleElement)result).Location2 = GeometryConverter.ToRelative(new Sensor.Core.Position(connected.Center.X, connected.Center.Y, connected.Rotation), reference, tracked);
                            ((Sensor.Core.AngleElement)result).Size2 = new System.Drawing.Size(connected.DeltaX * 2, connected.DeltaY * 2);
                            break;
                        case Viewer.Services.ConnectionTypes.Corner:
                            result = new Sensor.Core.LocateCornerElement();
                            ((Sensor.Core.LocateCornerElement)result).Location1 = GeometryConverter.ToRelative(new Sensor.Core.Position(arrow.Center.X, arrow.Center.Y, arrow.Rotation), reference, tracked);
                            ((Sensor.Core.LocateCornerElement)result).Size1 = new System.Drawing.Size(arrow.DeltaX * 2, arrow.DeltaY * 2);
                            ((Sensor.Core.LocateCornerElement)result).Location2 = GeometryConverter.ToRelative(new Sensor.Core.Position(connected.Center.X, connected.Center.Y, connected.Rotation), reference, tracked);
                            ((Sensor.Core.LocateCornerElement)result).Size2 = new System.Drawing.Size(connected.DeltaX * 2, connected.DeltaY * 2);
                            break;
                    }
                }
                else if (connected is Viewer.Drawing.Line || connected is Viewer.Drawing.Ray)
                {
                    switch (connectiontype)
                    {
                        case Viewer.Services.ConnectionTypes.Angle:
                            // The line keeps only its center and rotation as LineLocation; its
                            // extent is not stored.
                            result = new Sensor.Core.RotationElement();
                            ((Sensor.Core.RotationElement)result).Location = GeometryConverter.ToRelative(new Sensor.Core.Position(arrow.Center.X, arrow.Center.Y, arrow.Rotation), reference, tracked);
                            ((Sensor.Core.RotationElement)result).Size = new System.Drawing.Size(arrow.DeltaX * 2, arrow.DeltaY * 2);
                            ((Sensor.Core.RotationElement)result).LineLocation = GeometryConverter.ToRelative(new Sensor.Core.Position(connected.Center.X, connected.Center.Y, connected.Rotation), reference, tracked);
                            break;
                    }
                }
                else
                {
                    // Thrown when the partner is neither a rectangle arrow nor a line or ray.
                    throw new Exception("Wrong connected Element!");
                }
            }

            else if (element is Viewer.Drawing.MeasureCircleRingSegment)
            {
                // Ring width and segment angles are copied unchanged. The direction goes through
                // short before the enum cast, so only its numeric value is carried.
                result = new Sensor.Core.MeasureCircleRingSegmentElement();
                ((Sensor.Core.MeasureCircleRingSegmentElement)result).RingWidth = element.Width;
                ((Sensor.Core.MeasureCircleRingSegmentElement)result).SegmentStart = element.Begin;
                ((Sensor.Core.MeasureCircleRingSegmentElement)result).SegmentEnd = element.End;
                ((Sensor.Core.MeasureCircleRingSegmentElement)result).Direction = (Sensor.Core.ArrowDirection)(short)element.Direction1;
                result.Location = GeometryConverter.ToRelative(new Sensor.Core.Position(element.Center.X, element.Center.Y, element.Rotation), reference, tracked);
                // Width and height are both set from DeltaX without doubling, matching the
                // unhalved width that ToViewer passes to the viewer.
                result.Size = new System.Drawing.Size(element.DeltaX, element.DeltaX);
            }
            else
            {
                // Viewer elements of any other type are stored as an empty element rather than
                // rejected.
                result = new Sensor.Core.EmptyElement();
            }

            // Tracked sets bit 0 and keeps any other flag bits; untracked clears all flags. For
            // example, flags 4 become 5 when tracked and 0 when untracked.
            if (tracked)
            {
                result.Flags |= 1;
            }
            else
            {
                result.Flags = 0;
            }

            return result;
        }
        #endregion

        #region Transformation
        /// <summary>
        /// Subtracts the reference origin, then rotates by minus the reference angle, so the result
        /// is expressed in the reference's own frame. Example: reference (100, 50, 9000) and
        /// absolute (100, 60, 9000) give _x 0, _y 10 and phi of a quarter turn, so x = 10, y = 0
        /// and rotation 0.
        /// </summary>
        public static Sensor.Core.PositionF ToRelative(Sensor.Core.PositionF absolute, Sensor.Core.Position reference, bool transform)
        {
            Sensor.Core.PositionF result;
            // Without transform, coordinates pass through unchanged, but the rotation is still
            // normalized below.
            if (transform)
            {
                double _x = absolute.X - reference.X;
                double _y = absolute.Y - reference.Y;
                // Rotation is in hundredths of a degree: 9000 gives phi = 9000 * 2π / 36000 = π/2.
                double _phi = ((double)(reference.Rotation) * 2.0d * Math.PI / 36000d);
                double x = Math.Cos(_phi) * _x + Math.Sin(_phi) * _y;
                double y = -1.0 * Math.Sin(_phi) * _x + Math.Cos(_phi) * _y;
                // The angle difference can lie outside one turn, so it is normalized afterwards.
                int rotation = absolute.Rotation - reference.Rotation;

                result = new Sensor.Core.PositionF((float)x, (float)y, rotation);
            }
            else
            {
                result = absolute;
            }
            // Relative rotations are reduced to [-18000, 18000), so a relative turn of 27000 is
            // stored as -9000.
            result.Rotation = AngleToEqual(result.Rotation);
            return result;
        }

        /// <summary>
        /// Integer version: widens to float, converts, then rounds X and Y. Math.Round rounds
        /// halves to the nearest even number, so 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public static Sensor.Core.Position ToRelative(Sensor.Core.Position absolute, Sensor.Core.Position reference, bool transform)
        {
            Sensor.Core.PositionF result = GeometryConverter.ToRelative(new Sensor.Core.PositionF((float)absolute.X, (float)absolute.Y, absolute.Rotation), reference, transform);
            return new Sensor.Core.Position((int)Math.Round(result.X), (int)Math.Round(result.Y), result.Rotation);
        }

        /// <summary>
        /// Inverse of ToRelative: rotates by the reference angle, then adds the reference origin.
        /// With reference (100, 50, 9000), relative (10, 0, 0) gives x = 100 - 1 * 0 = 100 and y =
        /// 50 + 1 * 10 = 60, the point from the ToRelative example.
        /// </summary>
        public static Sensor.Core.PositionF ToAbsolute(Sensor.Core.PositionF relative, Sensor.Core.Position reference, bool transform)
        {
            Sensor.Core.PositionF result;
            if (transform)
            {
                double _phi = ((double)(reference.Rotation) * 2.0d * Math.PI / 36000d);
                double x = reference.X + Math.Cos(_phi) * relative.X - Math.Sin(_phi) * relative.Y;
                double y = reference.Y + Math.Sin(_phi) * relative.X + Math.Cos(_phi) * relative.Y;
                // The sum of two angles can exceed one turn; only negative values are lifted
                // below.
                int rotation = relative.Rotation + reference.Rotation;

                result = new Sensor.Core.PositionF((float)x, (float)y, rotation);
            }
            else
            {
                result = relative;
            }
            // AngleToPositive lifts negatives only, so 30000 + 9000 stays 39000; absolute
            // rotations are not reduced below 36000.
            result.Rotation = AngleToPositive(result.Rotation);

            return result;
        }

        /// <summary>
        /// Integer version of ToAbsolute, rounding X and Y the same way as the integer ToRelative.
        /// </summary>
        public static Sensor.Core.Position ToAbsolute(Sensor.Core.Position relative, Sensor.Core.Position reference, bool transform)
        {
            Sensor.Core.PositionF result = GeometryConverter.ToAbsolute(new Sensor.Core.PositionF((float)relative.X, (float)relative.Y, relative.Rotation), reference, transform);
            return new Sensor.Core.Position((int)Math.Round(result.X), (int)Math.Round(result.Y), result.Rotation);
        }
        #endregion

        #region Angle
        // raise negative angles to [0 ...
        public static int AngleToPositive(int angle)
        {
            // Adds whole turns until the angle is not negative: -100 becomes 35900 and -36100
            // becomes 35900. Positive values are returned unchanged.
            while (angle < 0)
            {
                angle += 36000;
            }
            return angle;
        }

        // reduce to [-18000 ... 18000[
        public static int AngleToEqual(int angle)
        {
            // Subtracts whole turns while the angle is 18000 or more, then adds turns while it is
            // below -18000. For example, 18000 becomes -18000, 27000 becomes -9000, and -27000
            // becomes 9000.
            while (angle >= 18000)
            {
                angle -= 36000;
            }
            while (angle < -18000)
            {
                angle += 36000;
            }
            return angle;
        }
        #endregion
    }
}
