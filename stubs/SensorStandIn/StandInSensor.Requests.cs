// The stand-in sensor's state (root, programs, functions, users, IP settings) and its answers to the
// requests of the protocol; see StandInSensor.cs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

using Sensor.Core;
using Sensor.IO;
using Sensor.IO.Properties;

namespace SensorStandIn
{
	public partial class StandInSensor
	{
		/// <summary>A domain of the device: the root (kind -1), a program (kind 0) or a function (kind = its type code).</summary>
		private class Node
		{
			public short Key;
			public readonly int Kind;
			public readonly Dictionary<short, Value> P = new Dictionary<short, Value>();
			public readonly SortedDictionary<short, Node> Children = new SortedDictionary<short, Node>();

			public Node(short key, int kind)
			{
				Key = key;
				Kind = kind;
			}
		}

		private class User
		{
			public short Id;
			public short Level;
			public string Name;
			public byte[] Salt;
			public byte[] Hash;
		}

		// The value type of the properties that the model declares, by kind (-2: every function):
		// "kinds key:type ..." with hexadecimal keys. Keys not listed hold an Int32Value.
		private static readonly Dictionary<int, Dictionary<short, int>> types = table(
			"-1 0:2 11:2 12:12 22:2 63:18 3000:3 3001:4 5030:2 10:2 32:3 33:3 34:3 39:3 3B:3 41:3 42:3 43:3 4A:3 4B:4 51:3 70:3 71:17 90:3 A0:2 102:3 103:4 104:17 4000:5 4001:6 5043:11 5044:11 5057:2 5070:4 5190:2",
			"0 1010:3 1011:3 3000:3 3001:2 3005:3 4000:2 5031:3 5032:3 5040:8 5053:11 5054:11 5070:17",
			"-2 5000:2 5010:9 5040:3",
			"1 101:10",
			"4 101:8 103:10 104:10 105:10 10A:8 210:7 211:7 5150:7 5151:9",
			"5 100:11 101:11 102:11 105:14 106:14 107:13 108:13 109:13 10A:13 5160:11 5161:11",
			"6 100:11 105:14 106:14 5160:11 5161:11",
			"7 100:11 101:11 102:11 105:14 106:14 10A:8",
			"8 100:11 101:11 102:11 107:13 108:13 5150:11 5151:11",
			"9 100:11 105:14 5160:11 5161:11",
			"10 100:11 101:11 102:11 105:14 106:14 107:13 108:13 5160:11",
			"11 100:11 101:11 102:11 107:13 5160:11",
			"13 101:11 102:11 104:11 105:16 107:13 108:13 5160:11 5161:11",
			"14 100:11 101:11 102:11 105:16 5160:11",
			"15 100:11 101:11 105:16 10A:8",
			"5,6,7,8,9,10,11,13,14,15 5137:11",
			"2045 50:4 51:4 60:11 61:11 62:11 63:11 64:11 5050:11 5051:11 5052:11 5053:11 5054:11 5055:11 5056:11 5057:11 5058:11 5059:11");

		// Initial Int32 values, same layout: capacities, shutter range, I/O counts (one sort output, one
		// analog output of 0..10000 in 1000 steps, a keypad, output 1 as a possible lighting output, 8
		// Sercos modules at most), a ready pulse of 1 ms (in µs), process communication deactivated
		// (-1/-1), IP settings (127.0.0.1/255.0.0.0, static), RS232 at 9600 baud, image transfer, and the
		// parameters of new programs (two types: no type and type 1) and functions (percentages in
		// thousandths, a measurement type that their editors offer).
		private static readonly Dictionary<int, Dictionary<short, int>> defaults = table(
			"-1 1:1 4:1 6:1 8:10000 9:1000 A:1 23:1 24:1 30:10 31:16 35:64 36:65536 37:1000 38:10000 3A:10 3C:10 3D:8 3E:32 3F:1 40:1 50:1 7B:8 80:1 81:1 E0:2 E1:4 E3:1 E5:1 4008:1 4010:1 4012:1 4021:-1 4030:1000 4050:3 4051:2130706433 4052:-16777216 52:2130706433 53:-16777216 5021:1000 5052:9600 5053:-1 5054:-1 5060:1 51A1:1",
			"0 5010:1000 5030:2",
			"-2 2:1 1001:1 5030:1",
			"1 5100:255 5101:128 5111:307200",
			"2 5100:128 5111:100000",
			"3 5111:255",
			"4 5105:70000",
			"5,6,7,8,9,10,11,13,14,15 200:10 5120:1 5121:30 5122:1 5124:50000",
			"8 5140:2",
			"11,14 5150:2",
			"13 5150:4");

