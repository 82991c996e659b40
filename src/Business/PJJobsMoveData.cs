using System.Data;

using Sage.Data.CRE;
using Sage.IO;

namespace Sage.CRE.PJMoveJobsBusiness
{
    /// <summary>
    /// What the wizard pages share about one move: the source from the host's current session,
    /// the destination the user picked and the jobs the user selected.
    /// </summary>
    public class PJJobsMoveData
    {
        public PJJobsMoveData()
        {
            Source = CRESessionFactory.GetCRESession().CompanyDataFolderConnection;
            string sourceFolderPath = Source.FolderPath;
            PathUtils.AddTrailingSeparator(ref sourceFolderPath);
            SourceFolderPath = sourceFolderPath;
            UserName = Source.UserName;
            Password = Source.Password;
        }

        public CompanyDataFolderConnection Source { get; private set; }
        public string SourceFolderPath { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string DestinationFolderPath { get; set; }
        public DataTable SelectedJobs { get; set; }
    }

    /// <summary>The job status codes: 1 active, 2 future, 3 closed, 4 linked to a purchase order.</summary>
    public enum JobStatus
    {
        Actual = 1,
        Close = 3,
        PO_Link = 4
    }
}
