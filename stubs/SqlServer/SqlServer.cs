// Stand-in for SQL Server: a small MS-TDS 7.x server on 127.0.0.1 for pseutil's DBConnector.
// Prelogin is answered with "encryption not supported", any login is accepted, and SQL batches
// work on databases kept as entries (<name>.sql files) in its data folder:
// CREATE DATABASE, DROP DATABASE and USE act on the entries; a batch with a GO line is refused,
// as SQL Server does (GO only separates batches in client tools); any other batch is recorded, as
// given, in the current database's entry. Errors go back as ERROR tokens, as SQL Server's.
// Usage: SqlServer.exe PORT [DATA-FOLDER]   (the folder defaults to "data" beside the program)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer : StandIns.LoopbackServer
    {
        const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, TabularResult = 0x04;
        const string Name = @"\[((?:[^\]]|\]\])*)\]|([^\s;\[\]]+)";
        /// <summary>
        /// These match only a batch holding one bare statement; CREATE DATABASE with a COLLATE or
        /// file clause, or several statements in one batch, falls through and is recorded as an
        /// ordinary batch, where SQL Server would run them.
        /// </summary>
        static readonly Regex Create = new Regex(@"^\s*create\s+database\s+(?:" + Name + @")\s*;?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex Drop = new Regex(@"^\s*drop\s+database\s+(?:" + Name + @")\s*;?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex Use = new Regex(@"^\s*use\s+(?:" + Name + @")\s*;?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex Go = new Regex(@"^\s*go\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);

        readonly string dataDir;
        readonly List<TcpClient> clients = new List<TcpClient>();

        public TdsServer(int port, string dataDir)
            : base(port)
        {
            this.dataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            File.AppendAllText(EntryPath("master"), "");
        }

        public static void Main(string[] args)
        {
            string dir = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            TdsServer server = new TdsServer(int.Parse(args[0]), dir);
            server.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:{0}, databases in {1}", server.Port, dir);
            Thread.Sleep(Timeout.Infinite);
        }

        // Stops listening and drops the open connections, as a server that goes down.
        public override void Stop()
        {
            base.Stop();
            lock (clients)
                clients.ForEach(c => c.Close());
        }

        string EntryPath(string database)
        {
            return Path.Combine(dataDir, database.ToLowerInvariant() + ".sql");
        }

        protected override void Serve(TcpClient client)
        {
            lock (clients)
                clients.Add(client);
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string loginDb = "master", db = loginDb;
                try
                {
                    while (true)
                    {
                        byte type, status;
                        byte[] message = ReadMessage(stream, out type, out status);
                        if (message == null)
                            return;
                        // The client asks for the session to be reset when it takes a pooled connection.
                        if ((status & 0x18) != 0)
                            db = loginDb;
                        if (type == PreLogin)
                            Send(stream, PreLoginResponse());
                        else if (type == Login7)
                        {
                            // A database named at login is taken as given, without checking that
                            // its entry exists; SQL Server refuses a login to a database that does
                            // not exist.
                            int offset = BitConverter.ToUInt16(message, 68), length = BitConverter.ToUInt16(message, 70);
                            if (length > 0)
                                loginDb = db = Encoding.Unicode.GetString(message, offset, length * 2);
                            TokenWriter w = new TokenWriter();
                            w.EnvChangeDatabase(db, "");
                            w.LoginAck();
                            w.Done(0);
                            Send(stream, w.ToArray());
                        }
                        else if (type == SqlBatch)
                        {
                            int headers = BitConverter.ToInt32(message, 0);
                            Send(stream, Batch(Encoding.Unicode.GetString(message, headers, message.Length - headers), ref db));
                        }
                        else
                        {
                            TokenWriter w = new TokenWriter();
                            // RPC requests, attention signals and other message types get this
                            // error here, where SQL Server carries them out.
                            w.Error(40000, 1, 16, "The SQL Server stand-in runs SQL batches only.");
                            Send(stream, w.ToArray());
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // the client went away, or the server stopped
                }
            }
        }

        byte[] Batch(string sql, ref string db)
        {
            TokenWriter w = new TokenWriter();
            Match m;
            lock (this)
            {
                if ((m = Create.Match(sql)).Success)
                {
                    string name = Unquote(m);
                    if (File.Exists(EntryPath(name)))
                        w.Error(1801, 3, 16, string.Format("Database '{0}' already exists. Choose a different database name.", name));
                    else
                        File.WriteAllText(EntryPath(name), "");
                }
                else if ((m = Drop.Match(sql)).Success)
                {
                    // The current database, even master, is dropped here; SQL Server refuses to
                    // drop a database in use or a system database.
                    string name = Unquote(m);
                    if (!File.Exists(EntryPath(name)))
                        w.Error(3701, 1, 11, string.Format("Cannot drop the database '{0}', because it does not exist or you do not have permission.", name));
                    else
                        File.Delete(EntryPath(name));
                }
                else if ((m = Use.Match(sql)).Success)
                {
                    string name = Unquote(m);
                    if (!File.Exists(EntryPath(name)))
                        w.Error(911, 1, 16, string.Format("Database '{0}' does not exist. Make sure that the name is entered correctly.", name));
                    else
                    {
                        w.EnvChangeDatabase(name, db);
                        db = name;
                    }
                }
                else if (Go.IsMatch(sql))
                    w.Error(102, 1, 15, "Incorrect syntax near 'GO'.");
                else
                    File.AppendAllText(EntryPath(db), sql + Environment.NewLine + "GO" + Environment.NewLine);
            }
            w.Done((ushort)(w.Failed ? 0x0002 : 0));
            return w.ToArray();
        }

        static string Unquote(Match m)
        {
            return m.Groups[1].Success ? m.Groups[1].Value.Replace("]]", "]") : m.Groups[2].Value;
        }

        static byte[] PreLoginResponse()
        {
            // Options VERSION, ENCRYPTION (2: not supported), INSTOPT and MARS, each pointing into the data after the terminator.
            byte[] tokens = { 0, 1, 2, 4 };
            byte[][] data = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            MemoryStream ms = new MemoryStream();
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                ms.Write(new byte[] { tokens[i], (byte)(offset >> 8), (byte)offset, 0, (byte)data[i].Length }, 0, 5);
                offset += data[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (byte[] d in data)
                ms.Write(d, 0, d.Length);
            return ms.ToArray();
        }

        static byte[] ReadMessage(Stream stream, out byte type, out byte firstStatus)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = firstStatus = 0;
            bool first = true;
            while (true)
            {
                if (!ReadFully(stream, header, 8))
                    return null;
                if (first)
                {
                    type = header[0];
                    firstStatus = header[1];
                    first = false;
                }
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, body, body.Length))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                    return false;
            return true;
        }

        static void Send(Stream stream, byte[] payload)
        {
            int length = payload.Length + 8;
            stream.Write(new byte[] { TabularResult, 0x01, (byte)(length >> 8), (byte)length, 0, 0, 1, 0 }, 0, 8);
            stream.Write(payload, 0, payload.Length);
        }
    }

    // Writes the tokens of a tabular result (MS-TDS 2.2.7).
    class TokenWriter
    {
        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;

        public TokenWriter()
        {
            w = new BinaryWriter(ms, Encoding.Unicode);
        }

        public bool Failed { get; private set; }

        public byte[] ToArray()
        {
            w.Flush();
            return ms.ToArray();
        }

        static byte[] BVarChar(string s)
        {
            byte[] text = Encoding.Unicode.GetBytes(s);
            byte[] b = new byte[text.Length + 1];
            b[0] = (byte)s.Length;
            text.CopyTo(b, 1);
            return b;
        }

        void Token(byte token, params byte[][] parts)
        {
            int length = 0;
            foreach (byte[] p in parts)
                length += p.Length;
            w.Write(token);
            w.Write((ushort)length);
            foreach (byte[] p in parts)
                w.Write(p);
        }

        public void LoginAck()
        {
            // Interface SQL, TDS 7.4, program name and version.
            Token(0xAD, new byte[] { 1, 0x74, 0, 0, 4 }, BVarChar("SQL Server stand-in"), new byte[] { 15, 0, 0x07, 0xD0 });
        }

        public void EnvChangeDatabase(string newName, string oldName)
        {
            Token(0xE3, new byte[] { 1 }, BVarChar(newName), BVarChar(oldName));
        }

        public void Error(int number, byte state, byte severity, string text)
        {
            Failed = true;
            byte[] msg = Encoding.Unicode.GetBytes(text);
            Token(0xAA, BitConverter.GetBytes(number), new byte[] { state, severity }, BitConverter.GetBytes((ushort)text.Length), msg,
                  BVarChar("localhost"), BVarChar(""), BitConverter.GetBytes(1));
        }

        public void Done(ushort status)
        {
            w.Write((byte)0xFD);
            w.Write(status);
            w.Write((ushort)0);
            w.Write((ulong)0);
        }
    }
}
