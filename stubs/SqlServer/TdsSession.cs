// Stand-in for SQL Server: one client connection in TDS 7.4 as Mono's SqlClient speaks it — PRELOGIN without
// encryption, LOGIN7 with SQL authentication, SQL batches and sp_executesql RPCs with typed parameters, one result
// set typed from the SQLite column types, DONE/DONEPROC/RETURNSTATUS, and ERROR tokens for what SQLite refuses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServer
{
	sealed class TdsSession
	{
		enum Kind { Int, Bit, Float, Decimal, DateTime, Guid, Binary, String }

		static readonly DateTime sqlEpoch = new DateTime(1900, 1, 1);
		static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

		readonly TcpClient client;
		readonly Stream stream;
		readonly string login, password;
		readonly Func<string, SqliteConnection> open;
		SqliteConnection database;
		byte packetId;

		public TdsSession(TcpClient client, string login, string password, Func<string, SqliteConnection> open)
		{
			this.client = client;
			this.stream = client.GetStream();
			this.login = login;
			this.password = password;
			this.open = open;
		}

		public void Run()
		{
			try
			{
				byte type;
				byte[] message;
				while ((message = Read(out type)) != null)
				{
					var reply = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
					switch (type)
					{
						case 0x12: PreLogin(reply); break;
						case 0x10: Login(message, reply); break;
						case 0x01: Batch(message, reply); break;
						case 0x03: Rpc(message, reply); break;
						case 0x06: Done(reply, 0xFD, 0x20, 0, 0); break;
						default: Error(reply, 50000, "Unsupported TDS message 0x" + type.ToString("X2")); break;
					}
					Send(((MemoryStream)reply.BaseStream).ToArray());
				}
			}
			catch (IOException) { }
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			finally
			{
				if (database != null)
					database.Dispose();
				client.Close();
			}
		}

		byte[] Read(out byte type)
		{
			type = 0;
			var message = new MemoryStream();
			byte[] header = new byte[8];
			do
			{
				if (!Fill(header))
					return null;
				type = header[0];
				byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
				if (!Fill(body))
					return null;
				message.Write(body, 0, body.Length);
			}
			while ((header[1] & 0x01) == 0);
			return message.ToArray();
		}

		bool Fill(byte[] buffer)
		{
			for (int done = 0, n; done < buffer.Length; done += n)
				if ((n = stream.Read(buffer, done, buffer.Length - done)) == 0)
					return false;
			return true;
		}

		void Send(byte[] reply)
		{
			const int size = 4096 - 8;
			for (int offset = 0; offset == 0 || offset < reply.Length; offset += size)
			{
				int length = Math.Min(size, reply.Length - offset);
				byte[] packet = new byte[length + 8];
				packet[0] = 0x04;
				packet[1] = (byte)(offset + length >= reply.Length ? 0x01 : 0x00);
				packet[2] = (byte)((length + 8) >> 8);
				packet[3] = (byte)(length + 8);
				packet[6] = ++packetId;
				Buffer.BlockCopy(reply, offset, packet, 8, length);
				stream.Write(packet, 0, packet.Length);
			}
		}

		/// <summary>
		/// Encryption is always refused in the answer, whatever the client asks, while SQL Server
		/// may offer or require TLS here. A client that insists on an encrypted link cannot connect
		/// to this stub.
		/// </summary>
		static void PreLogin(BinaryWriter reply)
		{
			// VERSION, ENCRYPTION (not supported), INSTOPT, THREADID (empty), MARS; option data after the 26-byte table.
			byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
			int offset = options.Length * 5 + 1;
			for (int i = 0; i < options.Length; i++)
			{
				reply.Write(new[] { (byte)i, (byte)(offset >> 8), (byte)offset, (byte)0, (byte)options[i].Length });
				offset += options[i].Length;
			}
			reply.Write((byte)0xFF);
			foreach (byte[] option in options)
				reply.Write(option);
		}

		void Login(byte[] message, BinaryWriter reply)
		{
			string user = LoginText(message, 40, false), secret = LoginText(message, 44, true), catalog = LoginText(message, 68, false);
			if (user != login || secret != password)
			{
				Error(reply, 18456, string.Format("Login failed for user '{0}'.", user));
				return;
			}
			try
			{
				if (database != null)
					database.Dispose();
				database = open(catalog);
			}
			catch (Exception e)
			{
				Error(reply, 4060, e.Message);
				return;
			}
			EnvChange(reply, 1, BVarChar(catalog), BVarChar("master"));
			EnvChange(reply, 7, new byte[] { 5 }, collation, new byte[] { 0 });
			byte[] name = BVarChar("Microsoft SQL Server");
			reply.Write((byte)0xAD);
			reply.Write((ushort)(1 + 4 + name.Length + 4));
			reply.Write(new byte[] { 1, 0x74, 0, 0, 0x04 });
			reply.Write(name);
			reply.Write(new byte[] { 15, 0, 0x07, 0xD0 });
			EnvChange(reply, 4, BVarChar(BitConverter.ToInt32(message, 8).ToString(invariant)), BVarChar("4096"));
			Done(reply, 0xFD, 0, 0, 0);
		}

		/// <summary>
		/// A LOGIN7 string by its offset/length pair; the password's bytes are XORed with 0xA5 and nibble-swapped.
		/// </summary>
		static string LoginText(byte[] message, int at, bool password)
		{
			int offset = BitConverter.ToUInt16(message, at), length = BitConverter.ToUInt16(message, at + 2) * 2;
			byte[] text = new byte[length];
			Buffer.BlockCopy(message, offset, text, 0, length);
			if (password)
				for (int i = 0; i < text.Length; i++)
				{
					int b = text[i] ^ 0xA5;
					text[i] = (byte)((b & 0x0F) << 4 | b >> 4);
				}
			return Encoding.Unicode.GetString(text);
		}

		void Batch(byte[] message, BinaryWriter reply)
		{
			int headers = BitConverter.ToInt32(message, 0);
			Execute(reply, Encoding.Unicode.GetString(message, headers, message.Length - headers), new List<SqliteParameter>(), false);
		}

		void Rpc(byte[] message, BinaryWriter reply)
		{
			var reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
			reader.BaseStream.Position = reader.ReadInt32();
			int nameLength = reader.ReadUInt16();
			string procedure = nameLength == 0xFFFF ? "#" + reader.ReadUInt16() : new string(reader.ReadChars(nameLength));
			// Only a call to sp_executesql by its procedure id runs. SQL Server also accepts it by
			// name and runs any other procedure, which here gets error 2812.
			if (procedure != "#10")
			{
				Error(reply, 2812, string.Format("Could not find stored procedure '{0}'.", procedure));
				return;
			}
			reader.ReadUInt16();
			string sql = null;
			var parameters = new List<SqliteParameter>();
			for (int index = 0; reader.BaseStream.Position < message.Length; index++)
			{
				string name = new string(reader.ReadChars(reader.ReadByte()));
				// The parameter's status flags are skipped, so an output parameter never comes
				// back. SQL Server returns its value in a RETURNVALUE token.
				reader.ReadByte();
				object value;
				try
				{
					value = ReadValue(reader);
				}
				catch (NotSupportedException e)
				{
					Error(reply, 50000, e.Message);
					return;
				}
				if (index == 0)
					sql = (string)value;
				else if (index > 1)
					parameters.Add(new SqliteParameter(name, Bindable(value)));
			}
			Execute(reply, sql, parameters, true);
		}

		static object ReadValue(BinaryReader reader)
		{
			byte type = reader.ReadByte();
			switch (type)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
				{
					reader.ReadByte();
					int length = reader.ReadByte();
					if (length == 0)
						return DBNull.Value;
					byte[] b = reader.ReadBytes(length);
					switch (type)
					{
						case 0x26: return length == 1 ? b[0] : length == 2 ? BitConverter.ToInt16(b, 0) : length == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
						case 0x68: return b[0] != 0;
						case 0x6D: return length == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
						case 0x6E: return (length == 4 ? BitConverter.ToInt32(b, 0) : (long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
						case 0x6F: return length == 4 ? sqlEpoch.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
							: sqlEpoch.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((BitConverter.ToUInt32(b, 4) * 100000L + 1) / 3);
						default: return new Guid(b);
					}
				}
				case 0x6A: case 0x6C:
				{
					reader.ReadBytes(2);
					byte scale = reader.ReadByte();
					int length = reader.ReadByte();
					if (length == 0)
						return DBNull.Value;
					bool negative = reader.ReadByte() == 0;
					byte[] m = new byte[16];
					reader.Read(m, 0, length - 1);
					return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), negative, scale);
				}
				case 0x28: case 0x2A:
				{
					int scale = type == 0x2A ? reader.ReadByte() : 0, length = reader.ReadByte();
					if (length == 0)
						return DBNull.Value;
					byte[] b = reader.ReadBytes(length);
					long time = 0;
					for (int i = length - 4; i >= 0 && type == 0x2A; i--)
						time = time << 8 | b[i];
					return new DateTime(1, 1, 1).AddDays(b[length - 3] | b[length - 2] << 8 | b[length - 1] << 16).AddTicks(time * (long)Math.Pow(10, 7 - scale));
				}
				case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
				{
					int max = reader.ReadUInt16();
					if (type != 0xA5 && type != 0xAD)
						reader.ReadBytes(5);
					byte[] b = max == 0xFFFF ? ReadPlp(reader) : ReadShort(reader);
					if (b == null)
						return DBNull.Value;
					return type == 0xA5 || type == 0xAD ? b : (object)(type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(b);
				}
				case 0xF1:
				{
					if (reader.ReadByte() != 0)
					{
						reader.ReadBytes(reader.ReadByte() * 2);
						reader.ReadBytes(reader.ReadByte() * 2);
						reader.ReadBytes(reader.ReadUInt16() * 2);
					}
					byte[] b = ReadPlp(reader);
					return b == null ? DBNull.Value : (object)Encoding.Unicode.GetString(b).TrimStart('\uFEFF');
				}
				default:
					throw new NotSupportedException(string.Format("Parameter type 0x{0:X2} is not supported.", type));
			}
		}

		static byte[] ReadShort(BinaryReader reader)
		{
			int length = reader.ReadUInt16();
			return length == 0xFFFF ? null : reader.ReadBytes(length);
		}

		static byte[] ReadPlp(BinaryReader reader)
		{
			if (reader.ReadUInt64() == ulong.MaxValue)
				return null;
			var value = new MemoryStream();
			for (int chunk; (chunk = reader.ReadInt32()) > 0;)
				value.Write(reader.ReadBytes(chunk), 0, chunk);
			return value.ToArray();
		}

		/// <summary>
		/// A parameter value in the form SQLite compares with the stored data (numbers, text dates and guids).
		/// </summary>
		static object Bindable(object value)
		{
			// Decimal and money parameters keep only a double's precision here, where SQL Server
			// compares them exactly.
			if (value is decimal)
				return (double)(decimal)value;
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFF", invariant).TrimEnd('.');
			if (value is Guid)
				return value.ToString();
			return value;
		}

		void Execute(BinaryWriter reply, string sql, List<SqliteParameter> parameters, bool rpc)
		{
			var rows = new List<object[]>();
			string[] names, types;
			int affected;
			try
			{
				if (database == null)
					throw new InvalidOperationException("Not logged in.");
				using (SqliteCommand command = database.CreateCommand())
				{
					command.CommandText = SqlDialect.Rewrite(sql);
					command.Parameters.AddRange(parameters.ToArray());
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						names = new string[reader.FieldCount];
						types = new string[reader.FieldCount];
						for (int i = 0; i < names.Length; i++)
						{
							names[i] = reader.GetName(i);
							types[i] = reader.GetDataTypeName(i) ?? "";
						}
						while (reader.Read())
						{
							object[] row = new object[names.Length];
							for (int i = 0; i < row.Length; i++)
								row[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
							rows.Add(row);
						}
						// Only the first result set is read, so a batch that SQL Server answers
						// with several result sets gives just one here.
						affected = reader.RecordsAffected;
					}
				}
				if (names.Length > 0)
					ResultSet(reply, names, types, rows);
			}
			catch (Exception e)
			{
				reply.BaseStream.SetLength(0);
				Error(reply, 50000, e.Message);
				return;
			}
			int count = names.Length > 0 ? rows.Count : Math.Max(affected, 0);
			if (!rpc)
			{
				Done(reply, 0xFD, 0x10, names.Length > 0 ? 0xC1 : 0xC3, count);
				return;
			}
			Done(reply, 0xFF, 0x10, names.Length > 0 ? 0xC1 : 0xC3, count);
			reply.Write((byte)0x79);
			reply.Write(0);
			Done(reply, 0xFE, 0, 0xE0, 0);
		}

		void ResultSet(BinaryWriter reply, string[] names, string[] types, List<object[]> rows)
		{
			var kinds = new Kind[names.Length];
			var sizes = new int[names.Length];
			var scales = new int[names.Length];
			reply.Write((byte)0x81);
			reply.Write((ushort)names.Length);
			for (int i = 0; i < names.Length; i++)
			{
				object sample = rows.Find(row => row[i] != DBNull.Value)?[i];
				kinds[i] = KindOf(types[i].ToUpperInvariant(), sample);
				reply.Write(0);
				reply.Write((ushort)0x0009);
				switch (kinds[i])
				{
					case Kind.Int:
						string type = types[i].ToUpperInvariant();
						sizes[i] = type.StartsWith("BIGINT") ? 8 : type.StartsWith("SMALLINT") ? 2 : type.StartsWith("TINYINT") ? 1
							: rows.TrueForAll(row => row[i] == DBNull.Value || Convert.ToInt64(row[i], invariant) == (int)Convert.ToInt64(row[i], invariant)) ? 4 : 8;
						reply.Write(new byte[] { 0x26, (byte)sizes[i] });
						break;
					case Kind.Bit: reply.Write(new byte[] { 0x68, 1 }); break;
					case Kind.Float: reply.Write(new byte[] { 0x6D, 8 }); break;
					case Kind.Decimal:
						Match declared = Regex.Match(types[i], @"\(\s*(\d+)\s*,\s*(\d+)\s*\)");
						bool money = types[i].ToUpperInvariant().Contains("MONEY");
						sizes[i] = declared.Success ? int.Parse(declared.Groups[1].Value) : money ? 19 : 38;
						scales[i] = declared.Success ? int.Parse(declared.Groups[2].Value) : money ? 4 : 10;
						reply.Write(new byte[] { 0x6A, 17, (byte)sizes[i], (byte)scales[i] });
						break;
					case Kind.DateTime: reply.Write(new byte[] { 0x6F, 8 }); break;
					case Kind.Guid: reply.Write(new byte[] { 0x24, 16 }); break;
					case Kind.Binary: reply.Write(new byte[] { 0xA5, 0xFF, 0xFF }); break;
					default:
						sizes[i] = rows.TrueForAll(row => row[i] == DBNull.Value || Convert.ToString(row[i], invariant).Length <= 4000) ? 8000 : 0xFFFF;
						reply.Write((byte)0xE7);
						reply.Write((ushort)sizes[i]);
						reply.Write(collation);
						break;
				}
				reply.Write(BVarChar(names[i]));
			}
			foreach (object[] row in rows)
			{
				reply.Write((byte)0xD1);
				for (int i = 0; i < row.Length; i++)
					WriteValue(reply, kinds[i], sizes[i], scales[i], row[i]);
			}
		}

		/// <summary>
		/// The column's type from its declared SQLite type; an expression takes the type of its first non-null value.
		/// </summary>
		static Kind KindOf(string type, object sample)
		{
			if (type.Length == 0)
				return sample is long || sample is int ? Kind.Int : sample is double ? Kind.Float : sample is decimal ? Kind.Decimal : sample is bool ? Kind.Bit
					: sample is DateTime ? Kind.DateTime : sample is Guid ? Kind.Guid : sample is byte[] ? Kind.Binary : Kind.String;
			if (type.Contains("INT"))
				return Kind.Int;
			if (type.StartsWith("BIT") || type.StartsWith("BOOL"))
				return Kind.Bit;
			if (type.Contains("REAL") || type.Contains("FLOA") || type.Contains("DOUB"))
				return Kind.Float;
			if (type.Contains("DEC") || type.Contains("NUMERIC") || type.Contains("MONEY"))
				return Kind.Decimal;
			if (type.Contains("DATE") || type.Contains("TIME"))
				return Kind.DateTime;
			if (type.Contains("UNIQUEIDENTIFIER") || type.Contains("GUID"))
				return Kind.Guid;
			if (type.Contains("BLOB") || type.Contains("BINARY") || type.Contains("IMAGE"))
				return Kind.Binary;
			return Kind.String;
		}

		static void WriteValue(BinaryWriter reply, Kind kind, int size, int scale, object value)
		{
			bool isNull = value == DBNull.Value;
			switch (kind)
			{
				case Kind.Int:
					reply.Write((byte)(isNull ? 0 : size));
					if (!isNull)
						reply.Write(BitConverter.GetBytes(Convert.ToInt64(value, invariant)), 0, size);
					break;
				case Kind.Bit:
					reply.Write((byte)(isNull ? 0 : 1));
					if (!isNull)
						reply.Write(value is string ? ((string)value).Trim() != "0" && !"false".Equals(((string)value).Trim(), StringComparison.OrdinalIgnoreCase) : Convert.ToDouble(value, invariant) != 0);
					break;
				case Kind.Float:
					reply.Write((byte)(isNull ? 0 : 8));
					if (!isNull)
						reply.Write(Convert.ToDouble(value, invariant));
					break;
				case Kind.Decimal:
					reply.Write((byte)(isNull ? 0 : 17));
					if (!isNull)
					{
						decimal number = Convert.ToDecimal(value, invariant);
						int[] bits = decimal.GetBits(decimal.Truncate(Math.Round(number, scale) * (decimal)Math.Pow(10, scale)));
						reply.Write((byte)(number < 0 ? 0 : 1));
						reply.Write(bits[0]);
						reply.Write(bits[1]);
						reply.Write(bits[2]);
						reply.Write(0);
					}
					break;
				case Kind.DateTime:
					reply.Write((byte)(isNull ? 0 : 8));
					if (!isNull)
					{
						DateTime date = value is DateTime ? (DateTime)value : DateTime.Parse(Convert.ToString(value, invariant), invariant);
						reply.Write((date.Date - sqlEpoch).Days);
						reply.Write((uint)((date.TimeOfDay.Ticks * 3 + 50000) / 100000));
					}
					break;
				case Kind.Guid:
					reply.Write((byte)(isNull ? 0 : 16));
					if (!isNull)
						reply.Write((value is Guid ? (Guid)value : value is byte[] ? new Guid((byte[])value) : Guid.Parse(Convert.ToString(value, invariant))).ToByteArray());
					break;
				case Kind.Binary:
					WritePlp(reply, isNull ? null : value as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(value, invariant)));
					break;
				default:
					byte[] text = isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(value, invariant));
					if (size == 0xFFFF)
						WritePlp(reply, text);
					else
					{
						reply.Write((ushort)(isNull ? 0xFFFF : text.Length));
						if (!isNull)
							reply.Write(text);
					}
					break;
			}
		}

		static void WritePlp(BinaryWriter reply, byte[] value)
		{
			reply.Write(value == null ? ulong.MaxValue : (ulong)value.Length);
			if (value == null)
				return;
			if (value.Length > 0)
			{
				reply.Write(value.Length);
				reply.Write(value);
			}
			reply.Write(0);
		}

		static void EnvChange(BinaryWriter reply, byte type, params byte[][] values)
		{
			int length = 1;
			foreach (byte[] value in values)
				length += value.Length;
			reply.Write((byte)0xE3);
			reply.Write((ushort)length);
			reply.Write(type);
			foreach (byte[] value in values)
				reply.Write(value);
		}

		static void Done(BinaryWriter reply, byte token, int status, int command, long count)
		{
			reply.Write(token);
			reply.Write((ushort)status);
			reply.Write((ushort)command);
			reply.Write(count);
		}

		static void Error(BinaryWriter reply, int number, string message)
		{
			byte[] server = BVarChar("SqlServer"), procedure = BVarChar("");
			reply.Write((byte)0xAA);
			reply.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + server.Length + procedure.Length + 4));
			reply.Write(number);
			reply.Write((byte)1);
			reply.Write((byte)(number == 18456 ? 14 : 16));
			reply.Write((ushort)message.Length);
			reply.Write(Encoding.Unicode.GetBytes(message));
			reply.Write(server);
			reply.Write(procedure);
			reply.Write(1);
			Done(reply, 0xFD, 0x02, 0, 0);
		}

		static byte[] BVarChar(string text)
		{
			byte[] value = new byte[1 + text.Length * 2];
			value[0] = (byte)text.Length;
			Encoding.Unicode.GetBytes(text, 0, text.Length, value, 1);
			return value;
		}
	}
}
