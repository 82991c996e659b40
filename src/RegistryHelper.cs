using Microsoft.Win32;

namespace Sage.CRE.PJMoveJobsForms
{
    public class RegistryHelper
    {
        public RegistryHelper()
        {
        }

        #region Simple properties for getting/setting the last used values for the open data folder

        /// <summary>
        /// These getters always return empty and the setters store nothing. The key constants below
        /// are not read.
        /// </summary>
        public static string LastUsedSourceDataFolderPath
        {
            get
            {
                string folderPath = string.Empty;

                return folderPath;
            }
            set
            {
            }
        }

        public static string LastUsedDestinationDataFolderPath
        {
            get
            {
                string folderPath = string.Empty;

                return folderPath;
            }
            set
            {
            }
        }
     
        /// <summary>
        /// WarningPageUIElement treats an empty value as meaning the printouts folder should be
        /// used.
        /// </summary>
        public static string LastUsedLogFolderPath
        {
            get
            {
                string folderPath = string.Empty;

                return folderPath;
            }
            set
            {
            }
        }

        #endregion

        private const string _sMoveJobsTesterKey = @"Software\ExampleVendor\Project Management\MoveJobsTester";
        private const string _sSourceDataFolderPathKey = "Source Data Folder Path";
        private const string _sDestinationDataFolderPathKey = "Destination Data Folder Path";
        private const string _sLogFolderPathKey = "Log Folder Path";
    }
}
