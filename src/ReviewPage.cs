/*
 * Supplies the wizard's review page through the IReviewPage interface, reading the move data
 * object it is given. CriteriaSummaryGridData builds the grid from a copy of the selected jobs
 * with an added column of status text, and NumberOfEntities counts the same rows. Validate asks a
 * Yes/No question before the wizard goes on. WarningPageUIElement creates this page with the data
 * object it may also store as "IMoveData".
 */
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections.Specialized;

using Sage.CRE.PJMoveJobsBusiness;
using Sage.Business.CRE.FormattingService;

namespace Sage.CRE.PJMoveJobsForms
{
	class ReviewPage : Sage.Windows.Forms.CRE.IReviewPage
	{
		/// <summary>
		/// Only the reference is kept, so SelectedJobs is read at call time and jobs chosen later
		/// in the wizard appear in the grid and the count.
		/// </summary>
		public ReviewPage(PJJobsMoveData jobsMoveData)
        {                      
            _moveJobsData = jobsMoveData;
        }

        public string CriteriaDescription
        {
            get
            {
                // No criteria text is given; callers get null, not an empty string.
                return null;
            }
        }

        public System.Data.DataView CriteriaSummaryGridData(out string gridLabel, out NameValueCollection columns)
        {
            StringRetriever stringRetriever = new StringRetriever();

            gridLabel = "";

            // Keys are table column names and values are header texts. NameValueCollection keeps
            // insertion order, and the capacity of 6 matches the six entries.
            columns = new NameValueCollection(6);

            // This column exists only in the copy, never in SelectedJobs.
            string statusColName = "TMP_STATUS_COLUMN";

            columns.Add("JNUM"                                  , stringRetriever.GetString(StringRetriever.ResourceName.resProjectJobNumberLabel));
            columns.Add("JDESC"                                 , stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageDescriptionLabel));
            columns.Add(statusColName                           , stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageStatusLabel));
            columns.Add("JTYPE"                                 , stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageTypeLabel));
            columns.Add("JACTSDT"                               , stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageActualStartDateLabel));
            columns.Add("JACTCDT"                               , stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageActualEndDateLabel));
            
            // Copy takes schema and rows, so adding the column and filling it leaves SelectedJobs
            // untouched.
            DataTable tempSummaryGridTable = _moveJobsData.SelectedJobs.Copy();            
            tempSummaryGridTable.Columns.Add(new DataColumn(statusColName, typeof(string)));

            foreach (DataRow row in tempSummaryGridTable.Rows)
            {
                // The cell is unboxed as short first, so JSTATUS must hold Int16 values; a DBNull
                // cell throws InvalidCastException.
                switch ((JobStatus)(short)row["JSTATUS"])
                {
                    case JobStatus.Actual:
                        row[statusColName] = stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageStatusActual);
                        break;
                    case JobStatus.Close:
                        row[statusColName] = stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageStatusClosed);
                        break;
                    case JobStatus.PO_Link:
                        row[statusColName] = stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageStatusPOLink);
                        break;
                    // Any other status value gets blank text instead of failing.
                    default:
                        row[statusColName] = string.Empty;
                        break;
                }
            }

            // Marks every row of the copy Unchanged, so the returned view carries no pending
            // edits.
            tempSummaryGridTable.AcceptChanges();

            return new DataView(tempSummaryGridTable);
        }

        public string DataType
        {
            get
            {
                // The text is computed once and cached; an empty result is not cached and is
                // computed again on the next read.
                if (string.IsNullOrEmpty(_strJobDesc))
                {
                    FormattingService formattingService = new FormattingService();
                    _strJobDesc = formattingService.ReplaceDescriptions("[16]");
                }

                return _strJobDesc;
            }
        }
        public bool DisplayConfirmationOption
        {
            get
            {
                return false;
            }
        }
        public int NumberOfEntities
        {
            get
            {
                return _moveJobsData.SelectedJobs.Rows.Count;
            }
        }

        public int RecommendedMax
        {
            get
            {
                // A fixed 500, whatever the number of selected jobs.
                return 500;
            }
        }
        /// <summary>
        /// The argument is not used. Button2 is the default, so pressing Enter answers No; only Yes
        /// returns true.
        /// </summary>
        public bool Validate(object workingSetObject)
        {       
            StringRetriever stringRetriever = new StringRetriever();

            DialogResult res = MessageBox.Show(stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageWarnMessage),                 
                                                stringRetriever.GetString(StringRetriever.ResourceName.resReviewPageWarnTitle), 
                                                MessageBoxButtons.YesNo, 
                                                MessageBoxIcon.None, 
                                                MessageBoxDefaultButton.Button2);
        

            if (res == DialogResult.Yes)                    
                return true;                
            
            else // User clicked "No" so take him back to Select Summary and Details page.
                return false;
        }
        private PJJobsMoveData _moveJobsData;
        private string _strJobDesc = string.Empty;
    }
}
