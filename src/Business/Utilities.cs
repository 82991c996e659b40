/*
 * Checks the source and destination data folders before a move and prepares the destination. Each
 * public method takes the move data from the working set's "IMoveData". A method that needs the
 * destination builds a new connection from DestinationFolderPath and the source's user name and
 * password, then disposes it. The source connection is shared and stays open. The checks on
 * sections, custom fields and custom logs compare a destination table's rows with the source's,
 * using CommandProvider's ordered queries. PrepareDestinationFolder creates what the destination
 * lacks, copies the definition rows and then checks that the PJ files open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using Interop.tsDataFolder;
using Sage.AOF;
using Sage.Business.CRE;
using Sage.CRE.PJMoveJobsData;
using Sage.Data.AOF;
using Sage.Data.CRE;

namespace Sage.CRE.PJMoveJobsBusiness
{
    /// <summary>
    /// The checks of the source and destination data folders, and the preparation of the
    /// destination. Each reads the move data from the working set's "IMoveData".
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// GetFolderType parses the control file's type text into these names, ignoring case, so
        /// any other non-empty text makes Enum.Parse throw.
        /// </summary>
        public enum FolderType { Standalone, AccpacData }

        /// <summary>
        /// Names relative to a data folder. The accessibility check, the alternate-location check
        /// and the preparation all walk this list.
        /// </summary>
        private static readonly string[] _pjFiles = { "master.PJM", "document.PJD", "correspondence.PJC", "FieldReports.PJF", "log.PJL" };

        /// <summary>
        /// The cast throws if the working set holds an object of another type under that key.
        /// </summary>
        private static PJJobsMoveData MoveData(WorkingSet ws)
        {
            return (PJJobsMoveData)ws.GetValue("IMoveData");
        }

        private static CompanyDataFolderConnection Destination(PJJobsMoveData moveData)
        {
            // Each call gives a new connection that the caller owns and disposes with using,
            // unlike moveData.Source.
            return new CompanyDataFolderConnection(moveData.DestinationFolderPath, moveData.UserName, moveData.Password);
        }

        #region Folder checks

        public static FolderType GetSourceFolderType(WorkingSet ws)
        {
            return GetFolderType(MoveData(ws).SourceFolderPath);
        }

        public static FolderType GetDestinationFolderType(WorkingSet ws)
        {
            return GetFolderType(MoveData(ws).DestinationFolderPath);
        }

        /// <summary>The type its control file names; a folder without one is Standalone.</summary>
        private static FolderType GetFolderType(string folderPath)
        {
            string folderType = new DataFolderClass().GetFolderType(folderPath);
            // For example, "accpacdata" gives AccpacData because the parse ignores case, and ""
            // gives Standalone.
            return folderType.Length == 0 ? FolderType.Standalone : (FolderType)Enum.Parse(typeof(FolderType), folderType, true);
        }

        public static bool Ts_ctlExistInDestination(PJJobsMoveData moveData)
        {
            // Only the presence of the control file is checked, not its content.
            return File.Exists(Path.Combine(moveData.DestinationFolderPath, DataFolderClass.ControlFileName));
        }

        public static bool ABM_ExistInDestination(PJJobsMoveData moveData)
        {
            return File.Exists(Path.Combine(moveData.DestinationFolderPath, "master.ABM"));
        }

        /// <summary>True when a file can be created and deleted in the folder.</summary>
        public static bool DoesUserHaveAccessRights(string folderPath)
        {
            // A GUID in "N" form (32 hex digits, no hyphens) keeps the probe from clashing with an
            // existing file.
            string probe = Path.Combine(folderPath, Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                // Writing tests the right to create a file, and the delete tests the right to
                // remove it.
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                // DirectoryNotFoundException is an IOException, so a missing folder also gives
                // false. Other exceptions, such as one for a malformed path, reach the caller.
                return false;
            }
        }

        /// <summary>The same full path, with trailing separators and case ignored.</summary>
        public static bool ArePathsSame(string firstPath, string secondPath)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // GetFullPath resolves relative parts, so "C:\Data\..\Data\" and "c:\data" both become
            // "c:\data" after trimming and compare equal.
            return string.Equals(Path.GetFullPath(firstPath).TrimEnd(separators), Path.GetFullPath(secondPath).TrimEnd(separators),
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when the engine opens the destination and answers a query.</summary>
        public static bool IsPervasiveOnDestination(WorkingSet ws)
        {
            try
            {
                using (CompanyDataFolderConnection destination = Destination(MoveData(ws)))
                {
                    // The result is discarded. Only whether the query throws matters.
                    new DataAccessor(destination).GetDataTable("SELECT 1");
                }
                return true;
            }
            catch (Exception)
            {
                // Any failure counts as false, whether the folder is missing, the credentials are
                // wrong or the query fails.
                return false;
            }
        }

        /// <summary>
        /// Puts the five PJ files on the opener's list and checks them as optional ones, of which
        /// a missing file is fine. No caller asks for required files.
        /// </summary>
        public static bool AreMoveJobsFilesAccessible(WorkingSet ws, ref PervasiveFileOpener fileOpener, bool requireFiles)
        {
            // Files are appended to the caller's opener, so a second call on the same opener lists
            // each file twice.
            foreach (string file in _pjFiles)
            {
                fileOpener.AddDataFileToFileList(file);
            }
            // A false result whose status is MissingOptionalFile still counts as accessible. Only
            // another failing status gives false.
            return fileOpener.EnsureOptionalFileListAccessibility() || fileOpener.GetStatus == PervasiveFileOpenerStatus.MissingOptionalFile;
        }

        /// <summary>Closes the source connection, so the next query opens it afresh.</summary>
        public static void ResetSourceConnection(WorkingSet ws)
        {
            // Every holder of this move data shares the same Source object, so later users see it
            // closed.
            MoveData(ws).Source.Close();
        }

        public static bool AreThereAlternatePJFileLocationsInSource(WorkingSet ws)
        {
            return AreThereAlternatePJFileLocations(MoveData(ws).SourceFolderPath);
        }

        public static bool AreThereAlternatePJFileLocationsInDestination(WorkingSet ws)
        {
            return AreThereAlternatePJFileLocations(MoveData(ws).DestinationFolderPath);
        }

        private static bool AreThereAlternatePJFileLocations(string folderPath)
        {
            // Names are compared without case. An empty result gives false.
            return new DataFolderClass().GetFileLocations(folderPath).Any(file => _pjFiles.Contains(file, StringComparer.OrdinalIgnoreCase));
        }

        public static bool ValidateSections(WorkingSet ws)
        {
            return AreDefinitionsTheSame(ws, "PJ_Section");
        }

        public static bool AreCustomFieldsTheSame(WorkingSet ws)
        {
            return AreDefinitionsTheSame(ws, "PJ_CustomField");
        }

        public static bool AreCustomLogsTheSame(WorkingSet ws)
        {
            return AreDefinitionsTheSame(ws, "PJ_CustomLog");
        }

        /// <summary>The destination has no rows of the table (or no table), or the source's rows.</summary>
        private static bool AreDefinitionsTheSame(WorkingSet ws, string table)
        {
            PJJobsMoveData moveData = MoveData(ws);
            using (CompanyDataFolderConnection destination = Destination(moveData))
            {
                // The destination is read first. When it is empty, the || stops there and the
                // source is never queried. For example, 0 destination rows gives true; 3 matching
                // rows gives true; 3 destination rows against 2 source rows gives false.
                DataTable destinationRows = Definitions(destination, table);
                return destinationRows.Rows.Count == 0 || SameRows(Definitions(moveData.Source, table), destinationRows);
            }
        }

        private static DataTable Definitions(CompanyDataFolderConnection connection, string table)
        {
            // A missing table gives an empty DataTable with no columns, so it counts as empty
            // instead of failing. A name absent from CommandProvider's list throws
            // KeyNotFoundException.
            return TableExists(connection, table) ? new DataAccessor(connection).GetDataTable(new CommandProvider().Command(table)) : new DataTable();
        }

        private static bool TableExists(CompanyDataFolderConnection connection, string table)
        {
            return Convert.ToInt32(new DataAccessor(connection).GetDataTable("SELECT count(*) FROM pragma_table_info(?)", table).Rows[0][0]) > 0;
        }

        /// <summary>Row for row, each of the source's columns holds the same value.</summary>
        private static bool SameRows(DataTable source, DataTable destination)
        {
            // Rows are matched by position, so both sides must come in the same order.
            // CommandProvider's ORDER BY clauses give that order.
            if (source.Rows.Count != destination.Rows.Count)
            {
                return false;
            }
            for (int i = 0; i < source.Rows.Count; i++)
            {
                // Only the source's columns are checked. Extra destination columns are ignored,
                // and a source column absent from the destination fails the match.
                foreach (DataColumn column in source.Columns)
                {
                    // Values are compared as invariant-culture strings, so an int 5 matches a long
                    // 5, and DBNull becomes "" and so matches an empty string.
                    if (!destination.Columns.Contains(column.ColumnName) ||
                        !Equals(Convert.ToString(source.Rows[i][column], System.Globalization.CultureInfo.InvariantCulture),
                                Convert.ToString(destination.Rows[i][column.ColumnName], System.Globalization.CultureInfo.InvariantCulture)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region Preparing the destination

        /// <summary>
        /// Makes the destination ready for the jobs; each step does only what is not yet done, so
        /// it can run again. Runs on the preprocessing page's worker thread.
        /// </summary>
        public static void PrepareDestinationFolder(WorkingSet ws)
        {
            PJJobsMoveData moveData = MoveData(ws);
            string destinationFolderPath = moveData.DestinationFolderPath;
            DataFolderClass dataFolder = new DataFolderClass();

            if (!Ts_ctlExistInDestination(moveData))
            {
                // The arguments are evaluated before the call. The company name comes from the
                // source folder, and the description is the working set's "DataFolderDescription"
                // cast to string.
                dataFolder.CreateControlFile(destinationFolderPath, dataFolder.GetCompanyName(moveData.SourceFolderPath),
                    (string)ws.GetValue("DataFolderDescription"), GetDestinationFolderType(ws).ToString());
            }

            foreach (string file in _pjFiles)
            {
                string sourceFile = Path.Combine(moveData.SourceFolderPath, file);
                string destinationFile = Path.Combine(destinationFolderPath, file);
                // A file is created only when the source has it and the destination does not. An
                // existing destination file is left as it is, so a rerun never overwrites it.
                if (File.Exists(sourceFile) && !File.Exists(destinationFile))
                {
                    PervasiveFileOpener.CreateDataFile(sourceFile, destinationFile);
                }
            }

            using (CompanyDataFolderConnection destination = Destination(moveData))
            {
                // Section failures are not wrapped and reach the caller as their own exception
                // type.
                CopyDefinitions(moveData, destination, "PJ_Section");
                try
                {
                    CopyDefinitions(moveData, destination, "PJ_CustomField");
                }
                catch (Exception ex)
                {
                    // Wrapping lets the preprocessing page tell a custom-field failure apart from
                    // the other failures.
                    throw new MoveJobsCustomFieldsException(ex.Message, ex);
                }
                try
                {
                    CopyDefinitions(moveData, destination, "PJ_CustomLog");
                    // The names come from CommandProvider's static cache. After the first fill
                    // they stay the same until EraseCustomLogTableNamesDictionary is called.
                    foreach (string table in CommandProvider.CustomLogTableNames(new DataAccessor(moveData.Source)).Values)
                    {
                        // Copying PJ_CustomLog rows does not create the log tables. Each table the
                        // source names must already exist in the destination, or the
                        // InvalidOperationException below is wrapped as a custom-logs exception.
                        if (!TableExists(destination, table))
                        {
                            throw new InvalidOperationException("The custom log table " + table + " is missing from the destination.");
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new MoveJobsCustomLogsException(ex.Message, ex);
                }
            }

            // The last argument false gives the opener shared mode. It runs after the files above
            // were created, so it checks what this method left.
            PervasiveFileOpener fileOpener = new PervasiveFileOpener(destinationFolderPath, moveData.UserName, moveData.Password, false);
            if (!AreMoveJobsFilesAccessible(ws, ref fileOpener, false))
            {
                // The message and title come from the opener's last failed check.
                MoveJobsPJFilesAccessibilityException fileEx = new MoveJobsPJFilesAccessibilityException(fileOpener.GetError);
                fileEx.Data["ErrorTitle"] = fileOpener.GetErrorTitle;
                throw fileEx;
            }
        }

        /// <summary>
        /// Copies the source's rows of a definition table where the destination has none; rows
        /// that differ from the source's throw.
        /// </summary>
        private static void CopyDefinitions(PJJobsMoveData moveData, CompanyDataFolderConnection destination, string table)
        {
            DataTable sourceRows = Definitions(moveData.Source, table);
            DataTable destinationRows = Definitions(destination, table);
            // When the destination already has rows, they are only verified. A rerun after a
            // successful copy therefore passes, because the rows now equal the source's.
            if (destinationRows.Rows.Count > 0)
            {
                if (!SameRows(sourceRows, destinationRows))
                {
                    throw new InvalidOperationException("The rows of " + table + " in the destination differ from the source's.");
                }
                return;
            }
            // The columns come from the source's result, so the destination table must have every
            // one of them. When the source lacks the table, there are no rows, and the statement
            // is built but never run.
            List<string> columns = sourceRows.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToList();
            // For columns A and B of PJ_Section this gives "INSERT INTO PJ_Section (A, B) VALUES
            // (?, ?)". ItemArray supplies the values in the same column order.
            string insert = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, string.Join(", ", columns),
                string.Join(", ", columns.Select(column => "?")));
            DataAccessor accessor = new DataAccessor(destination);
            foreach (DataRow row in sourceRows.Rows)
            {
                // Each row is a separate Execute call. If one fails, the rows already inserted
                // remain, and a later run compares them with the source.
                accessor.Execute(insert, row.ItemArray);
            }
        }

        #endregion
    }
}
