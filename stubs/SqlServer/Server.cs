// Stand-in for SQL Server, used by the tests and the example only; the real database belongs to the host ERP.
// Listens on 127.0.0.1 and speaks TDS 7.4 as far as Mono's System.Data.SqlClient uses it (no TLS).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    public class Server
    {
        TcpListener listener;
        Database db;
        readonly List<TcpClient> clients = new List<TcpClient>();
        public int Port { get; private set; }

        public static void Main(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: mono SqlServer.exe PORT [sqlDir]"); Environment.Exit(2); }
            var s = Start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
            AppDomain.CurrentDomain.ProcessExit += (o, e) => s.Stop();
            Console.CancelKeyPress += (o, e) => s.Stop();
            Console.WriteLine("listening on 127.0.0.1:" + s.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Creates a fresh database from sqlDir (default: db beside this assembly) and listens; port 0 picks a free port.</summary>
        public static Server Start(int port, string sqlDir)
        {
            if (sqlDir == null)
            {
                sqlDir = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "db");
                if (!Directory.Exists(sqlDir)) sqlDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db");
            }
            var s = new Server { db = new Database(sqlDir) };
            s.listener = new TcpListener(IPAddress.Loopback, port);
            s.listener.Start();
            s.Port = ((IPEndPoint)s.listener.LocalEndpoint).Port;
            new Thread(s.Accept) { IsBackground = true, Name = "tds-accept" }.Start();
            return s;
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients) { foreach (var c in clients) c.Close(); clients.Clear(); }
            db.Delete();
        }

        void Accept()
        {
            try
            {
                for (int spid = 51; ; spid++)
                {
                    var c = listener.AcceptTcpClient();
                    c.NoDelay = true;
                    lock (clients) clients.Add(c);
                    var session = new Session(c, db, spid);
                    new Thread(() => { session.Run(); lock (clients) clients.Remove(c); }) { IsBackground = true, Name = "tds-" + spid }.Start();
                }
            }
            catch (Exception) { } // listener stopped
        }
    }

    /// <summary>One client connection: TDS packets in, TDS token streams out.</summary>
    class Session
    {
        readonly TcpClient client;
        readonly Stream stream;
        readonly Database db;
        readonly int spid;
        SqlSession sql;
        int packetSize = 4096;

        public Session(TcpClient c, Database db, int spid) { client = c; stream = c.GetStream(); this.db = db; this.spid = spid; }

        public void Run()
        {
            try
            {
                while (true)
                {
                    int type, status;
                    var payload = ReadMessage(out type, out status);
                    if (payload == null) return;
                    var w = new TdsWriter();
                    int size = packetSize;
                    try
                    {
                        if ((status & 0x08) != 0 && (status & 0x10) == 0) sql?.Reset(); // RESETCONNECTION
                        switch (type)
                        {
                            case 0x12: PreLogin(w); break;
                            case 0x10: Login(payload, w); break;
                            case 0x01:
                                {
                                    var r = new TdsReader(payload);
                                    r.SkipAllHeaders();
                                    sql.Batch(r.Rest(), w);
                                    break;
                                }
                            case 0x03: Rpc(payload, w); break;
                            case 0x0E: sql.TransactionRequest(payload, w); break;
                            case 0x06: w.Done(TdsWriter.DONE, TdsWriter.ATTN, 0, 0); break;
                            default: throw new SqlError("Unsupported TDS message type " + type + ".");
                        }
                    }
                    catch (Exception e) when (!(e is IOException))
                    {
                        w.Error(e is SqlError ? e.Message : e.GetType().Name + ": " + e.Message);
                        w.Done(TdsWriter.DONE, TdsWriter.ERROR, 0, 0);
                    }
                    Send(w.ToArray(), type == 0x10 ? 4096 : size);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            finally
            {
                sql?.Dispose();
                client.Close();
            }
        }

        byte[] ReadMessage(out int type, out int status)
        {
            var ms = new MemoryStream();
            var h = new byte[8];
            type = status = 0;
            for (bool first = true; ; first = false)
            {
                if (!ReadExact(h, 8)) return null;
                if (first) { type = h[0]; status = h[1]; }
                int len = (h[2] << 8 | h[3]) - 8;
                var body = new byte[len];
                if (!ReadExact(body, len)) return null;
                ms.Write(body, 0, len);
                if ((h[1] & 0x01) != 0) return ms.ToArray();
            }
        }

        bool ReadExact(byte[] buf, int n)
        {
            for (int off = 0; off < n;)
            {
                int k = stream.Read(buf, off, n - off);
                if (k <= 0) return false;
                off += k;
            }
            return true;
        }

        void Send(byte[] data, int size)
        {
            int chunk = size - 8, id = 1, off = 0;
            do
            {
                int n = Math.Min(chunk, data.Length - off);
                bool last = off + n >= data.Length;
                var p = new byte[n + 8];
                p[0] = 0x04; p[1] = (byte)(last ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                p[4] = (byte)(spid >> 8); p[5] = (byte)spid; p[6] = (byte)id++;
                Buffer.BlockCopy(data, off, p, 8, n);
                stream.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
            stream.Flush();
        }

        static void PreLogin(TdsWriter w)
        {
            // options VERSION, ENCRYPTION (NOT_SUP), INSTOPT, MARS (off), each: token, offset, length (big-endian)
            byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] tokens = { 0, 1, 2, 4 };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                w.Byte(tokens[i]); w.Byte(off >> 8); w.Byte(off); w.Byte(0); w.Byte(opts[i].Length);
                off += opts[i].Length;
            }
            w.Byte(0xFF);
            foreach (var o in opts) w.Raw(o);
        }

        /// <summary>
        /// Only the packet size and database name are read from the login record; the user name and
        /// password are never checked, so any login succeeds in this stub, unlike SQL Server, which
        /// authenticates them.
        /// </summary>
        void Login(byte[] p, TdsWriter w)
        {
            var r = new TdsReader(p) { Pos = 8 };
            int requested = r.Int();
            packetSize = Math.Max(512, Math.Min(32767, requested == 0 ? 4096 : requested));
            r.Pos = 68;
            int dbOff = r.UShort(), dbLen = r.UShort();
            r.Pos = dbOff;
            string dbName = dbLen > 0 ? r.UStr(dbLen) : "master";
            sql?.Dispose();
            sql = new SqlSession(db);
            w.LoginAck();
            // Any requested database name is accepted and echoed back as the new database, whereas
            // SQL Server fails the login when that database cannot be opened.
            w.EnvChange(1, dbName, "master");
            w.CollationChange();
            w.EnvChange(4, packetSize.ToString(), "4096");
            w.Done(TdsWriter.DONE, 0, 0, 0);
        }

        void Rpc(byte[] p, TdsWriter w)
        {
            var r = new TdsReader(p);
            r.SkipAllHeaders();
            while (!r.Eof)
            {
                int len = r.UShort();
                // Only special procedure id 10 is recognised by number; SQL Server also accepts
                // its other well-known procedure ids.
                string name = len == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "unsupported system procedure") : r.UStr(len);
                r.UShort(); // option flags
                var args = new List<KeyValuePair<string, object>>();
                while (!r.Eof && r.Peek != 0x80 && r.Peek != 0xFF)
                {
                    string pn = r.BVarChar();
                    r.Byte(); // status flags
                    args.Add(new KeyValuePair<string, object>(pn, r.TypedValue()));
                }
                if (!r.Eof) r.Byte(); // batch separator
                sql.Rpc(name, args, w, r.Eof);
            }
        }
    }
}
