// Stand-in for the host's database engine and data session, on SQLite through Mono.Data.Sqlite:
// every data file of a company data folder is an SQLite file, and a connection to the folder
// attaches them all so that a query names tables only.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace Sage.Data.CRE
{
    /// <summary>A connection to one company data folder.</summary>
    public class CompanyDataFolderConnection : IDisposable
    {
        private readonly Dictionary<string, bool> _flags = new Dictionary<string, bool>();
        private SqliteConnection _connection;

        public CompanyDataFolderConnection(string folderPath, string userName, string password)
        {
            FolderPath = folderPath;
            UserName = userName;
            Password = password;
        }

        public string FolderPath { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }

        public void SetFlag(string name, bool value) { _flags[name] = value; }

        /// <summary>Opens the folder when it is not open: each data file in it is attached.</summary>
        public SqliteConnection Open()
        {
            if (_connection != null)
            {
                return _connection;
            }
            if (!Directory.Exists(FolderPath))
            {
                throw new DirectoryNotFoundException("The data folder " + FolderPath + " does not exist.");
            }
            SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            foreach (string file in Directory.GetFiles(FolderPath))
            {
                if (IsDataFile(file))
                {
                    using (SqliteCommand attach = new SqliteCommand("ATTACH DATABASE ? AS ?", connection))
                    {
                        attach.Parameters.Add(new SqliteParameter { Value = file });
                        attach.Parameters.Add(new SqliteParameter { Value = Path.GetFileName(file) });
                        attach.ExecuteNonQuery();
                    }
                }
            }
            _connection = connection;
            return connection;
        }

        /// <summary>An empty file or one that starts with the SQLite header.</summary>
        private static bool IsDataFile(string path)
        {
            byte[] header = new byte[16];
            using (FileStream stream = File.OpenRead(path))
            {
                int read = stream.Read(header, 0, header.Length);
                return read == 0 || (read == 16 && System.Text.Encoding.ASCII.GetString(header, 0, 15) == "SQLite format 3");
            }
        }

        public void Close()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        public void Dispose() { Close(); }
    }

    public class CRESession
    {
        public CRESession(CompanyDataFolderConnection connection) { CompanyDataFolderConnection = connection; }

        public CompanyDataFolderConnection CompanyDataFolderConnection { get; private set; }
    }

    /// <summary>The host opens one session on the company data folder the user has open.</summary>
    public static class CRESessionFactory
    {
        private static CRESession _session;

        public static CRESession OpenSession(string folderPath, string userName, string password)
        {
            _session = new CRESession(new CompanyDataFolderConnection(folderPath, userName, password));
            return _session;
        }

        public static CRESession GetCRESession() { return _session; }
    }
}

namespace Sage.Data.AOF
{
    /// <summary>Runs SQL on a data folder connection; values go in as ? parameters, in order.</summary>
    public class DataAccessor
    {
        private readonly Sage.Data.CRE.CompanyDataFolderConnection _connection;

        public DataAccessor(Sage.Data.CRE.CompanyDataFolderConnection connection) { _connection = connection; }

        public DataTable GetDataTable(string sql, params object[] parameters)
        {
            using (SqliteCommand command = Command(sql, parameters))
            using (IDataReader reader = command.ExecuteReader())
            {
                DataTable table = new DataTable();
                table.Load(reader);
                return table;
            }
        }

