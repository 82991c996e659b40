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
        /// Each getter reads its value under the current user's key below, and each setter writes
        /// it (ReadValue, WriteValue).
        /// </summary>
        public static string LastUsedSourceDataFolderPath
        {
            get
            {
                return ReadValue(_sSourceDataFolderPathKey);
            }
            set
            {
                WriteValue(_sSourceDataFolderPathKey, value);
            }
        }

        public static string LastUsedDestinationDataFolderPath
        {
            get
            {
                return ReadValue(_sDestinationDataFolderPathKey);
            }
            set
            {
                WriteValue(_sDestinationDataFolderPathKey, value);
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
                return ReadValue(_sLogFolderPathKey);
            }
            set
            {
                WriteValue(_sLogFolderPathKey, value);
            }
        }

        #endregion

        /// <summary>
        /// Reads a value under the current user's key below; empty where the key or the value is
        /// missing.
        /// </summary>
        private static string ReadValue(string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_sMoveJobsTesterKey))
            {
                return key == null ? string.Empty : (string)key.GetValue(valueName, string.Empty);
            }
        }

        /// <summary>Writes a value under the current user's key below, creating the key.</summary>
        private static void WriteValue(string valueName, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_sMoveJobsTesterKey))
            {
                key.SetValue(valueName, value);
            }
        }

        private const string _sMoveJobsTesterKey = @"Software\ExampleVendor\Project Management\MoveJobsTester";
        private const string _sSourceDataFolderPathKey = "Source Data Folder Path";
        private const string _sDestinationDataFolderPathKey = "Destination Data Folder Path";
        private const string _sLogFolderPathKey = "Log Folder Path";
    }
}