		// The default area of a new function by the element type it needs: Int16 type, flags, fields.
		private static readonly Dictionary<int, short[]> areas = new Dictionary<int, short[]>
		{
			{ 1, new short[] { 1, 0, 320, 240, 200, 150, 0 } },
			{ 5, new short[] { 5, 0, 320, 240, 0, 60, 40, 120, -1, 40, 120, -1 } },
			{ 6, new short[] { 6, 0, 250, 240, 60, 150, 0, 390, 240, 60, 150, 9000 } },
			{ 7, new short[] { 7, 0, 320, 240, 0, 0, 200, 100, 0 } },
			{ 8, new short[] { 8, 0, 320, 240, 200, 100, 0, 320, 240, 0 } },
			{ 9, new short[] { 9, 0, 320, 240, 70, 0, 40, -18000, 17999, 0 } },
			{ 10, new short[] { 10, 0, 250, 240, 60, 150, 0, 320, 170, 60, 150, 9000 } },
			{ 11, new short[] { 11, 0 } },
		};

		// The element type of the search area of each function type (rectangle for the others).
		private static readonly Dictionary<int, int> areaOf = new Dictionary<int, int>
		{
			{ 5, 5 }, { 10, 5 }, { 6, 6 }, { 7, 10 }, { 8, 7 }, { 11, 7 }, { 9, 8 }, { 13, 9 }, { 14, 9 }, { 15, 9 }, { ZeroTracking, 11 }
		};

		private const int ZeroTracking = 2047;
		private const int Universal = 2045;

		// The one universal function type: grey statistics of the search area, each result checked
		// against a range of two parameters once the range is set (maximum above minimum).
		private static readonly string[] parameterNames =
		{
			"Lower grey value", "Upper grey value", "Minimum mean", "Maximum mean", "Minimum deviation",
			"Maximum deviation", "Minimum contrast", "Maximum contrast", "Minimum share %", "Maximum share %"
		};
		private static readonly string[] resultNames = { "Mean", "Deviation", "Contrast", "Share %", "Pixels" };
		private const short CalibrationProgramKey = -2;

		private Node root;
		private Node active;
		private Node calibration;
		private SortedDictionary<short, Node> saved;
		private Dictionary<short, int> plcIds;
		private List<User> users;
		private Link caller;
		private bool rebootOnDisconnect;
		private int pendingUpdate = -1;
		private readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

		/// <summary>Builds the state a new device has: settings, one saved program, users without passwords.</summary>
		private void resetToFactorySettings()
		{
			root = newNode(0, -1);
			root.P[0] = new StringValue("Vision sensor stand-in");
			root.P[0x11] = new StringValue("SI-" + (guid & 0xFFFFFF).ToString("X6"));
			root.P[0x12] = new Int64Value(guid);
			root.P[0x20] = new Int32Value(firmwareVersion);
			root.P[0x21] = new Int32Value(requiredGuiVersion);
			root.P[0x22] = new StringValue("stand-in");
			root.P[0x5030] = new StringValue(deviceName);
			int[] functions = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 13, 15 }, tracking = { 4, 7, 15 }, calibrations = { 10, 11, 14 };
			root.P[0x32] = new Int32ArrayValue(functions);
			root.P[0x33] = new Int32ArrayValue(functions.Select(f => 1).ToArray());
			root.P[0x39] = new Int32ArrayValue(tracking);
			root.P[0x41] = new Int32ArrayValue(tracking.Select(f => 1).ToArray());
			root.P[0x42] = new Int32ArrayValue(calibrations);
			root.P[0x43] = new Int32ArrayValue(calibrations.Select(f => 1).ToArray());
			root.P[0x4A] = new Int32ArrayValue(new[] { Universal });
			root.P[0x4B] = new StringArrayValue(new[] { "Grey statistics" });
			root.P[0x51] = new Int32ArrayValue(new[] { 1, 2, 3 });
			// Interface and protocol pairs; Unknown/Unknown lets the program switch the process communication off.
			root.P[0x71] = new Int32TupleArrayValue(new[,]
			{
				{ -1, -1 }, { 1, 1 }, { 1, 2 }, { 1, 3 }, { 1, 6 }, { 1, 7 }, { 2, 1 }, { 2, 3 }, { 2, 6 }, { 2, 7 }, { 2, 10 },
				{ 3, 6 }, { 3, 7 }, { 4, 6 }, { 4, 7 }, { 5, 5 }, { 6, 8 }, { 7, 9 }, { 8, 6 }, { 8, 7 }
			});
			root.P[0x3B] = new Int32ArrayValue(new[] { 9600, 19200, 38400, 57600, 115200 });
			root.P[0x90] = new Int32ArrayValue(new[] { 1 });
			root.P[0x5043] = new DoubleValue(1.0);
			root.P[0x5044] = new DoubleValue(1.0);
			root.P[0x5000] = new Int32Value(1);

