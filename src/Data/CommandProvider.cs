/*
 * Supplies the SQL for each named table and a cache of custom log names to table names. Both
 * dictionaries are static, so all instances and callers share them.
 */
using System.Collections.Generic;
using System.Data;

using Sage.Data.AOF;

namespace Sage.CRE.PJMoveJobsData
{
    /// <summary>The SQL of the named commands, and the custom log table names of the source.</summary>
    public class CommandProvider
    {
        /// <summary>
        /// The ORDER BY clauses let SameRows compare rows by position.
        /// </summary>
        private static readonly Dictionary<string, string> _commands = new Dictionary<string, string>
        {
            { "PJ_Job", "SELECT * FROM PJ_Job" },
            { "PJ_Section", "SELECT * FROM PJ_Section ORDER BY SECTIONNUM" },
            { "PJ_CustomField", "SELECT * FROM PJ_CustomField ORDER BY FIELDNAME" },
            { "PJ_CustomLog", "SELECT * FROM PJ_CustomLog ORDER BY LOGNAME" }
        };

        private static readonly Dictionary<string, string> _customLogTableNames = new Dictionary<string, string>();

        public string Command(string name)
        {
            // An unknown name throws KeyNotFoundException.
            return _commands[name];
        }

        /// <summary>Log name -> table name, read from the source's PJ_CustomLog when first needed.</summary>
        public static IDictionary<string, string> CustomLogTableNames(DataAccessor source)
        {
            // A source with no custom logs leaves the cache empty, so every call queries the
            // source again.
            if (_customLogTableNames.Count == 0)
            {
                foreach (DataRow row in source.GetDataTable(_commands["PJ_CustomLog"]).Rows)
                {
                    // A repeated LOGNAME overwrites the earlier entry. A null in either column
                    // makes the string cast throw.
                    _customLogTableNames[(string)row["LOGNAME"]] = (string)row["TABLENAME"];
                }
            }
            return _customLogTableNames;
        }

        public static void EraseCustomLogTableNamesDictionary()
        {
            _customLogTableNames.Clear();
        }
    }
}
