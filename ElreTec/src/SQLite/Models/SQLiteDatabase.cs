/*
 * One SQLite database file and its connection. The file is created on first open when
 * createIfMissing is set. Writes and reads share the file through several connections (the
 * measurement store keeps one open, the device list opens its own), so the journal is WAL by
 * default: readers then never block the writer.
 */
using System.Data.SQLite;
using System.IO;

namespace SQLite.Models
{
    public class SQLiteDatabase
    {
        private readonly string _path;
        private readonly bool _createIfMissing;
        private readonly bool _pooling;
        private readonly JournalMode _journalMode;

        public SQLiteDatabase(string path, bool createIfMissing, bool pooling, JournalMode journalMode = JournalMode.WAL)
        {
            _path = path;
            _createIfMissing = createIfMissing;
            _pooling = pooling;
            _journalMode = journalMode;
        }

        public SQLiteConnection Connection { get; private set; }

        public void OpenConnection(bool readOnly)
        {
            if (_createIfMissing && !File.Exists(_path))
                SQLiteConnection.CreateFile(_path);
            var csb = new SQLiteConnectionStringBuilder
            {
                DataSource = _path,
                Pooling = _pooling,
                ReadOnly = readOnly,
                FailIfMissing = !_createIfMissing,
                BusyTimeout = 5000
            };
            Connection = new SQLiteConnection(csb.ToString());
            Connection.Open();
            if (!readOnly)
                using (var cmd = new SQLiteCommand("PRAGMA journal_mode=" + _journalMode, Connection))
                    cmd.ExecuteNonQuery();
        }

        public void CloseConnection()
        {
            Connection?.Dispose();
            Connection = null;
        }
    }
}
