// Stand-ins for the host program's services that the wizard calls: the control file (ts.ctl),
// descriptions, file locations, job number order, messages, logging, tracing, paths and the list
// of installed applications.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Interop.tsDataFolder
{
    /// <summary>Reads and writes a data folder's control file, ts.ctl: Key=Value lines.</summary>
    public class DataFolderClass
    {
        public const string ControlFileName = "ts.ctl";

        public string GetCompanyName(string folderPath) { return GetValue(folderPath, "CompanyName"); }
        public string GetDataFolderDescription(string folderPath) { return GetValue(folderPath, "Description"); }
        public string GetFolderType(string folderPath) { return GetValue(folderPath, "FolderType"); }

        /// <summary>The data files that the control file places in another folder.</summary>
        public IEnumerable<string> GetFileLocations(string folderPath)
        {
            return Read(folderPath).Where(pair => pair.Key.StartsWith("Location.", StringComparison.Ordinal)).Select(pair => pair.Key.Substring(9));
        }

        public void CreateControlFile(string folderPath, string companyName, string description, string folderType)
        {
            File.WriteAllLines(Path.Combine(folderPath, ControlFileName), new[]
            {
                "CompanyName=" + companyName,
                "Description=" + description,
                "FolderType=" + folderType
            });
        }

        /// <summary>A value of a folder without a control file, or not in it, is empty.</summary>
        private string GetValue(string folderPath, string key)
        {
            return Read(folderPath).Where(pair => pair.Key == key).Select(pair => pair.Value).FirstOrDefault() ?? string.Empty;
        }

        private static IEnumerable<KeyValuePair<string, string>> Read(string folderPath)
        {
            string path = Path.Combine(folderPath, ControlFileName);
            if (!File.Exists(path))
            {
                return Enumerable.Empty<KeyValuePair<string, string>>();
            }
            return File.ReadAllLines(path).Where(line => line.Contains('=')).Select(line =>
                new KeyValuePair<string, string>(line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim())).ToList();
        }
    }
}

namespace Sage.Business.CRE.FormattingService
{
    /// <summary>
    /// Replaces description codes such as [16] with the host's term for them: I gives initial
    /// capitals, P the plural ("Move [16IP]" gives "Move Jobs").
    /// </summary>
    public class FormattingService
    {
        private static readonly Dictionary<int, string[]> _terms = new Dictionary<int, string[]>
        {
            { 16, new[] { "job", "jobs" } }
        };

        public string ReplaceDescriptions(string text)
        {
            return Regex.Replace(text, @"\[(\d+)([IP]*)\]", match =>
            {
                string[] term;
                if (!_terms.TryGetValue(int.Parse(match.Groups[1].Value), out term))
                {
                    return match.Value;
                }
                string flags = match.Groups[2].Value;
                string word = term[flags.Contains('P') ? 1 : 0];
                return flags.Contains('I') ? CultureInfo.CurrentCulture.TextInfo.ToTitleCase(word) : word;
            });
        }
    }
}

namespace Sage.Business.CRE
{
    public class FileLocationServices
    {
        /// <summary>PRINTOUTS_FOLDER, else a Printouts folder in the user's documents; ends in a separator.</summary>
        public string GetPrintoutsLocation()
        {
            string folder = Environment.GetEnvironmentVariable("PRINTOUTS_FOLDER");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Printouts");
            }
            Sage.IO.PathUtils.AddTrailingSeparator(ref folder);
            return folder;
        }
    }
}

namespace Sage.Business.AOF
{
    /// <summary>Compares job numbers section by section; numeric sections by value.</summary>
    public class SectionedComparer : IComparer<string>
    {
        private static readonly char[] _separators = { '-', '.', ' ', '/' };

        public int Compare(string x, string y)
        {
            string[] left = (x ?? string.Empty).Split(_separators);
            string[] right = (y ?? string.Empty).Split(_separators);
            for (int i = 0; i < Math.Min(left.Length, right.Length); i++)
            {
                long a, b;
                int result = long.TryParse(left[i], out a) && long.TryParse(right[i], out b)
                    ? a.CompareTo(b)
                    : string.Compare(left[i], right[i], StringComparison.OrdinalIgnoreCase);
                if (result != 0)
                {
                    return result;
                }
            }
            return left.Length.CompareTo(right.Length);
        }
    }
}

namespace Sage.Messaging
{
    /// <summary>The host's message board, which the host hands to the launcher.</summary>
    public interface IMessageBoard
    {
        void PostMessage(string messageTypeXml, object sender, object data);
    }

    public class MessageTypeDescriptor
    {
        private readonly string _id;

        public MessageTypeDescriptor(string id) { _id = id; }

        public string Xml
        {
            get { return "<MessageType Id=\"" + System.Security.SecurityElement.Escape(_id) + "\" />"; }
        }
    }
}

namespace Sage.Logging
{
    public enum LogType { File, Diagnostic }

    public enum LogSeverity { Error }

    /// <summary>An entry that Create appends to the log file (LOG_FILE, else PJMoveJobs.log in the temp folder).</summary>
    public class LogEntry
    {
        public LogType LogType { get; set; }
        public LogSeverity Severity { get; set; }
        public string Task { get; set; }
        public string Message { get; set; }
        public string Details { get; set; }

        private static string LogFilePath
        {
            get { return Environment.GetEnvironmentVariable("LOG_FILE") ?? Path.Combine(Path.GetTempPath(), "PJMoveJobs.log"); }
        }

        public void Create()
        {
            File.AppendAllText(LogFilePath, string.Format("{0:u} {1} {2} [{3}] {4}{5}{6}{5}",
                DateTime.Now, LogType, Severity, Task, Message, Environment.NewLine, Details));
        }
    }
}

namespace Sage.Diagnostics
{
    public static class InfoTrace
    {
        public static void WriteLine(object source, string message) { System.Diagnostics.Trace.TraceInformation("{0}: {1}", source, message); }
    }

    public static class ErrorTrace
    {
        public static void WriteLine(object source, string message) { System.Diagnostics.Trace.TraceError("{0}: {1}", source, message); }
    }
}

namespace Sage.IO
{
    public static class PathUtils
    {
        public static void AddTrailingSeparator(ref string path)
        {
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()) && !path.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }
        }

        /// <summary>A full path: rooted, and not relative to a drive's current folder.</summary>
        public static bool IsPath(string path)
        {
            return Path.IsPathRooted(path) && !Regex.IsMatch(path, @"^[A-Za-z]:([^\\/]|$)");
        }

        public static bool IsPathUNC(string path)
        {
            return path.StartsWith(@"\\") || path.StartsWith("//");
        }
    }
}

namespace Sage.STO.ApplicationAccessor
{
    public static class ApplicationAccessor
    {
        /// <summary>The codes listed in INSTALLED_APPLICATIONS, separated by commas.</summary>
        public static bool IsApplicationInstalled(string code)
        {
            string installed = Environment.GetEnvironmentVariable("INSTALLED_APPLICATIONS") ?? string.Empty;
            return installed.Split(',').Any(item => item.Trim().Equals(code, StringComparison.OrdinalIgnoreCase));
        }
    }
}