			saved = new SortedDictionary<short, Node>();
			plcIds = new Dictionary<short, int>();
			saved[1] = newProgram(1, "Program 1");
			plcIds[1] = 1;
			active = copy(saved[1]);
			calibration = newProgram(CalibrationProgramKey, "Calibration");

			users = new List<User>();
			string[] names = { "Guest", "Operator", "Setter", "Administrator" };
			short[] levels = { 10, 20, 30, 100 };
			for (int i = 0; i < names.Length; i++)
			{
				User user = new User { Id = (short)(i + 1), Level = levels[i], Name = names[i], Salt = new byte[16] };
				random.GetBytes(user.Salt);
				users.Add(user);
			}
		}

		private static Node newNode(short key, int kind)
		{
			Node node = new Node(key, kind);
			foreach (int each in new[] { kind, kind > 0 ? -2 : kind })
			{
				Dictionary<short, int> values;
				if (!defaults.TryGetValue(each, out values)) continue;
				foreach (KeyValuePair<short, int> value in values) node.P[value.Key] = new Int32Value(value.Value);
			}
			return node;
		}

		private Node newProgram(short key, string name)
		{
			Node program = newNode(key, 0);
			program.P[0x4000] = new StringValue(name);
			program.P[0x1001] = new Int32Value(firmwareVersion);
			// The sensor's calibration is its recommended one, as in a program saved by the program.
			program.P[0x5053] = root.P[0x5043];
			program.P[0x5054] = root.P[0x5044];
			program.Children[0] = newFunction(0, ZeroTracking, "Tracking");
			return program;
		}

		private static Node newFunction(short key, int type, string name)
		{
			Node function = newNode(key, type);
			function.P[0x1000] = new Int32Value(type);
			function.P[0x5000] = new StringValue(name ?? "");
			int area;
			function.P[0x5010] = newArea(areaOf.TryGetValue(type, out area) ? area : 1);
			if (type == 4) function.P[0x5151] = newArea(1);
			if (type == Universal)
			{
				function.P[0x50] = new StringArrayValue(parameterNames);
				function.P[0x51] = new StringArrayValue(resultNames);
				put(function, 0x5050, 128);
				put(function, 0x5051, 255);
			}
			return function;
		}

		private static Value newArea(int type)
		{
			MemoryStream data = new MemoryStream();
			BinaryWriter writer = new PacketWriter(data);
			foreach (short field in areas[type]) writer.Write(field);
			data.Position = 0;
			return new GeometryElementValue(GeometryElement.ReadThrough(new PacketReader(data)));
		}

		private static Dictionary<int, Dictionary<short, int>> table(params string[] lines)
		{
			Dictionary<int, Dictionary<short, int>> result = new Dictionary<int, Dictionary<short, int>>();
			foreach (string line in lines)
			{
				string[] parts = line.Split(' ');
				foreach (string kind in parts[0].Split(','))
				{
					Dictionary<short, int> entries;
					if (!result.TryGetValue(int.Parse(kind), out entries)) result[int.Parse(kind)] = entries = new Dictionary<short, int>();
					foreach (string entry in parts.Skip(1))
					{
						entries[Convert.ToInt16(entry.Split(':')[0], 16)] = int.Parse(entry.Split(':')[1]);
					}
				}
			}
			return result;
		}