        public int Execute(string sql, params object[] parameters)
        {
            using (SqliteCommand command = Command(sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        private SqliteCommand Command(string sql, object[] parameters)
        {
            SqliteCommand command = new SqliteCommand(sql, _connection.Open());
            foreach (object value in parameters)
            {
                command.Parameters.Add(new SqliteParameter { Value = value });
            }
            return command;
        }
    }
}

namespace Sage.Business.CRE
{
    public enum PervasiveFileOpenerStatus
    {
        Success,
        MissingRequiredFile,
        MissingOptionalFile,
        CannotOpenFile
    }

    /// <summary>Checks that the data files on its list exist in a folder and that the engine opens them.</summary>
    public class PervasiveFileOpener
    {
        private readonly List<string> _files = new List<string>();
        private readonly string _folderPath;
        private bool _exclusive;

        /// <summary>On the company data folder of the current session.</summary>
        public PervasiveFileOpener(bool exclusive)
            : this(Sage.Data.CRE.CRESessionFactory.GetCRESession().CompanyDataFolderConnection.FolderPath, null, null, exclusive)
        {
        }

        public PervasiveFileOpener(string folderPath, string userName, string password, bool exclusive)
        {
            _folderPath = folderPath;
            _exclusive = exclusive;
            GetError = GetErrorTitle = string.Empty;
        }

        public PervasiveFileOpenerStatus GetStatus { get; private set; }
        public string GetError { get; private set; }
        public string GetErrorTitle { get; private set; }

        public void SetExclusiveSharedFileMode(bool exclusive) { _exclusive = exclusive; }
        public void AddDataFileToFileList(string fileName) { _files.Add(fileName); }
        public void RemoveDataFileFromFileList(string fileName) { _files.Remove(fileName); }

        public bool EnsureFileListAccessibility() { return Check(true); }
        public bool EnsureOptionalFileListAccessibility() { return Check(false); }

        /// <summary>
        /// A file that can't be opened fails the check at once; a missing file does too when the
        /// files are required, and otherwise is reported once all the others are opened.
        /// </summary>
        private bool Check(bool required)
        {
            string missing = null;
            foreach (string file in _files)
            {
                string path = Path.Combine(_folderPath, file);
                if (!File.Exists(path))
                {
                    if (required)
                    {
                        return Fail(PervasiveFileOpenerStatus.MissingRequiredFile, "Missing Data File",
                            string.Format("The file {0} was not found in the data folder {1}.", file, _folderPath));
                    }
                    missing = missing ?? file;
                    continue;
                }
                try
                {
                    using (SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True"))
                    {
                        connection.Open();
                        string sql = _exclusive ? "BEGIN EXCLUSIVE; ROLLBACK;" : "SELECT count(*) FROM sqlite_master";
                        new SqliteCommand(sql, connection).ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    return Fail(PervasiveFileOpenerStatus.CannotOpenFile, "Data File Cannot Be Opened",
                        string.Format("The file {0} in the data folder {1} cannot be opened: {2}", file, _folderPath, ex.Message));
                }
            }
            if (missing != null)
            {
                return Fail(PervasiveFileOpenerStatus.MissingOptionalFile, "Missing Data File",
                    string.Format("The file {0} was not found in the data folder {1}.", missing, _folderPath));
            }
            GetStatus = PervasiveFileOpenerStatus.Success;
            GetError = GetErrorTitle = string.Empty;
            return true;
        }

        private bool Fail(PervasiveFileOpenerStatus status, string title, string error)
        {
            GetStatus = status;
            GetErrorTitle = title;
            GetError = error;
            return false;
        }

        /// <summary>Creates an empty data file with the tables of another one.</summary>
        public static void CreateDataFile(string templatePath, string newPath)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + newPath))
            {
                connection.Open();
                using (SqliteCommand attach = new SqliteCommand("ATTACH DATABASE ? AS template", connection))
                {
                    attach.Parameters.Add(new SqliteParameter { Value = templatePath });
                    attach.ExecuteNonQuery();
                }
                List<string> creates = new List<string>();
                using (SqliteCommand tables = new SqliteCommand("SELECT sql FROM template.sqlite_master WHERE type = 'table'", connection))
                using (IDataReader reader = tables.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        creates.Add(reader.GetString(0));
                    }
                }
                foreach (string create in creates)
                {
                    new SqliteCommand(create, connection).ExecuteNonQuery();
                }
            }
        }
    }
}
