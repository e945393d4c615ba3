// Stand-in for SQL Server: a small TDS 7.4 server on 127.0.0.1 that hands every statement, with
// its parameters, to SQLite over one database file and sends the rows back to SqlClient.
// T-SQL as the site writes it: '+' joins strings, and COLLATE ..._CS_... LIKE matches case-sensitively.
// Usage: SqlServer <port> <database file> <schema, applied when the database file is new>
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
bool isNew = !File.Exists(args[1]);
var db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = args[1] }.ToString());
db.Open();
db.CreateFunction("like_glob", (string pattern) =>
    Regex.Replace(pattern, @"[%_*?]", m => m.Value == "%" ? "*" : m.Value == "_" ? "?" : "[" + m.Value + "]"));
if (isNew)
{
    using var schema = db.CreateCommand();
    schema.CommandText = File.ReadAllText(args[2]);
    schema.ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

void Serve(TcpClient client)
{
    using var stream = client.GetStream();
    try
    {
        while (true)
        {
            var (type, message) = Receive(stream);
            var reply = new BinaryWriter(new MemoryStream());
            if (type == 0x12)
                reply.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2 });
            else if (type == 0x10)
                Login(reply, Text(message, BitConverter.ToUInt16(message, 68), BitConverter.ToUInt16(message, 70)));
            else if (type == 0x01)
            {
                int headers = BitConverter.ToInt32(message, 0);
                Run(reply, Text(message, headers, (message.Length - headers) / 2), [], false);
            }
            else if (type == 0x03)
                Rpc(reply, message);
            else if (type == 0x06)
                Done(reply, 0xFD, 0x20, 0, 0);
            Send(stream, ((MemoryStream)reply.BaseStream).ToArray());
        }
    }
    catch (IOException)
    {
    }
}

(byte, byte[]) Receive(Stream stream)
{
    var message = new MemoryStream();
    var header = new byte[8];
    do
    {
        stream.ReadExactly(header);
        var body = new byte[(header[2] << 8 | header[3]) - 8];
        stream.ReadExactly(body);
        message.Write(body);
    } while ((header[1] & 1) == 0);
    return (header[0], message.ToArray());
}

void Send(Stream stream, byte[] data)
{
    int offset = 0;
    byte packet = 1;
    do
    {
        int length = Math.Min(4088, data.Length - offset);
        bool last = offset + length == data.Length;
        stream.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 });
        stream.Write(data, offset, length);
        offset += length;
    } while (offset < data.Length);
}

string Text(byte[] data, int offset, int chars) => Encoding.Unicode.GetString(data, offset, chars * 2);

// Every login succeeds here; the user name and password are never read, whereas SQL Server checks
// them.
void Login(BinaryWriter w, string database)
{
    Token(w, 0xE3, t => { t.Write((byte)1); Name(t, database); Name(t, "master"); });
    Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)5); t.Write(collation); t.Write((byte)0); });
    Token(w, 0xAD, t => { t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 4 }); Name(t, "Microsoft SQL Server"); t.Write(new byte[] { 11, 0, 0, 0 }); });
    Token(w, 0xE3, t => { t.Write((byte)4); Name(t, "4096"); Name(t, "4096"); });
    Done(w, 0xFD, 0, 0, 0);
}