		private static byte typeOf(int kind, short key)
		{
			Dictionary<short, int> entries;
			int type;
			foreach (int each in new[] { kind, kind > 0 ? -2 : kind })
			{
				if (types.TryGetValue(each, out entries) && entries.TryGetValue(key, out type)) return (byte)type;
			}
			return Int32Value.Int32TypeCode;
		}

		#region properties

		private Value get(Node node, short key)
		{
			Value value = computed(node, key);
			if (value == null && !node.P.TryGetValue(key, out value)) node.P[key] = value = Value.Create(typeOf(node.Kind, key));
			return value;
		}

		/// <summary>The values that follow from the state: lists, the session's user, the image.</summary>
		private Value computed(Node node, short key)
		{
			if (node.Kind == 0 && (key == 0x1010 || key == 0x1011))
			{
				return new Int32ArrayValue(node.Children.Values.Select(f => key == 0x1010 ? f.Key : f.Kind).ToArray());
			}
			if (node != root) return null;
			User open = openUser();
			switch (key)
			{
				case 0x02: return new Int32Value(camera().Width);
				case 0x03: return new Int32Value(camera().Height);
				case 0x60: return new Int32Value(caller != null ? caller.Level : open != null ? open.Level : 1);
				case 0x61: return new Int32Value(open != null ? open.Level : 1);
				case 0x62: return new Int32Value(session != null ? 1 : 0);
				case 0x63: return new UserListValue(users.Select(u => new UserEntry(u.Id, u.Level, u.Name, u.Salt, u.Hash != null, 9 + Encoding.UTF8.GetByteCount(u.Name) + u.Salt.Length)).ToList());
				case 0x64: return new Int32Value(caller != null ? caller.User : -1);
				case 0x100: return new Int32Value(active.Key);
				case 0x102: return new Int32ArrayValue(saved.Keys.Select(k => (int)k).ToArray());
				case 0x103: return new StringArrayValue(saved.Values.Select(p => ((StringValue)get(p, 0x4000)).Value).ToArray());
				case 0x104:
					int[,] plc = new int[saved.Count, 2];
					int row = 0;
					foreach (short program in saved.Keys)
					{
						plc[row, 0] = program;
						plc[row++, 1] = plcIds[program];
					}
					return new Int32TupleArrayValue(plc);
				case 0x4000: return new PictureValue(bitmap());
				case 0x4001: return overlayValue();
			}
			return null;
		}

		/// <summary>Stores a value the program writes; keys without an owner bit (0x2000, 0x4000) are read-only.</summary>
		private short set(Node node, short key, Value value)
		{
			if ((key & 0x6000) == 0) return (short)SetPropertiesResponse.PropertyStatus.NoWritePermission;
			if (value.TypeCode != typeOf(node.Kind, key)) return (short)SetPropertiesResponse.PropertyStatus.InvalidType;
			if (node == root && key == 0x4000) setImage(((PictureValue)value).Image);
			else if (node != root || computed(node, key) == null) node.P[key] = value;
			return 0;
		}

		private int integer(Node node, short key)
		{
			Value value = get(node, key);
			return value is Int32Value ? ((Int32Value)value).Value : 0;
		}

		private double number(Node node, short key)
		{
			Value value = get(node, key);
			if (value is DoubleValue) return ((DoubleValue)value).Value;
			if (value is FloatValue) return ((FloatValue)value).Value;
			return integer(node, key);
		}

		/// <summary>Stores a number as the type the model declares for the key.</summary>
		private static void put(Node node, short key, double number)
		{
			switch (typeOf(node.Kind, key))
			{
				case 10: node.P[key] = new FloatValue((float)number); break;
				case 11: node.P[key] = new DoubleValue(number); break;
				default: node.P[key] = new Int32Value((int)Math.Round(number)); break;
			}
		}

		#endregion properties

		#region programs

		private static byte[] pack(Node node)
		{
			MemoryStream data = new MemoryStream();
			BinaryWriter writer = new PacketWriter(data);
			writer.Write(0x50524731);
			write(writer, node);
			return data.ToArray();
		}

		private static void write(BinaryWriter writer, Node node)
		{
			writer.Write(node.Key);
			writer.Write(node.Kind);
			writer.Write(node.P.Count);
			foreach (KeyValuePair<short, Value> property in node.P)
			{
				writer.Write(property.Key);
				property.Value.WriteThrough(writer);
			}
			writer.Write(node.Children.Count);
			foreach (Node child in node.Children.Values) write(writer, child);
		}

