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
        /// Each getter reads its value under the current user's key below, and returns empty
        /// where the key or the value is missing; each setter writes it, creating the key.
        /// </summary>
        public static string LastUsedSourceDataFolderPath
        {
            get
            {
                string folderPath = string.Empty;

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_sMoveJobsTesterKey))
                {
                    if (key != null)
                    {
                        folderPath = (string)key.GetValue(_sSourceDataFolderPathKey, string.Empty);
                    }
                }
                return folderPath;
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_sMoveJobsTesterKey))
                {
                    key.SetValue(_sSourceDataFolderPathKey, value);
                }
            }
        }

        public static string LastUsedDestinationDataFolderPath
        {
            get
            {
                string folderPath = string.Empty;

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_sMoveJobsTesterKey))
                {
                    if (key != null)
                    {
                        folderPath = (string)key.GetValue(_sDestinationDataFolderPathKey, string.Empty);
                    }
                }
                return folderPath;
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_sMoveJobsTesterKey))
                {
                    key.SetValue(_sDestinationDataFolderPathKey, value);
                }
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

                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_sMoveJobsTesterKey))
                {
                    if (key != null)
                    {
                        folderPath = (string)key.GetValue(_sLogFolderPathKey, string.Empty);
                    }
                }
                return folderPath;
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_sMoveJobsTesterKey))
                {
                    key.SetValue(_sLogFolderPathKey, value);
                }
            }
        }

        #endregion

        private const string _sMoveJobsTesterKey = @"Software\ExampleVendor\Project Management\MoveJobsTester";
        private const string _sSourceDataFolderPathKey = "Source Data Folder Path";
        private const string _sDestinationDataFolderPathKey = "Destination Data Folder Path";
        private const string _sLogFolderPathKey = "Log Folder Path";
    }
}
