// The stand-in sensor's image and the results it computes from it; see StandInSensor.cs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using Sensor.Core;
using Sensor.IO;
using Sensor.IO.Properties;

namespace SensorStandIn
{
	public partial class StandInSensor
	{
		/// <summary>What one area of the image holds: grey values, and per row y, first x, last x, left and right edge x (-1: none).</summary>
		private class Scan
		{
			public int Count;
			public long Sum;
			public int MaxStep;
			public readonly int[] Histogram = new int[256];
			public readonly List<int[]> Rows = new List<int[]>();
		}

		/// <summary>One part of an area scanned along its arrow: its rows in its own frame, the first edge of each row there and in the image.</summary>
		private class Strip
		{
			public readonly List<LineSegment> Rows = new List<LineSegment>();
			public readonly List<Point> Edges = new List<Point>();
			public readonly List<PointF> Points = new List<PointF>();
		}

		private byte[] scene;
		private Size sceneSize;
		private byte[] image;
		private int width;
		private int height;
		private bool[] marks;

		/// <summary>The scene the camera sees: TestImage.bmp of the working folder, else a generated one.</summary>
		private Size camera()
		{
			if (scene != null) return sceneSize;
			string path = Path.Combine(folder, "TestImage.bmp");
			if (File.Exists(path))
			{
				using (Bitmap file = new Bitmap(path))
				{
					setImage(new ImageTransform(file.Size).Process(file));
				}
			}
			else
			{
				width = 640;
				height = 480;
				image = new byte[width * height];
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						bool block = x >= 260 && x < 380 && y >= 180 && y < 300;
						bool disc = (x - 520) * (x - 520) + (y - 110) * (y - 110) < 50 * 50;
						image[y * width + x] = (byte)(block ? 220 : disc ? 160 : 30 + x / 10);
					}
				}
			}
			scene = image;
			sceneSize = new Size(width, height);
			return sceneSize;
		}

		/// <summary>Takes an image as the current one, converted to 8-bit grey.</summary>
		private void setImage(Bitmap picture)
		{
			Bitmap grey = picture.PixelFormat == PixelFormat.Format8bppIndexed ? picture : new ImageTransform(picture.Size).Process(picture);
			width = grey.Width;
			height = grey.Height;
			image = new byte[width * height];
			BitmapData data = grey.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
			for (int y = 0; y < height; y++) Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + y * data.Stride), image, y * width, width);
			grey.UnlockBits(data);
			marks = null;
		}

		private Bitmap bitmap()
		{
			camera();
			Bitmap picture = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
			BitmapData data = picture.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
			for (int y = 0; y < height; y++) Marshal.Copy(image, y * width, new IntPtr(data.Scan0.ToInt64() + y * data.Stride), width);
			picture.UnlockBits(data);
			return picture;
		}

		/// <summary>The overlay of the last test: the outlines of the tested areas and the edges found.</summary>
		private Value overlayValue()
		{
			camera();
			OverlayValue overlay = new OverlayValue(new Size(width, height));
			BitmapData data = overlay.Image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
			byte[] row = new byte[data.Stride];
			for (int y = 0; y < height; y++)
			{
				Array.Clear(row, 0, row.Length);
				for (int x = 0; marks != null && x < width; x++)
				{
					if (marks[y * width + x]) row[x >> 3] |= (byte)(0x80 >> (x & 7));
				}
				Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + y * data.Stride), row.Length);
			}
			overlay.Image.UnlockBits(data);
			return overlay;
		}

		/// <summary>Captures the scene with the sensor's shutter (the default shutter gives the scene as it is).</summary>
		private void capture()
		{
			camera();
			double gain = (double)integer(root, 0x4030) / integer(root, 0x37);
			width = sceneSize.Width;
			height = sceneSize.Height;
			image = scene.Select(g => (byte)Math.Min(255, Math.Round(g * gain))).ToArray();
			marks = null;
		}

		/// <summary>Sets the program's shutter so that the captured scene has a mean grey value of about 128.</summary>
		private void autoShutter(Node program)
		{
			camera();
			double mean = Math.Max(1, scene.Average(g => (double)g));
			int step = Math.Max(1, integer(root, 0x3C));
			int shutter = (int)Math.Round(integer(root, 0x37) * 128 / mean / step) * step;
			shutter = Math.Max(integer(root, 0x3A), Math.Min(integer(root, 0x38), shutter));
			program.P[0x5010] = new Int32Value(shutter);
			root.P[0x4030] = new Int32Value(shutter);
		}

		#region tests

		/// <summary>
		/// Runs a test of the program (or of one function): captures when capture is enabled, computes
		/// the results and pushes the cycle to the program as the device would: InCycle, image and
		/// overlay, the results, and InCycle cleared.
		/// </summary>
		private void test(Node program, Node only, Link link)
		{
			DomainID target = only == null ? new DomainID(new[] { program.Key }) : new DomainID(new[] { program.Key, only.Key });
			short inCycle = only == null ? (short)0x20 : (short)0x10;
			push(link, target, new KeyValuePair<short, Value>(inCycle, new Int32Value(1)));
			if (integer(root, 0x4010) != 0) capture();
			camera();
			Stopwatch watch = Stopwatch.StartNew();
			marks = new bool[width * height];
			IEnumerable<Node> functions = only != null ? new[] { only } : program.Children.Values.ToArray();
			int result = 0;
			foreach (Node function in functions)
			{
				if (evaluate(function) != 0) result = 1;
			}
			push(link, DomainID.Root, new KeyValuePair<short, Value>(0x4000, get(root, 0x4000)), new KeyValuePair<short, Value>(0x4001, get(root, 0x4001)));
			if (functions.Any(each => each.Kind == 10 || each.Kind == 11 || each.Kind == 14))
			{
				push(link, DomainID.Root, new KeyValuePair<short, Value>(0x5043, get(root, 0x5043)), new KeyValuePair<short, Value>(0x5044, get(root, 0x5044)));
				push(link, new DomainID(new[] { active.Key }), new KeyValuePair<short, Value>(0x5053, get(active, 0x5053)), new KeyValuePair<short, Value>(0x5054, get(active, 0x5054)));
			}
			foreach (Node function in functions)
			{
				List<KeyValuePair<short, Value>> results = function.P.Where(p => p.Key == 0x11 || p.Key == 0x13 || (function.Kind == Universal && p.Key >= 0x60 && p.Key <= 0x64) || (p.Key >= 0x100 && p.Key < 0x200)).ToList();
				if (only != null) results.Add(new KeyValuePair<short, Value>(inCycle, new Int32Value(0)));
				push(link, new DomainID(new[] { program.Key, function.Key }), results.ToArray());
			}
			if (only == null)
			{
				push(link, target, new KeyValuePair<short, Value>(0x21, new Int32Value(result)), new KeyValuePair<short, Value>(0x22, new Int32Value(result)),
					new KeyValuePair<short, Value>(0x23, new Int32Value((int)Math.Max(1, watch.ElapsedMilliseconds))), new KeyValuePair<short, Value>(inCycle, new Int32Value(0)));
			}
		}

		private static void push(Link link, DomainID domain, params KeyValuePair<short, Value>[] values)
		{
			SetPropertiesRequest request = new SetPropertiesRequest(domain);
			request.PropertyValues.AddRange(values);
			enqueue(link, request);
		}

		/// <summary>Computes a function's results from its search area, and returns its result code.</summary>
		private int evaluate(Node function)
		{
			Stopwatch watch = Stopwatch.StartNew();
			int result = 0;
			if (function.Kind != ZeroTracking)
			{
				Scan found = scan(function, 0x5010, marks);
				result = found.Count == 0 ? 3 : measure(function, found);
			}
			put(function, 0x11, result);
			put(function, 0x13, Math.Max(1, watch.ElapsedMilliseconds));
			return result;
		}

		/// <summary>Sets the results of the function from what its area holds; returns the result code.</summary>
		private int measure(Node f, Scan s)
		{
			switch (f.Kind)
			{
				case 1: // PixelCount: pixels between the thresholds.
				{
					int lower = Math.Max(0, integer(f, 0x5101)), upper = Math.Min(255, integer(f, 0x5100));
					int count = s.Histogram.Skip(lower).Take(upper - lower + 1).Sum();
					put(f, 0x100, count);
					put(f, 0x101, count * number(root, 0x5043) * number(root, 0x5044));
					return within(f, count);
				}
				case 2: // BrightnessPercentage: pixels at or above the threshold, in thousandths of a percent.
				{
					double percent = 100000.0 * s.Histogram.Skip(Math.Max(0, integer(f, 0x5100))).Sum() / s.Count;
					put(f, 0x100, percent);
					return within(f, percent);
				}
				case 3: // GrayValueTest: the mean grey value.
					put(f, 0x100, (double)s.Sum / s.Count);
					return within(f, number(f, 0x100));
				case 4:
					return correlate(f);
				case Universal:
					return statistics(f, s);
			}
			return edges(f, s);
		}

		private int within(Node f, double value)
		{
			return value >= integer(f, 0x5110) && value <= integer(f, 0x5111) ? 0 : 1;
		}

		/// <summary>The universal function: mean, deviation, contrast, share between the grey values and pixels to 0x60..0x64.</summary>
		private int statistics(Node f, Scan s)
		{
			double mean = (double)s.Sum / s.Count;
			double deviation = Math.Sqrt(Enumerable.Range(0, 256).Sum(g => s.Histogram[g] * (g - mean) * (g - mean)) / s.Count);
			int lower = (int)Math.Max(0, number(f, 0x5050)), upper = (int)Math.Min(255, number(f, 0x5051));
			double share = 100.0 * s.Histogram.Skip(lower).Take(Math.Max(0, upper - lower + 1)).Sum() / s.Count;
			double[] results = { mean, deviation, Array.FindLastIndex(s.Histogram, c => c > 0) - Array.FindIndex(s.Histogram, c => c > 0), share, s.Count };
			int result = 0;
			for (short i = 0; i < results.Length; i++) put(f, (short)(0x60 + i), results[i]);
			// Parameters 2..9: the minimum and maximum of the first four results.
			for (short i = 0; i < 4; i++)
			{
				double low = number(f, (short)(0x5052 + 2 * i)), high = number(f, (short)(0x5053 + 2 * i));
				if (high > low && (results[i] < low || results[i] > high)) result = 1;
			}
			return result;
		}

		/// <summary>
		/// Searches the search area for the taught pattern by translation (every fourth place and
		/// pixel first, then each place around the best) and reports where it matches best, with its
		/// normalized correlation in thousandths of a percent.
		/// </summary>
		private int correlate(Node f)
		{
			IList<LineSegment> pattern = ((PatternValue)get(f, 0x5150)).Segments;
			Position taught = ((GeometryElementValue)get(f, 0x5151)).Value.Location;
			Func<int, int, bool> inside = contains(((GeometryElementValue)get(f, 0x5010)).Value);
			double match = 0;
			int dx = 0, dy = 0;
			if (pattern.Count > 0)
			{
				int left = pattern.Min(s => s.X), right = pattern.Max(s => s.X + s.Pixels.Length - 1), top = pattern.Min(s => s.Y), bottom = pattern.Max(s => s.Y);
				Func<int, int, bool> fits = (x, y) => left + x >= 0 && right + x < width && top + y >= 0 && bottom + y < height &&
					inside(left + x, top + y) && inside(right + x, top + y) && inside(left + x, bottom + y) && inside(right + x, bottom + y);
				match = -1;
				// Every fourth place (the taught one among them) with every fourth pixel, then each place around the best.
				for (int step = 4; step > 0; step -= 3)
				{
					int x0 = step == 4 ? left % 4 - left : dx - 3, x1 = step == 4 ? width - 1 - right : dx + 3;
					int y0 = step == 4 ? top % 4 - top : dy - 3, y1 = step == 4 ? height - 1 - bottom : dy + 3;
					for (int y = y0; y <= y1; y += step)
					{
						for (int x = x0; x <= x1; x += step)
						{
							if (!fits(x, y)) continue;
							double score = similarity(pattern, x, y, step);
							if (score > match) { match = score; dx = x; dy = y; }
						}
					}
				}
				match = Math.Max(0, match);
			}
			Position found = new Position(taught.X + dx, taught.Y + dy, 0);
			put(f, 0x100, match * 1000);
			f.P[0x101] = f.P[0x10A] = new PositionValue(found);
			put(f, 0x103, found.X * number(root, 0x5043));
			put(f, 0x104, found.Y * number(root, 0x5044));
			put(f, 0x105, 0);
			return match * 1000 >= integer(f, 0x5105) ? 0 : 1;
		}

		/// <summary>The normalized correlation in percent of the pattern moved by x, y with the image (every step-th row and pixel).</summary>
		private double similarity(IList<LineSegment> pattern, int x, int y, int step)
		{
			double n = 0, sp = 0, sq = 0, spp = 0, sqq = 0, spq = 0;
			for (int row = 0; row < pattern.Count; row += step)
			{
				LineSegment segment = pattern[row];
				for (int i = 0; i < segment.Pixels.Length; i += step)
				{
					double p = segment.Pixels[i], q = image[(segment.Y + y) * width + segment.X + i + x];
					n++;
					sp += p;
					sq += q;
					spp += p * p;
					sqq += q * q;
					spq += p * q;
				}
			}
			double spread = (n * spp - sp * sp) * (n * sqq - sq * sq);
			return spread > 0 ? 100 * (n * spq - sp * sq) / Math.Sqrt(spread) : 0;
		}

		/// <summary>The edge functions: distances, lines and circles from the edges found row by row.</summary>
		private int edges(Node f, Scan s)
		{
			int[][] left = s.Rows.Where(r => r[3] >= 0).ToArray(), both = left.Where(r => r[4] >= 0).ToArray();
			double percent = s.Rows.Count == 0 ? 0 : 100000.0 * left.Length / s.Rows.Count;
			put(f, 0x103, percent);
			if (left.Length == 0) return (int)0x100;
			double[] widths = both.Select(r => (double)(r[4] - r[3])).ToArray();
			double[] offsets = left.Select(r => (double)(r[3] - r[1])).ToArray();
			// The line through the left edges: x = a·y + b, its angle in degrees from the vertical.
			double ym = left.Average(r => r[0]), xm = left.Average(r => r[3]);
			double syy = left.Sum(r => (r[0] - ym) * (r[0] - ym)), sxy = left.Sum(r => (r[0] - ym) * (r[3] - xm));
			double angle = syy == 0 ? 0 : Math.Atan(sxy / syy) * 180 / Math.PI;
			Value line = new LineValue(new Position((int)xm, (int)ym, (int)Math.Round(9000 - angle * 100)));
			int result = 0;
			switch (f.Kind)
			{
				case 5: // Caliper
				case 10: // CalibrationCaliper
					if (widths.Length == 0) return 0x101;
					f.P[0x105] = line;
					f.P[0x106] = lineValue(fit(both.Select(r => new PointF(r[4], r[0])).ToList()));
					f.P[0x107] = point(left.First(r => r[3] == left.Min(m => m[3])), 3);
					f.P[0x108] = point(left.First(r => r[3] == left.Max(m => m[3])), 3);
					if (f.Kind == 10) return calibrate(f, widths.Average());
					f.P[0x109] = point(both.First(r => r[4] == both.Min(m => m[4])), 4);
					f.P[0x10A] = point(both.First(r => r[4] == both.Max(m => m[4])), 4);
					result = range(f, widths, 0x5160, 0x5161);
					break;
				case 8: // EdgePosition
					f.P[0x107] = point(left.First(), 3);
					f.P[0x108] = point(left.Last(), 3);
					result = range(f, offsets, 0x5150, 0x5151);
					break;
				case 11: // CalibrationEdgePosition
					f.P[0x107] = point(left.First(), 3);
					return calibrate(f, offsets.Average());
				case 6: // Angle: the angle between the edge lines of its legs, seen from where they cross.
				case 9: // EdgeRotation
				{
					PointF crossing;
					int code = f.Kind == 6 ? cross(f, out crossing, out angle) : 0;
					if (code != 0) return code;
					if (f.Kind == 9) f.P[0x105] = line;
					put(f, 0x100, angle);
					result = number(f, 0x5161) > number(f, 0x5160) && (angle < number(f, 0x5160) || angle > number(f, 0x5161)) ? 1 : 0;
					break;
				}
				case 7: // Corner: where the edge lines of its two regions cross, and the angle between them.
				{
					PointF corner;
					int code = cross(f, out corner, out angle);
					if (code != 0) return code;
					put(f, 0x100, corner.X);
					put(f, 0x101, corner.Y);
					put(f, 0x102, angle);
					f.P[0x10A] = new PositionValue(new Position((int)Math.Round(corner.X), (int)Math.Round(corner.Y), (int)Math.Round(angle * 100)));
					break;
				}
				default: // MeasureCircle, CalibrationCircle, LocateCircle: the circle between the edges.
				{
					if (widths.Length == 0) return 0x101;
					int cx = (int)both.Average(r => (r[3] + r[4]) / 2.0), cy = (int)both.Average(r => r[0]), radius = (int)(widths.Max() / 2);
					f.P[0x105] = new CircleValue(new Circle(cx, cy, radius));
					if (f.Kind == 14) return calibrate(f, widths.Max() / 2);
					if (f.Kind == 15)
					{
						put(f, 0x100, cx);
						put(f, 0x101, cy);
						f.P[0x10A] = new PositionValue(new Position(cx, cy, 0));
						break;
					}
					double[] radii = widths.Select(w => w / 2).ToArray();
					put(f, 0x104, radius * number(root, 0x5043));
					f.P[0x107] = point(both.First(r => r[4] - r[3] == widths.Min()), 3);
					f.P[0x108] = point(both.First(r => r[4] - r[3] == widths.Max()), 3);
					result = range(f, radii, 0x5160, 0x5161);
					break;
				}
			}
			return percent < integer(f, 0x5124) ? 0x102 : result;
		}

		/// <summary>
		/// Fits the edge line of each of the two parts of an angle or corner area from the part's own
		/// edges and sets them, each pointing from where they cross to its part; gives the crossing
		/// and the angle between them, and returns the result code.
		/// </summary>
		private int cross(Node f, out PointF crossing, out double between)
		{
			crossing = PointF.Empty;
			between = 0;
			List<Strip> parts = strips(f, ((GeometryElementValue)get(f, 0x5010)).Value);
			if (parts.Count < 2 || parts.Any(p => p.Points.Count == 0)) return 0x100;
			double[] a = fit(parts[0].Points), b = fit(parts[1].Points);
			double det = Math.Cos(a[2]) * Math.Sin(b[2]) - Math.Sin(a[2]) * Math.Cos(b[2]);
			if (Math.Abs(det) < 1e-6) return 0x101;
			double s = ((b[0] - a[0]) * Math.Sin(b[2]) - (b[1] - a[1]) * Math.Cos(b[2])) / det;
			crossing = new PointF((float)(a[0] + s * Math.Cos(a[2])), (float)(a[1] + s * Math.Sin(a[2])));
			foreach (double[] line in new[] { a, b })
			{
				if ((line[0] - crossing.X) * Math.Cos(line[2]) + (line[1] - crossing.Y) * Math.Sin(line[2]) < 0) line[2] += Math.PI;
			}
			f.P[0x105] = lineValue(a);
			f.P[0x106] = lineValue(b);
			between = Math.Abs(Math.IEEERemainder(a[2] - b[2], 2 * Math.PI)) * 180 / Math.PI;
			return 0;
		}

		/// <summary>The line through the points (least squares across it): x and y of their centre and its direction in radians.</summary>
		private static double[] fit(ICollection<PointF> points)
		{
			double xm = points.Average(p => p.X), ym = points.Average(p => p.Y);
			double sxx = points.Sum(p => (p.X - xm) * (p.X - xm)), syy = points.Sum(p => (p.Y - ym) * (p.Y - ym)), sxy = points.Sum(p => (p.X - xm) * (p.Y - ym));
			return new[] { xm, ym, sxx + syy == 0 ? Math.PI / 2 : Math.Atan2(2 * sxy, sxx - syy) / 2 };
		}

		private static Value lineValue(double[] line)
		{
			return new LineValue(new Position((int)Math.Round(line[0]), (int)Math.Round(line[1]), (int)Math.Round(line[2] * 18000 / Math.PI)));
		}

		private static Value point(int[] row, int column)
		{
			return new PointValue(new Point(row[column], row[0]));
		}

		/// <summary>Mean, minimum and maximum distance (in mm, by the calibration) to 0x100..0x102; bad when the mean leaves a range that is set.</summary>
		private int range(Node f, double[] values, short minimum, short maximum)
		{
			values = values.Select(v => v * number(root, 0x5043)).ToArray();
			put(f, 0x100, values.Average());
			put(f, 0x101, values.Min());
			put(f, 0x102, values.Max());
			double low = number(f, minimum), high = number(f, maximum);
			return high > low && (values.Average() < low || values.Average() > high) ? 1 : 0;
		}

		/// <summary>
		/// The pixel size that maps the measured length to the target length of the calibration
		/// function; it becomes the sensor's calibration and the active program's recommended one, as
		/// the field of view sets them.
		/// </summary>
		private int calibrate(Node f, double measured)
		{
			double target = number(f, 0x5160);
			put(f, 0x102, measured);
			put(f, 0x100, measured > 0 ? target / measured : 0);
			put(f, 0x101, measured > 0 ? target / measured : 0);
			if (target <= 0 || measured <= 0) return 4;
			root.P[0x5043] = root.P[0x5044] = active.P[0x5053] = active.P[0x5054] = new DoubleValue(target / measured);
			return 0;
		}

		/// <summary>Looks at the pixels of an area of the function; marks its outline and edges when asked.</summary>
		private Scan scan(Node f, short areaKey, bool[] mark)
		{
			camera();
			GeometryElement area = ((GeometryElementValue)get(f, areaKey)).Value;
			Func<int, int, bool> inside = contains(area);
			int threshold = Math.Max(1, integer(f, 0x5121)), transition = integer(f, 0x5122);
			Scan result = new Scan();
			for (int y = 0; y < height; y++)
			{
				int first = -1, last = -1;
				for (int x = 0; x < width; x++)
				{
					if (!inside(x, y)) continue;
					if (first < 0) first = x;
					last = x;
					byte g = image[y * width + x];
					result.Count++;
					result.Sum += g;
					result.Histogram[g]++;
				}
				if (first < 0) continue;
				int leftEdge = -1, rightEdge = -1;
				for (int x = first; x < last; x++)
				{
					int step = image[y * width + x + 1] - image[y * width + x];
					result.MaxStep = Math.Max(result.MaxStep, Math.Abs(step));
					if (leftEdge < 0 && isEdge(step, threshold, transition)) leftEdge = x;
					if (isEdge(-step, threshold, transition)) rightEdge = x + 1;
				}
				result.Rows.Add(new[] { y, first, last, leftEdge, rightEdge });
				if (mark == null) continue;
				foreach (int x in new[] { first, last, leftEdge, rightEdge }.Where(x => x >= 0)) mark[y * width + x] = true;
			}
			if (mark != null && result.Rows.Count > 0)
			{
				foreach (int[] row in new[] { result.Rows[0], result.Rows[result.Rows.Count - 1] })
				{
					for (int x = row[1]; x <= row[2]; x++) mark[row[0] * width + x] = true;
				}
			}
			return result;
		}

		private static bool isEdge(int step, int threshold, int transition)
		{
			return transition > 0 ? step >= threshold : transition < 0 ? -step >= threshold : Math.Abs(step) >= threshold;
		}

		/// <summary>Whether a pixel lies in the area: polygons, rotated ellipses and rings, else rotated rectangles.</summary>
		private static Func<int, int, bool> contains(GeometryElement area)
		{
			PolygonElement polygon = area as PolygonElement;
			if (polygon != null) return (x, y) => polygon.Polygons.Count(p => inPolygon(p, x, y)) % 2 == 1;
			MeasureCircleRingSegmentElement ring = area as MeasureCircleRingSegmentElement;
			if (ring != null)
			{
				double radius = ring.Size.Width + ring.RingWidth / 2.0;
				return (x, y) => (x - ring.Location.X) * (x - ring.Location.X) + (y - ring.Location.Y) * (y - ring.Location.Y) <= radius * radius;
			}
			// The elements made of arrows or legs cover the rectangles of these.
			CaliperElement caliper = area as CaliperElement;
			PositionElement position = area as PositionElement;
			AngleElement angle = area as AngleElement;
			LocateCornerElement corner = area as LocateCornerElement;
			Func<int, int, bool>[] parts =
				caliper != null ? new[] { box(caliper.Location, new Size(2 * caliper.Offset + caliper.Size1.Width, Math.Max(caliper.Size1.Height, caliper.Size2.Height)), false) } :
				position != null ? new[] { box(new Position(position.Location.X + position.Offset, position.Location.Y, position.Location.Rotation), position.Size1, false) } :
				angle != null ? new[] { box(angle.Location1, angle.Size1, false), box(angle.Location2, angle.Size2, false) } :
				corner != null ? new[] { box(corner.Location1, corner.Size1, false), box(corner.Location2, corner.Size2, false) } :
				new[] { box(area.Location, area.Size, area.TypeCode == EllipseElement.EllipseTypeCode || area.TypeCode == EllipseRingSegmentElement.EllipseRingSegmentTypeCode) };
			return (x, y) => parts.Any(part => part(x, y));
		}

		private static Func<int, int, bool> box(Position location, Size size, bool round)
		{
			double angle = location.Rotation * Math.PI / 18000, cos = Math.Cos(angle), sin = Math.Sin(angle);
			double a = size.Width / 2.0, b = size.Height / 2.0;
			return delegate(int x, int y)
			{
				double u = (x - location.X) * cos + (y - location.Y) * sin, v = (y - location.Y) * cos - (x - location.X) * sin;
				return round ? u * u / (a * a) + v * v / (b * b) <= 1 : Math.Abs(u) <= a && Math.Abs(v) <= b;
			};
		}

		private static bool inPolygon(List<PolygonPoint> points, int x, int y)
		{
			bool inside = false;
			for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
			{
				PointF p = points[i].Point, q = points[j].Point;
				if ((p.Y > y) != (q.Y > y) && x < (q.X - p.X) * (y - p.Y) / (q.Y - p.Y) + p.X) inside = !inside;
			}
			return inside;
		}

		#endregion tests

		#region teach, parameters, preview

		/// <summary>Takes the pixels of the teach area as the pattern.</summary>
		private int teach(Node f)
		{
			Scan area = scan(f, 0x5151, null);
			if (area.Count == 0) return (int)TeachResponse.ErrorCodes.TeachAreaOutOfImage;
			if (area.Count > integer(root, 0x36)) return (int)TeachResponse.ErrorCodes.PatternSizeTooLarge;
			List<LineSegment> segments = area.Rows.Select(r => segment(r)).ToList();
			MemoryStream data = new MemoryStream();
			BinaryWriter writer = new PacketWriter(data);
			writer.Write(PatternValue.PatternTypeCode);
			writer.Write(12 + segments.Sum(s => 12 + s.Pixels.Length));
			writer.Write((int)PatternFormat.LineSegments8Bpp);
			writer.Write(segments.Count);
			writer.Write(area.Count);
			foreach (LineSegment each in segments) each.WriteThrough(writer);
			data.Position = 0;
			f.P[0x5150] = f.P[0x210] = f.P[0x211] = Value.ReadThrough(new PacketReader(data));
			return 0;
		}

		private LineSegment segment(int[] row)
		{
			byte[] pixels = new byte[row[2] - row[1] + 1];
			Array.Copy(image, row[0] * width + row[1], pixels, 0, pixels.Length);
			return new LineSegment(row[1], row[0], pixels);
		}

		/// <summary>Sets the nominal range around the current result, or the edge threshold to half the strongest step.</summary>
		private Response determineParameters(Node f)
		{
			Scan area = scan(f, 0x5010, null);
			DetermineParametersResponse response = new DetermineParametersResponse();
			if (area.Count > 0 && f.Kind <= 3)
			{
				measure(f, area);
				double value = number(f, 0x100), margin = f.Kind == 1 ? Math.Max(1, value / 10) : f.Kind == 2 ? 10000 : 10;
				put(f, 0x5110, Math.Max(0, value - margin));
				put(f, 0x5111, f.Kind == 2 ? Math.Min(100000, value + margin) : value + margin);
				response.Affected = new List<short> { 0x5110, 0x5111 };
			}
			else if (area.Count > 0 && f.Kind > 4 && f.Kind != Universal)
			{
				put(f, 0x5121, Math.Max(1, area.MaxStep / 2));
				response.Affected = new List<short> { 0x5121 };
			}
			return response;
		}

		/// <summary>One sample for each part of the search area scanned on its own: its rows, the first edge of each row as used points, none filtered.</summary>
		private Response preview(Node f)
		{
			GeometryElement area = ((GeometryElementValue)get(f, 0x5010)).Value;
			List<Strip> samples = area is MeasureCircleRingSegmentElement ? new List<Strip> { ring(f, (MeasureCircleRingSegmentElement)area) } : strips(f, area);
			int result = integer(f, 0x11);
			DeterminePreviewResponse response = new DeterminePreviewResponse();
			response.SegmentsArray = samples.Select(sample => sample.Rows).ToArray();
			response.UsedEdgepointsArray = samples.Select(sample => sample.Edges).ToArray();
			response.FilteredEdgepointsArray = samples.Select(sample => new List<Point>()).ToArray();
			response.FunctionErrorCodeArray = samples.Select(sample => result).ToArray();
			return response;
		}

		/// <summary>
		/// The parts of an area that are scanned each on its own: the arrows of a caliper, the legs of
		/// an angle, the regions of a corner, else the area's rectangle; each along its arrow, the
		/// direction by which the program turns its preview.
		/// </summary>
		private List<Strip> strips(Node f, GeometryElement area)
		{
			int[] turns = area.AngleArray(new Position(0, 0, 0), false);
			CaliperElement caliper = area as CaliperElement;
			AngleElement angle = area as AngleElement;
			LocateCornerElement corner = area as LocateCornerElement;
			PositionElement position = area as PositionElement;
			if (caliper != null)
			{
				double rotation = caliper.Location.Rotation * Math.PI / 18000;
				int dx = (int)Math.Round(caliper.Offset * Math.Cos(rotation)), dy = (int)Math.Round(caliper.Offset * Math.Sin(rotation));
				return new List<Strip> { strip(f, new Point(caliper.Location.X - dx, caliper.Location.Y - dy), caliper.Size1, turns[0]), strip(f, new Point(caliper.Location.X + dx, caliper.Location.Y + dy), caliper.Size2, turns[1]) };
			}
			if (angle != null) return new List<Strip> { strip(f, angle.Location1.Point, angle.Size1, turns[0]), strip(f, angle.Location2.Point, angle.Size2, turns[1]) };
			if (corner != null) return new List<Strip> { strip(f, corner.Location1.Point, corner.Size1, turns[0]), strip(f, corner.Location2.Point, corner.Size2, turns[1]) };
			return new List<Strip> { strip(f, area.Location.Point, position != null ? position.Size1 : area.Size, turns[0]) };
		}

		/// <summary>
		/// Scans a rectangle turned by the angle (hundredths of a degree) row by row along its turned
		/// x axis, with the pixels outside the image taken from its border.
		/// </summary>
		private Strip strip(Node f, Point centre, Size size, int turn)
		{
			double angle = turn * Math.PI / 18000, cos = Math.Cos(angle), sin = Math.Sin(angle);
			int threshold = Math.Max(1, integer(f, 0x5121)), transition = integer(f, 0x5122);
			Strip result = new Strip();
			for (int v = 0; v < size.Height; v++)
			{
				byte[] pixels = new byte[Math.Max(1, size.Width)];
				double dv = v - (size.Height - 1) / 2.0;
				int edge = -1;
				for (int u = 0; u < pixels.Length; u++)
				{
					double du = u - (pixels.Length - 1) / 2.0;
					pixels[u] = pixel(centre.X + du * cos - dv * sin, centre.Y + du * sin + dv * cos);
					if (edge < 0 && u > 0 && isEdge(pixels[u] - pixels[u - 1], threshold, transition)) edge = u;
				}
				result.Rows.Add(new LineSegment(0, v, pixels));
				if (edge < 0) continue;
				double de = edge - 0.5 - (pixels.Length - 1) / 2.0;
				result.Edges.Add(new Point(edge, v));
				result.Points.Add(new PointF((float)(centre.X + de * cos - dv * sin), (float)(centre.Y + de * sin + dv * cos)));
			}
			return result;
		}

		/// <summary>The pixel nearest to x, y; outside the image the nearest one of its border.</summary>
		private byte pixel(double x, double y)
		{
			return image[Math.Max(0, Math.Min(height - 1, (int)Math.Round(y))) * width + Math.Max(0, Math.Min(width - 1, (int)Math.Round(x)))];
		}

		/// <summary>
		/// Scans a ring segment along its rays, one row a step along its outer circle as the program
		/// unrolls it: from the outer circle inwards, or from the inner one outwards; the edges in the image.
		/// </summary>
		private Strip ring(Node f, MeasureCircleRingSegmentElement area)
		{
			int threshold = Math.Max(1, integer(f, 0x5121)), transition = integer(f, 0x5122), radius = area.Size.Width;
			Func<int, double> radians = a => Math.IEEERemainder((a + area.Location.Rotation) * Math.PI / 18000, 2 * Math.PI);
			double start = radians(area.SegmentStart), end = radians(area.SegmentEnd);
			while (end <= start) end += 2 * Math.PI;
			List<Point> steps = new List<Point>();
			for (double a = start; a <= end; a += 0.25 / Math.Max(1, radius))
			{
				Point step = new Point((int)Math.Round(area.Location.X + radius * Math.Cos(a)), (int)Math.Round(area.Location.Y + radius * Math.Sin(a)));
				if (steps.Count == 0 || steps[steps.Count - 1] != step) steps.Add(step);
			}
			Strip result = new Strip();
			for (int i = 0; i < steps.Count; i++)
			{
				double a = Math.Atan2(steps[i].Y - area.Location.Y, steps[i].X - area.Location.X);
				byte[] pixels = new byte[area.RingWidth + 1];
				int edge = -1;
				for (int k = 0; k < pixels.Length; k++)
				{
					int r = area.Direction == ArrowDirection.outsideToInside ? radius - k : radius - area.RingWidth + k;
					pixels[k] = pixel(area.Location.X + r * Math.Cos(a), area.Location.Y + r * Math.Sin(a));
					if (edge < 0 && k > 0 && isEdge(pixels[k] - pixels[k - 1], threshold, transition)) edge = r;
				}
				result.Rows.Add(new LineSegment(0, i, pixels));
				if (edge >= 0) result.Edges.Add(new Point((int)Math.Round(area.Location.X + edge * Math.Cos(a)), (int)Math.Round(area.Location.Y + edge * Math.Sin(a))));
			}
			return result;
		}

		#endregion teach, parameters, preview
	}
}