		private static Node unpack(byte[] data)
		{
			BinaryReader reader = new PacketReader(new MemoryStream(data));
			if (reader.ReadInt32() != 0x50524731) throw new InvalidDataException();
			return read(reader);
		}

		private static Node read(BinaryReader reader)
		{
			Node node = new Node(reader.ReadInt16(), reader.ReadInt32());
			for (int count = reader.ReadInt32(); count > 0; count--) node.P[reader.ReadInt16()] = Value.ReadThrough(reader);
			for (int count = reader.ReadInt32(); count > 0; count--)
			{
				Node child = read(reader);
				node.Children[child.Key] = child;
			}
			return node;
		}

		private static Node copy(Node program)
		{
			return unpack(pack(program));
		}

		/// <summary>A program as it is saved: its "unsaved changes" flags (0x4020, 0x2000 on each function) cleared.</summary>
		private static Node unmodified(Node program)
		{
			program.P[0x4020] = new Int32Value(0);
			foreach (Node function in program.Children.Values) function.P[0x2000] = new Int32Value(0);
			return program;
		}

		private short nextProgramKey()
		{
			return (short)(Math.Max(saved.Keys.DefaultIfEmpty((short)0).Max(), active == null ? (short)0 : active.Key) + 1);
		}

		private void activate(Node program)
		{
			active = program;
			root.P[0x4030] = new Int32Value(integer(program, 0x5010));
		}

		#endregion programs

		#region users

		/// <summary>The user that needs no login: the highest one without a password.</summary>
		private User openUser()
		{
			return users.Where(u => u.Hash == null).OrderByDescending(u => u.Level).FirstOrDefault();
		}

		/// <summary>
		/// Checks a challenge response SHA256(challenge ‖ SHA256(password ‖ salt)) against the user's
		/// stored password hash; the challenge is used once.
		/// </summary>
		private short check(Link link, User user, byte[] hash)
		{
			if (user.Hash == null) return 0;
			if (hash == null) return (short)AuthenticateResponse.ErrorCodes.PasswordRequired;
			byte[] challenge = link.Challenge;
			link.Challenge = null;
			if (challenge == null) return (short)AuthenticateResponse.ErrorCodes.NoValidChallenge;
			if (hash.Length != 32) return (short)AuthenticateResponse.ErrorCodes.UnsupportedHashLength;
			byte[] expected = SHA256.Create().ComputeHash(challenge.Concat(user.Hash).ToArray());
			return expected.SequenceEqual(hash) ? (short)0 : (short)AuthenticateResponse.ErrorCodes.WrongPassword;
		}

		/// <summary>Checks that the session's user may change the target user and proves the current password.</summary>
		private short mayChange(Link link, User target, byte[] authHash)
		{
			User me = users.FirstOrDefault(u => u.Id == link.User);
			if (target == null) return (short)ChangePasswordResponse.ErrorCodes.UnkownUser;
			if (me == null || (me != target && me.Level < 100)) return (short)ChangePasswordResponse.ErrorCodes.UnsufficientRights;
			return check(link, me, authHash);
		}

		private void startSession(Link link)
		{
			session = link;
			User open = openUser();
			link.User = open != null ? open.Id : (short)-1;
			link.Level = open != null ? open.Level : (short)1;
			if (pendingUpdate >= 0)
			{
				// A firmware update sent in an earlier session is reported once it is "installed".
				root.P[0x40A0] = new Int32Value(1);
				root.P[0xA0] = new StringValue(string.Format("Update of {0} bytes installed.", pendingUpdate));
				pendingUpdate = -1;
			}
		}

		private void endSession()
		{
			session = null;
			if (rebootOnDisconnect)
			{
				// The IP configuration takes effect with the restart.
				rebootOnDisconnect = false;
				if (integer(root, 0x4050) != 1)
				{
					for (short key = 0; key < 4; key++) root.P[(short)(0x52 + key)] = get(root, (short)(0x4051 + key));
				}
			}
		}

		#endregion users