void Rpc(BinaryWriter w, byte[] m)
{
    int p = BitConverter.ToInt32(m, 0);
    int procName = BitConverter.ToUInt16(m, p);
    p += (procName == 0xFFFF ? 4 : 2 + procName * 2) + 2;
    var parameters = new List<(string, string?)>();
    while (p < m.Length)
    {
        string name = Text(m, p + 1, m[p]);
        p += 1 + m[p] * 2 + 2;
        int size = BitConverter.ToUInt16(m, p);
        p += 7;
        string? value = null;
        if (size == 0xFFFF)
        {
            bool isNull = BitConverter.ToUInt64(m, p) == ulong.MaxValue;
            p += 8;
            if (!isNull)
            {
                var chunks = new MemoryStream();
                for (; BitConverter.ToInt32(m, p) > 0; p += 4 + BitConverter.ToInt32(m, p))
                    chunks.Write(m, p + 4, BitConverter.ToInt32(m, p));
                value = Encoding.Unicode.GetString(chunks.ToArray());
                p += 4;
            }
        }
        else
        {
            int length = BitConverter.ToUInt16(m, p);
            p += 2;
            if (length != 0xFFFF)
            {
                value = Text(m, p, length / 2);
                p += length;
            }
        }
        parameters.Add((name, value));
    }
    // Every RPC is run as sp_executesql would run it: the first parameter is the statement and the
    // third onward are its parameters, whatever procedure the client named, while SQL Server runs
    // the named procedure.
    Run(w, parameters[0].Item2!, parameters.Skip(2), true);
    w.Write((byte)0x79);
    w.Write(0);
    Done(w, 0xFE, 0, 0, 0);
}

void Run(BinaryWriter w, string sql, IEnumerable<(string, string?)> parameters, bool rpc)
{
    byte done = rpc ? (byte)0xFF : (byte)0xFD;
    lock (db)
    {
        try
        {
            using var command = db.CreateCommand();
            command.CommandText = Regex.Replace(Regex.Replace(sql, @"'[^']*'|\+", m => m.Value == "+" ? "||" : m.Value),
                @"COLLATE\s+\w+_CS_\w+\s+(NOT\s+)?LIKE\s+(@\w+)", "$1GLOB like_glob($2)", RegexOptions.IgnoreCase);
            foreach (var (name, value) in parameters)
                command.Parameters.AddWithValue(name, (object?)value ?? DBNull.Value);
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0)
                    continue;
                w.Write((byte)0x81);
                w.Write((ushort)reader.FieldCount);
                // Every column is declared as NVARCHAR of 8000 bytes, and every value is sent as
                // its invariant-culture string whatever its SQLite type, whereas SQL Server sends
                // each column's own type.
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    w.Write(0);
                    w.Write((ushort)1);
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(collation);
                    Name(w, reader.GetName(i));
                }
                long rows = 0;
                for (; reader.Read(); rows++)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        var value = reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)!;
                        w.Write((ushort)(value == null ? 0xFFFF : value.Length * 2));
                        w.Write(Encoding.Unicode.GetBytes(value ?? ""));
                    }
                }
                Done(w, done, 0x11, 0xC1, rows);
            } while (reader.NextResult());
            Done(w, done, reader.RecordsAffected < 0 ? 0 : 0x10, 0, reader.RecordsAffected);
        }
        catch (SqliteException e)
        {
            Token(w, 0xAA, t =>
            {
                // Each SQLite error is raised as number 50000 with severity 16, while SQL Server
                // gives each error its own number.
                t.Write(50000);
                t.Write((byte)1);
                t.Write((byte)16);
                t.Write((ushort)e.Message.Length);
                t.Write(Encoding.Unicode.GetBytes(e.Message));
                Name(t, "KWIC");
                Name(t, "");
                t.Write(1);
            });
            Done(w, done, 0x02, 0, 0);
        }
    }
}

void Done(BinaryWriter w, byte token, int status, int command, long rows)
{
    w.Write(token);
    w.Write((ushort)status);
    w.Write((ushort)command);
    w.Write(Math.Max(rows, 0));
}

void Token(BinaryWriter w, byte token, Action<BinaryWriter> write)
{
    var body = new MemoryStream();
    write(new BinaryWriter(body));
    w.Write(token);
    w.Write((ushort)body.Length);
    w.Write(body.ToArray());
}

void Name(BinaryWriter w, string name)
{
    w.Write((byte)name.Length);
    w.Write(Encoding.Unicode.GetBytes(name));
}