		/// <summary>Reads one request (after the GUID of unconnected requests) and returns the answer.</summary>
		private Response handle(MemoryStream data, Link link)
		{
			PacketReader reader = new PacketReader(data);
			DomainID domain = DomainID.ReadThrough(reader);
			short command = reader.ReadInt16();
			Request request = null;
			// These request classes read no data (or not into memory); their fields are read below.
			if (!new short[] { 17, 53, 54, 230, 232, 253, 254 }.Contains(command))
			{
				data.Position = 0;
				try
				{
					request = Request.ReadThrough(reader);
				}
				catch (KeyNotFoundException)
				{
					return new Reply((short)Response.CommonStatus.UnknownCommand, command, null);
				}
				catch (Exception e)
				{
					Trace.TraceError("Stand-in could not read command {0}: {1}", command, e);
					return new FatalErrorResponse((short)Response.CommonStatus.InternalError, command);
				}
			}
			lock (gate)
			{
				caller = link;
				try
				{
					return execute(domain, command, request, reader, link);
				}
				catch (Exception e)
				{
					Trace.TraceError("Stand-in could not execute command {0}: {1}", command, e);
					return new FatalErrorResponse((short)Response.CommonStatus.InternalError, command);
				}
			}
		}

		private static Response code(short command, int error)
		{
			return new Reply(0, command, w => w.Write((short)error));
		}

		private static Response code(short command, int error, short id)
		{
			return new Reply(0, command, delegate(BinaryWriter w)
			{
				w.Write((short)error);
				w.Write(id);
			});
		}

		private Response execute(DomainID domain, short command, Request request, BinaryReader reader, Link link)
		{
			Node program = domain[0] == DomainID.NoDomain ? null : domain[0] == active.Key ? active : domain[0] == CalibrationProgramKey ? calibration : null;
			Node node = domain[0] == DomainID.NoDomain ? root : program == null ? null : domain[1] == DomainID.NoDomain ? program : program.Children.ContainsKey(domain[1]) ? program.Children[domain[1]] : null;
			if (node == null) return new FatalErrorResponse((short)Response.CommonStatus.InvalidDomain, command);
			if (InsufficientLicence.Contains(command) && command > 2 && command < 253) return code(command, 3);
			bool onRoot = node == root, onProgram = node.Kind == 0, onFunction = node.Kind > 0;
			switch (command)
			{
				case 1: // SetProperties
				{
					SetPropertiesResponse response = new SetPropertiesResponse();
					foreach (KeyValuePair<short, Value> property in ((SetPropertiesRequest)request).PropertyValues)
					{
						response.Results.Add(new KeyValuePair<short, short>(property.Key, set(node, property.Key, property.Value)));
					}
					return response;
				}
				case 2: // GetProperties
				{
					GetPropertiesResponse response = new GetPropertiesResponse();
					foreach (short key in ((GetPropertiesRequest)request).Keys)
					{
						response.PropertyResultValues.Add(new KeyValuePair<short, KeyValuePair<short, Value>>(key, new KeyValuePair<short, Value>(0, get(node, key))));
					}
					return response;
				}
				case 16: // PerformTest
					if (onRoot || link == null) return code(command, 1);
					test(program, onFunction ? node : null, link);
					return code(command, 0);
				case 17: // Capture: asked for, it captures even with capturing off (tests do not).
					capture();
					return code(command, 0);
				case 18: // AutoShutter
					if (!onProgram) return code(command, 1);
					autoShutter(node);
					return code(command, 0);
				case 19: // SaveSettings: the settings are kept in memory.
				case 229: // SavePasswordFile: the same.
					return code(command, 0);
				case 32: // NewFunction
				{
					NewFunctionRequest q = (NewFunctionRequest)request;
					int[] supported = new short[] { 0x32, 0x39, 0x42, 0x4A }.SelectMany(k => ((Int32ArrayValue)get(root, k)).Value).Concat(new[] { ZeroTracking }).ToArray();
					if (!onProgram || !supported.Contains(q.FunctionTypeID)) return code(command, 1);
					if (q.FunctionID < 0 && node.Children.Count > integer(root, 0x31)) return code(command, 2);
					short key = q.FunctionID >= 0 ? q.FunctionID : (short)(node.Children.Keys.DefaultIfEmpty((short)0).Max() + 1);
					node.Children[key] = newFunction(key, q.FunctionTypeID, q.FunctionName);
					return code(command, 0, key);
				}
				case 33: // RemoveFunction
					return code(command, onProgram && node.Children.Remove(((RemoveFunctionRequest)request).FunctionID) ? 0 : 1);
				case 34: // Teach
					if (node.Kind != 4) return code(command, 1);
					return code(command, teach(node));
				case 35: // DetermineParameters
					if (!onFunction) return code(command, 1);
					return determineParameters(node);
				case 36: // DetermineHistogram
				{
					if (!onFunction) return code(command, 1);
					DetermineHistogramResponse response = new DetermineHistogramResponse();
					response.Pixels = scan(node, 0x5010, null).Histogram;
					return response;
				}
				case 37: // DeterminePreview
					if (!onFunction) return code(command, 1);
					return preview(node);
				case 48: // NewProgram
				{
					string name = ((NewProgramRequest)request).ProgramName;
					if (!onRoot || string.IsNullOrEmpty(name)) return code(command, (int)NewProgramResponse.ErrorCodes.InvalidName);
					if (saved.Count >= integer(root, 0x30)) return code(command, (int)NewProgramResponse.ErrorCodes.MaximumNumberOfProgramsReached);
					activate(newProgram(nextProgramKey(), name));
					return code(command, 0, active.Key);
				}
				case 49: // LoadProgram
				{
					short key = ((LoadProgramRequest)request).ProgramID;
					if (key != active.Key && !saved.ContainsKey(key)) return code(command, (int)LoadProgramResponse.ErrorCodes.ProgramNotFound);
					if (key != active.Key) activate(copy(saved[key]));
					return code(command, 0);
				}
				case 50: // RemoveProgram
				{
					short key = ((RemoveProgramRequest)request).ProgramID;
					plcIds.Remove(key);
					return code(command, saved.Remove(key) ? 0 : 1);
				}
				case 51: // SaveProgram
				{
					bool saveCopy = ((SaveProgramRequest)request).SaveCopy;
					if ((saveCopy || !saved.ContainsKey(active.Key)) && saved.Count >= integer(root, 0x30)) return code(command, (int)SaveProgramResponse.ErrorCodes.MaximumNumberOfProgramsReached, active.Key);
					if (saveCopy) active.Key = nextProgramKey();
					saved[active.Key] = unmodified(copy(active));
					if (!plcIds.ContainsKey(active.Key)) plcIds[active.Key] = active.Key;
					return code(command, 0, active.Key);
				}
				case 52: // DownloadProgram
				{
					short key = ((DownloadProgramRequest)request).ProgramID;
					Node found = key == active.Key ? active : saved.ContainsKey(key) ? saved[key] : null;
					if (found == null) return code(command, 1);
					DownloadProgramResponse response = new DownloadProgramResponse(0);
					response.ProgramData = pack(found);
					return response;
				}
				case 53: // UploadProgram
				{
					UploadRequest q = new UploadRequest(reader);
					Node uploaded;
					try
					{
						uploaded = unpack(((MemoryStream)q.ProgramStream).ToArray());
					}
					catch (Exception)
					{
						return code(command, (int)UploadProgramResponse.ErrorCodes.ProgramDataError);
					}
					uploaded.Key = q.ProgramID >= 0 ? q.ProgramID : nextProgramKey();
					uploaded.P[0x4000] = new StringValue(q.ProgramName);
					if (q.Destination == UploadProgramRequest.UploadDestination.Ram)
					{
						activate(uploaded);
					}
					else
					{
						if (!saved.ContainsKey(uploaded.Key) && saved.Count >= integer(root, 0x30)) return code(command, (int)UploadProgramResponse.ErrorCodes.MaximumNumberOfProgramsReached);
						saved[uploaded.Key] = unmodified(uploaded);
						if (!plcIds.ContainsKey(uploaded.Key)) plcIds[uploaded.Key] = uploaded.Key;
					}
					return code(command, 0, uploaded.Key);
				}
				case 54: // ChangePlcId
				{
					short key = reader.ReadInt16(), plc = reader.ReadInt16();
					if (!saved.ContainsKey(key)) return code(command, (int)ChangePlcIdResponse.ErrorCodes.ProgramDoesntExist);
					if (plcIds.Any(p => p.Key != key && p.Value == plc)) return code(command, (int)ChangePlcIdResponse.ErrorCodes.PlcIDAllreadyInUse);
					plcIds[key] = plc;
					return code(command, 0);
				}
				case 224: // RebootOnDisconnect
					rebootOnDisconnect = true;
					return code(command, 0);
				case 225: // SaveIPSettings: static addresses need an address and a mask.
				{
					int type = integer(root, 0x4050);
					bool valid = type == 1 || (integer(root, 0x4051) != 0 && integer(root, 0x4052) != 0);
					return code(command, valid ? 0 : (int)SaveIPSettingsResponse.ErrorCodes.InvalidConfiguration);
				}
				case 226: // GetAuthChallenge
				{
					if (link == null) return code(command, 1);
					byte[] challenge = new byte[16];
					random.GetBytes(challenge);
					link.Challenge = challenge;
					return new GetAuthChallengeResponse { Challenge = challenge };
				}
				case 227: // Authenticate
				{
					AuthenticateRequest q = (AuthenticateRequest)request;
					User user = users.FirstOrDefault(u => u.Id == q.UserID);
					if (user == null || link == null) return code(command, (int)AuthenticateResponse.ErrorCodes.UnkownUserLevel);
					short error = check(link, user, q.Hash);
					if (error == 0)
					{
						link.User = user.Id;
						link.Level = user.Level;
					}
					return code(command, error);
				}
				case 228: // ChangePassword: the new hash comes masked with the current user's hash.
				{
					ChangePasswordRequest q = (ChangePasswordRequest)request;
					User target = users.FirstOrDefault(u => u.Id == q.UserID);
					User me = users.FirstOrDefault(u => u.Id == link.User);
					short error = mayChange(link, target, q.AuthHash);
					if (error != 0) return code(command, error);
					if (q.NewHash != null && q.NewHash.Length != 32) return code(command, (int)ChangePasswordResponse.ErrorCodes.UnsupportedHashLength);
					byte[] mask = me.Hash;
					target.Hash = q.NewHash == null ? null : mask == null ? q.NewHash : q.NewHash.Select((b, i) => (byte)(b ^ mask[i])).ToArray();
					return code(command, 0);
				}
				case 230: // UpdateDevice: Int64 length, then the update file.
				{
					long length = reader.ReadInt64();
					byte[] file = reader.ReadBytes((int)length);
					if (file.Length == 0 || file.Length != length) return code(command, (int)UpdateDeviceResponse.ErrorCodes.SystemError);
					pendingUpdate = file.Length;
					return code(command, 0);
				}
				case 231: // ResetToFactorySettings
					resetToFactorySettings();
					return code(command, 0);
				case 232: // ChangeUserName: [hash], user id, Int16 byte count, UTF-8 name.
				{
					byte[] authHash = reader.ReadByte() == 0 ? null : reader.ReadBytes(reader.ReadInt16());
					short id = reader.ReadInt16();
					User target = users.FirstOrDefault(u => u.Id == id);
					string name = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt16()));
					short error = mayChange(link, target, authHash);
					if (error != 0) return code(command, error);
					if (name.Length == 0 || name.Length > integer(root, 0x35)) return code(command, (int)ChangeUserNameResponse.ErrorCodes.UnsupportedNameLength);
					target.Name = name;
					return code(command, 0);
				}
				case 253: // Connect: Int32 highest protocol version of the program.
				{
					int version = Math.Min(reader.ReadInt32(), ConnectRequest.MaximumProtocolVersion);
					if (link == null) return code(command, 1);
					if (session != null && session != link) return code(command, (int)ConnectResponse.ErrorCodes.AllreadyConnected);
					if (version < ConnectRequest.MinimumProtocolVersion) return code(command, (int)ConnectResponse.ErrorCodes.InvalidVersion);
					startSession(link);
					return new Reply(0, command, delegate(BinaryWriter w)
					{
						w.Write((short)0);
						w.Write(version);
					});
				}
				case 254: // Disconnect: the program closes the link next.
					return code(command, 0);
			}
			return new Reply((short)Response.CommonStatus.UnknownCommand, command, null);
		}

		/// <summary>Reads an upload request into memory (the request class reads into a stream that it is given).</summary>
		private class UploadRequest : UploadProgramRequest
		{
			public UploadRequest(BinaryReader reader) : base(DomainID.Root)
			{
				ProgramStream = new MemoryStream();
				ReadData(reader);
			}
		}
	}
}
