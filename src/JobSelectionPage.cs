/*
 * Lets the user pick which jobs to move: the job table is fetched on a background thread while a
 * wait animation shows, then bound to a grid with an added check box column, and the chosen rows
 * are stored for later steps when the user advances. The Load event starts the worker;
 * LoadJobTable runs off the UI thread and only returns a DataTable; LoadDataThreadFinished then
 * either shows the no-jobs panel or adds helper columns, fills them and shows the grid. The link
 * labels and the header click change the check boxes in place, and OnElementDeactivate turns the
 * checked rows into a trimmed copy of the table. Next and Back stay disabled while loading,
 * through the navigation events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Sage.Business.AOF;
using Sage.CRE.PJMoveJobsBusiness;
using Sage.CRE.PJMoveJobsData;
using Sage.Data.AOF;
using Sage.Windows.Forms;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.CRE;

namespace Sage.CRE.PJMoveJobsForms
{
    /// <summary>
    /// Wizard page holding three overlapping panels (wait, no jobs, job grid), of which
    /// ActivatePanel shows exactly one.
    /// </summary>
    public class JobSelectionPage : UIElementsBase, IEnableNavigationButtons
    {
        /// <summary>
        /// These four columns exist only for the grid; OnElementDeactivate removes them again
        /// before the selected rows are handed on.
        /// </summary>
        private const string _moveColumnName = "NewBoolCheckboxColumnForSelectingJob";
        private const string _hiddenOrderedIndexName = "HiddenOrderedIndexName";
        private const string _jobStatusNameColumn = "JobStatusName";
        private const string _comparableJobNumColumn = "JobNum";

        /// <summary>
        /// Direction of the last check box column sort; each header click flips it before sorting,
        /// so the first click sorts descending.
        /// </summary>
        private ListSortDirection _moveColumnSortDir = ListSortDirection.Ascending;
        /// <summary>
        /// Kept in a field so jobSelectionDataGridMouseDown can unhook the same delegate after the
        /// first click.
        /// </summary>
        private MouseEventHandler _mouseDownHandler;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView _jobSelectionDataGrid;
        private System.Windows.Forms.Label _selectLabel;
        private System.Windows.Forms.LinkLabel _selectAllLinkLabel;
        private System.Windows.Forms.LinkLabel _selectClosedLinkLabel;
        private System.Windows.Forms.LinkLabel _selectNoneLinkLabel;
        private System.Windows.Forms.Panel _waitProgressControlPanel;
        private Sage.Windows.Forms.Controls.WaitProgressControl _waitProgressControl;
        private System.Windows.Forms.Panel _jobSelectionPanel;
        private System.ComponentModel.BackgroundWorker _loadDataBackgroundWorker;
        private System.Windows.Forms.Panel _noJobsPanel;
        private System.Windows.Forms.TextBox _noJobsTextBox;

        /// <summary>
        /// Starts true and becomes false only when loading ends with zero rows or an error;
        /// OnElementDeactivate then blocks Next and Back.
        /// </summary>
        private bool _jobsExist = true;

        public JobSelectionPage(object workingSet)
            : base(workingSet)
        {
            InitializeComponent();

            // The minimum width set on the description column during loading stays in force until
            // this first mouse down on the grid.
            _mouseDownHandler = new MouseEventHandler(jobSelectionDataGridMouseDown);
            _jobSelectionDataGrid.MouseDown += _mouseDownHandler;

            StringRetriever sr = new StringRetriever();
            // Set here and not in the designer, which leaves ControlText as an empty array.
            _waitProgressControl.ControlText = new string[] { sr.GetString(StringRetriever.ResourceName.ParsingLabel) };
            Description = sr.GetString(StringRetriever.ResourceName.JobSelectionPageDescriptionLabel);
            _noJobsTextBox.Text = sr.GetString(StringRetriever.ResourceName.NoJobsOfTypeTextBox);
        }

        private enum PanelEnum { WaitPanel, NoJobsPanel, JobGridPanel };

        /// <summary>
        /// All three panels sit at nearly the same location, so besides setting visibility the
        /// chosen panel is brought to the front so it is not hidden behind another.
        /// </summary>
        private void ActivatePanel(PanelEnum pe)
        {
            _waitProgressControlPanel.Visible = (pe == PanelEnum.WaitPanel);
            _waitProgressControl.Visible = (pe == PanelEnum.WaitPanel);
            _noJobsPanel.Visible = (pe == PanelEnum.NoJobsPanel);
            _noJobsTextBox.Visible = (pe == PanelEnum.NoJobsPanel);
            _jobSelectionDataGrid.Visible = (pe == PanelEnum.JobGridPanel);
            _jobSelectionPanel.Visible = (pe == PanelEnum.JobGridPanel);

            switch (pe)
            {
                case PanelEnum.WaitPanel:
                    _waitProgressControlPanel.BringToFront();
                    break;

                case PanelEnum.NoJobsPanel:
                    _noJobsPanel.BringToFront();
                    break;

                case PanelEnum.JobGridPanel:
                    _jobSelectionPanel.BringToFront();
                    break;
            }
        }

        private void JobSelectionPage_Load(object sender, EventArgs e)
        {
            ActivatePanel(PanelEnum.WaitPanel);
            _waitProgressControl.Start();

            // Disabled before the worker starts and re-enabled only in LoadDataThreadFinished, on
            // both the empty and the filled path.
            DisableNextAndBackButtons();

            _loadDataBackgroundWorker.RunWorkerAsync();
        }

        private void LoadDataThreadFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            StringRetriever sr = new StringRetriever();
            // The table built in LoadJobTable arrives here on the UI thread, so grid work is
            // allowed from this point. A failed query leaves no table: its error takes the place
            // of the no-jobs message.
            if (null != e.Error)
            {
                _noJobsTextBox.Text = e.Error.Message;
            }
            // An empty table sends the error case down the same no-jobs path as a query returning
            // nothing, so the error text appears where the no-jobs message would.
            DataTable tempTable = (null != e.Error) ? new DataTable() : (DataTable)e.Result;

            if (0 >= tempTable.Rows.Count)
            {
                // No jobs found, show the message panel
                _waitProgressControl.Stop();

                EnableNextAndBackButtons();
                ActivatePanel(PanelEnum.NoJobsPanel);

                _jobsExist = false;

                return;
            }

            BindingSource bSource = new BindingSource();

            // Helper columns are added before binding so the grid creates a column for each;
            // JobNum is typed as the private JobNum class so sorting that column compares through
            // JobNum.CompareTo.
            tempTable.Columns.Add(new DataColumn(_moveColumnName, typeof(bool)));
            tempTable.Columns.Add(new DataColumn(_hiddenOrderedIndexName, typeof(int)));
            tempTable.Columns.Add(new DataColumn(_jobStatusNameColumn, typeof(string)));
            tempTable.Columns.Add(new DataColumn(_comparableJobNumColumn, typeof(JobNum)));

            bSource.DataSource = tempTable;
            _jobSelectionDataGrid.DataSource = bSource;

            // Set only after the DataSource has been assigned, so the columns generated by the
            // binding are kept.
            _jobSelectionDataGrid.AutoGenerateColumns = false;

            // Make the columns visible w/ appropriate names
            foreach (DataGridViewColumn gridCol in _jobSelectionDataGrid.Columns)
            {
                // Query columns are matched by name; any column not listed falls to the default
                // case and is hidden, and JNUM and JSTATUS stay hidden because their displayable
                // forms are the JobNum and JobStatusName columns.
                switch (gridCol.Name)
                {
                    case _moveColumnName:
                        gridCol.HeaderText = sr.GetString(StringRetriever.ResourceName.MoveGridHeader);
                        gridCol.ReadOnly = false;
                        gridCol.DisplayIndex = 0;
                        gridCol.DividerWidth = 2;
                        // Programmatic means a header click does not sort this column by itself;
                        // jobSelectionDataGridColumnHeaderClicked does the sorting.
                        gridCol.SortMode = DataGridViewColumnSortMode.Programmatic;
                        gridCol.Frozen = true;
                        break;

                    case _hiddenOrderedIndexName:
                        gridCol.ReadOnly = false;
                        gridCol.SortMode = DataGridViewColumnSortMode.Programmatic;
                        gridCol.Visible = false;
                        break;

                    case "JNUM":
                        gridCol.ReadOnly = true;
                        gridCol.Visible = false;
                        break;

                    case "JDESC":
                        gridCol.HeaderText = sr.GetString(StringRetriever.ResourceName.DescriptionGridHeader);
                        gridCol.ReadOnly = true;
                        // Keeps the description wide when AutoResizeColumns runs at the end of
                        // loading; the first mouse down lowers this to 5 so the user can narrow
                        // it.
                        gridCol.MinimumWidth = 325;
                        break;

                    case "JSTATUS":
                        gridCol.ReadOnly = true;
                        gridCol.Visible = false;
                        break;

                    case _jobStatusNameColumn:
                        gridCol.HeaderText = sr.GetString(StringRetriever.ResourceName.StatusGridHeader);
                        gridCol.ReadOnly = true;
                        break;

                    case "JTYPE":
                        gridCol.HeaderText = sr.GetString(StringRetriever.ResourceName.TypeGridHeader);
                        gridCol.ReadOnly = true;
                        break;

                    case "JACTSDT":
                        gridCol.HeaderText = sr.GetString(StringRetriever.ResourceName.StartDateGridHeader);
                        gridCol.ReadOnly = true;
                        break;

                    case "JACTCDT":
                        gridCol.HeaderText = sr.GetString(StringRetriever.ResourceName.EndDateGridHeader);
                        gridCol.ReadOnly = true;
                        break;

                    case _comparableJobNumColumn:
                        gridCol.HeaderText = sr.GetString(StringRetriever.ResourceName.JobsGridHeader);
                        gridCol.ReadOnly = true;
                        break;

                    default:
                        gridCol.Visible = false;
                        break;
                }
            }

            // The check box column already has display index 0, so the visible columns follow it
            // as 1 to 6: job, description, status, type, start date, end date.
            int displayOrder = 1;
            _jobSelectionDataGrid.Columns[_comparableJobNumColumn].DisplayIndex = displayOrder++;
            _jobSelectionDataGrid.Columns["JDESC"].DisplayIndex = displayOrder++;
            _jobSelectionDataGrid.Columns[_jobStatusNameColumn].DisplayIndex = displayOrder++;
            _jobSelectionDataGrid.Columns["JTYPE"].DisplayIndex = displayOrder++;
            _jobSelectionDataGrid.Columns["JACTSDT"].DisplayIndex = displayOrder++;
            _jobSelectionDataGrid.Columns["JACTCDT"].DisplayIndex = displayOrder++;

            // Loop through all the rows and set the default bool value to 'false'
            for (int i = (_jobSelectionDataGrid.Rows.Count - 1); 0 <= i; i--)
            {
                // Set the job status name and own comparable class
                switch ((short)_jobSelectionDataGrid.Rows[i].Cells["JSTATUS"].Value)
                {
                    // The cast to short requires JSTATUS to hold a short; the status name written
                    // here is also what the Closed link compares against, and unknown statuses get
                    // an empty string so that comparison never sees null.
                    case (short)JobStatus.Actual:
                        _jobSelectionDataGrid.Rows[i].Cells[_jobStatusNameColumn].Value = sr.GetString(StringRetriever.ResourceName.ActiveStatusCell);
                        break;
                    case 2: // Future
                        _jobSelectionDataGrid.Rows[i].Cells[_jobStatusNameColumn].Value = sr.GetString(StringRetriever.ResourceName.FutureStatusCell);
                        break;
                    case (short)JobStatus.Close:
                        _jobSelectionDataGrid.Rows[i].Cells[_jobStatusNameColumn].Value = sr.GetString(StringRetriever.ResourceName.ClosedStatusCell);
                        break;
                    default:
                        _jobSelectionDataGrid.Rows[i].Cells[_jobStatusNameColumn].Value = "";
                        break;
                }

                _jobSelectionDataGrid.Rows[i].Cells[_moveColumnName].Value = false;
                // Wraps the raw job number so the visible job column sorts by JobNum.CompareTo
                // rather than by plain string order.
                _jobSelectionDataGrid.Rows[i].Cells[_comparableJobNumColumn].Value = new JobNum(_jobSelectionDataGrid.Rows[i].Cells["JNUM"].Value.ToString());
            }
            ((DataTable)((BindingSource)_jobSelectionDataGrid.DataSource).DataSource).AcceptChanges();

            // The rows get their initial job-number order through JobNum, and this column shows
            // the sort glyph.
            _jobSelectionDataGrid.Sort(_jobSelectionDataGrid.Columns[_comparableJobNumColumn], System.ComponentModel.ListSortDirection.Ascending);

            _waitProgressControl.Stop();

            EnableNextAndBackButtons();
            ActivatePanel(PanelEnum.JobGridPanel);

            _jobSelectionDataGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// DoWork handler of the background worker; whatever is put in e.Result, or any exception
        /// thrown here, reaches LoadDataThreadFinished through RunWorkerCompletedEventArgs.
        /// </summary>
        private void LoadJobTable(object sender, DoWorkEventArgs e)
        {
            // CAREFUL! DON'T USE ANY GUI FUNCTIONALITY IN THIS FUNCTION.  IT RUNS IN ITS OWN THREAD!
            PJJobsMoveData moveData = (PJJobsMoveData)WorkingSetReference().GetValue("IMoveData");
            // The data source comes from the PJJobsMoveData stored under "IMoveData" in the
            // working set; the same object later receives SelectedJobs.
            DataAccessor da = new DataAccessor(moveData.Source);
            CommandProvider cp = new CommandProvider();

            e.Result = da.GetDataTable(cp.Command("PJ_Job")); // This line can take a while if there are lots of jobs
        }

        #region Events
        private void jobSelectionDataGridColumnHeaderClicked(object sender, DataGridViewCellMouseEventArgs e)
        {
            // since there is only one cell in the header, we simply check that the header is clicked; we are not looking for a particular cell value
            if ((-1 == e.RowIndex) && (e.ColumnIndex == _jobSelectionDataGrid.Columns[_moveColumnName].Index))
            {
                // Only the check box column is handled here, because its SortMode is Programmatic;
                // other columns sort through the grid.
                int curRow;
                Cursor.Current = Cursors.WaitCursor;
                _moveColumnSortDir = (ListSortDirection.Ascending == _moveColumnSortDir) ? ListSortDirection.Descending : ListSortDirection.Ascending;
                curRow = _jobSelectionDataGrid.FirstDisplayedScrollingRowIndex;
                // First sort by the check box values, for example checked rows before unchecked
                // when descending.
                _jobSelectionDataGrid.Sort(_jobSelectionDataGrid.Columns[_moveColumnName], _moveColumnSortDir);
                // Store the row index (which corresponds to the sorted entries)
                foreach (DataGridViewRow checkBoxRow in _jobSelectionDataGrid.Rows)
                {
                    // Each row's position after that sort is written into the hidden column, so
                    // sorting by the hidden column reproduces the same order. Because the view is
                    // then no longer sorted on the check box column, later ticks do not make rows
                    // jump to a new position.
                    checkBoxRow.Cells[_hiddenOrderedIndexName].Value = checkBoxRow.Index;
                }
                ((DataTable)((BindingSource)_jobSelectionDataGrid.DataSource).DataSource).AcceptChanges();
                // Sort them by the stored index
                _jobSelectionDataGrid.Sort(_jobSelectionDataGrid.Columns[_hiddenOrderedIndexName], System.ComponentModel.ListSortDirection.Ascending);

                // Set the arrow glyph to point the way we just sorted
                _jobSelectionDataGrid.Columns[_moveColumnName].HeaderCell.SortGlyphDirection = (_moveColumnSortDir == ListSortDirection.Ascending) ? SortOrder.Ascending : SortOrder.Descending;

                // Restore the scroll position
                _jobSelectionDataGrid.FirstDisplayedScrollingRowIndex = curRow;
                Cursor.Current = Cursors.Default;
            }
        }

        // Implemented when user clicks 'None' in the "Select:" dialog
        private void _selectNoneLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Select None, All and Closed share this shape: remember the scroll position, write
            // every check box, accept the changes, then scroll back so the visible rows do not
            // move.
            int curRow;
            Cursor.Current = Cursors.WaitCursor;
            curRow = _jobSelectionDataGrid.FirstDisplayedScrollingRowIndex;

            foreach (DataGridViewRow gridRow in _jobSelectionDataGrid.Rows)
            {
                gridRow.Cells[_moveColumnName].Value = false;
            }
            ((DataTable)((BindingSource)_jobSelectionDataGrid.DataSource).DataSource).AcceptChanges();

            _jobSelectionDataGrid.FirstDisplayedScrollingRowIndex = curRow;
            Cursor.Current = Cursors.Default;
        }

        // Implemented when user clicks 'All' in the "Select:" dialog
        private void _selectAllLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int curRow;
            Cursor.Current = Cursors.WaitCursor;
            curRow = _jobSelectionDataGrid.FirstDisplayedScrollingRowIndex;

            foreach (DataGridViewRow gridRow in _jobSelectionDataGrid.Rows)
            {
                gridRow.Cells[_moveColumnName].Value = true;
            }
            ((DataTable)((BindingSource)_jobSelectionDataGrid.DataSource).DataSource).AcceptChanges();

            _jobSelectionDataGrid.FirstDisplayedScrollingRowIndex = curRow;
            Cursor.Current = Cursors.Default;
        }

        // Implemented when user clicks 'Closed' in the "Select:" dialog
        private void _selectClosedLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            StringRetriever sr = new StringRetriever();
            int curRow = _jobSelectionDataGrid.FirstDisplayedScrollingRowIndex;

            foreach (DataGridViewRow gridRow in _jobSelectionDataGrid.Rows)
            {
                // Matches on the localized status text written during loading, so Closed selects
                // exactly the rows whose JSTATUS took the closed branch there; every other row is
                // unchecked, not left as it was.
                if (((string)gridRow.Cells[_jobStatusNameColumn].Value).Equals(sr.GetString(StringRetriever.ResourceName.ClosedStatusCell)))
                {
                    gridRow.Cells[_moveColumnName].Value = true;
                }
                else
                {
                    gridRow.Cells[_moveColumnName].Value = false;
                }
            }

            ((DataTable)((BindingSource)_jobSelectionDataGrid.DataSource).DataSource).AcceptChanges();
            _jobSelectionDataGrid.FirstDisplayedScrollingRowIndex = curRow;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// On the first mouse down, lowers the minimum width of the description column and unhooks itself.
        /// </summary>
        /// <param name="obj">DataGridView object</param>
        /// <param name="eventArgs">form as well as other location data</param>
        private void jobSelectionDataGridMouseDown(object obj, MouseEventArgs eventArgs)
        {
            // Runs once: after lowering the minimum width it removes itself and clears the field.
            _jobSelectionDataGrid.Columns["JDESC"].MinimumWidth = 5;
            _jobSelectionDataGrid.MouseDown -= _mouseDownHandler;
            _mouseDownHandler = null;
        }
        #endregion

        /// <summary>
        /// Wraps a job number string so the DataTable column can sort it; the comparison itself is
        /// delegated to SectionedComparer.
        /// </summary>
        private class JobNum : IComparable
        {
            protected string _name;
            private SectionedComparer _comparer = new SectionedComparer();

            public JobNum(string jobNum)
            {
                _name = jobNum;
            }

            public int CompareTo(object obj)
            {
                // Any object that is not a JobNum compares as equal, so CompareTo never throws on
                // a foreign value.
                if (obj is JobNum)
                {
                    JobNum other = (JobNum)obj;
                    return _comparer.Compare(_name, other._name);
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Returns the raw job number, which is what the grid displays for this column.
            /// </summary>
            public override string ToString()
            {
                return _name;
            }
        }

        #region Additional Interfaces
        public event EventHandler DisableNext;
        public event EventHandler EnableNext;
        public event EventHandler DisableBack;
        public event EventHandler EnableBack;
        public event EventHandler DisableCancel;
        public event EventHandler EnableCancel;

        /// <summary>
        /// Each event is copied to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation; handlers with no subscriber are
        /// skipped.
        /// </summary>
        private void EnableNextAndBackButtons()
        {
            EventHandler eh = EnableNext;
            if (null != eh)
            {
                eh(this, new EventArgs());
            }
            eh = EnableBack;
            if (null != eh)
            {
                eh(this, new EventArgs());
            }
        }

        private void DisableNextAndBackButtons()
        {
            EventHandler eh = DisableNext;
            if (null != eh)
            {
                eh(this, new EventArgs());
            }
            eh = DisableBack;
            if (null != eh)
            {
                eh(this, new EventArgs());
            }
        }
        #endregion


        /// <summary>
        /// Returning false keeps the page active. While the worker is busy only a direction other
        /// than Back or Advance may leave, and it first asks the worker to cancel, which requires
        /// WorkerSupportsCancellation set in InitializeComponent.
        /// </summary>
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
        {
            // Check to see if the bg thread is running; if so cancel it
            if (_loadDataBackgroundWorker.IsBusy)
            {
                if (ElementDeactivationDirection.BackButton == eDirection || ElementDeactivationDirection.Advance == eDirection)
                {
                    return false;
                }
                _loadDataBackgroundWorker.CancelAsync();
                return true; // Leaving the page; the thread will stop on its own
            }

            // Check to see if there were jobs in the table
            if (!_jobsExist)
            {
                // There aren't any jobs, so only Cancel leaves the page
                if (ElementDeactivationDirection.BackButton == eDirection || ElementDeactivationDirection.Advance == eDirection)
                {
                    return false; // Stay put
                }
                else
                {
                    // Only reached for directions other than Back and Advance when the load found
                    // no rows or failed.
                    return base.OnElementDeactivate(eDirection);
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            if (ElementDeactivationDirection.Advance == eDirection)
            {
                // Check to make sure objects are in place
                if (WorkingSetReference().Contains("IMoveData"))
                {
                    // Find out what jobs they decided to move, and save that in our PJJobsMoveData class
                    PJJobsMoveData moveData = (PJJobsMoveData)WorkingSetReference().GetValue("IMoveData");
                    
                    // Loop through the data table and pick out (delete) all unselected rows
                    DataTable tempTable = ((DataTable)((BindingSource)_jobSelectionDataGrid.DataSource).DataSource).Copy();
                    foreach (DataRow row in tempTable.Rows)
                    {
                        if (!(bool)row[_moveColumnName])
                        {
                            // The earlier AcceptChanges calls left the rows unchanged, so Delete
                            // only marks each row and the foreach over Rows can carry on; the
                            // AcceptChanges that follows removes the marked rows.
                            row.Delete();
                        }
                    }
                    tempTable.AcceptChanges();
                    // Get rid of the new columns we added to make the GUI work
                    tempTable.Columns.Remove(_moveColumnName);
                    tempTable.Columns.Remove(_hiddenOrderedIndexName);
                    tempTable.Columns.Remove(_jobStatusNameColumn);
                    tempTable.Columns.Remove(_comparableJobNumColumn);

                    // Example: 40 jobs loaded and none ticked leaves zero rows, so the message box
                    // is shown and the page stays; with 3 ticked, a 3-row table becomes
                    // SelectedJobs.
                    if (0 >= tempTable.Rows.Count)
                    {
                        // Nothing selected, they haven't moved anything and cannot move on
                        Cursor.Current = Cursors.Default;
                        StringRetriever sr = new StringRetriever();
                        MessageBox.Show(this, sr.GetString(StringRetriever.ResourceName.JobSelectionNoJobsSelected), sr.GetString(StringRetriever.ResourceName.JobSelectionNoJobsSelectedHeader), MessageBoxButtons.OK);
                        return false;
                    }
                    else
                    {
                        moveData.SelectedJobs = tempTable;
                    }
                }
            }

            Cursor.Current = Cursors.Default;
            return base.OnElementDeactivate(eDirection);
        }


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The panel fills the page less 1 pixel in width and 6 in height. At the designer size
            // of 704 by 330 the panel is 703 by 324; the Select label starts at y 10 with height
            // 13, so its bottom is 23, the grid starts at y 35 and its size is 702 by 288.
            _jobSelectionPanel.Bounds = new Rectangle(0, 0, this.Width - 1, this.Height - 6);
            // The vertical line of 12 pixels combined with the top margin anchors it 5 pixels below the top of the page
            int rowJustBelowJobSelectionLabel = _selectLabel.Bottom + 12;
            _jobSelectionDataGrid.Bounds = new Rectangle(0, rowJustBelowJobSelectionLabel, _jobSelectionPanel.Width - 1, _jobSelectionPanel.Height - rowJustBelowJobSelectionLabel - 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Apart from layout, this wires the handlers the page relies on: Load starts loading,
        /// DoWork and RunWorkerCompleted run LoadJobTable and LoadDataThreadFinished, the header
        /// click drives the check box sort, and each link label sets the check boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this._jobSelectionDataGrid = new System.Windows.Forms.DataGridView();
            this._selectLabel = new System.Windows.Forms.Label();
            this._selectAllLinkLabel = new System.Windows.Forms.LinkLabel();
            this._selectClosedLinkLabel = new System.Windows.Forms.LinkLabel();
            this._selectNoneLinkLabel = new System.Windows.Forms.LinkLabel();
            this._waitProgressControlPanel = new System.Windows.Forms.Panel();
            this._waitProgressControl = new Sage.Windows.Forms.Controls.WaitProgressControl();
            this._jobSelectionPanel = new System.Windows.Forms.Panel();
            this._loadDataBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this._noJobsPanel = new System.Windows.Forms.Panel();
            this._noJobsTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._jobSelectionDataGrid)).BeginInit();
            this._waitProgressControlPanel.SuspendLayout();
            this._jobSelectionPanel.SuspendLayout();
            this._noJobsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _jobSelectionDataGrid
            // 
            this._jobSelectionDataGrid.AllowUserToAddRows = false;
            this._jobSelectionDataGrid.AllowUserToDeleteRows = false;
            this._jobSelectionDataGrid.AllowUserToOrderColumns = true;
            this._jobSelectionDataGrid.AllowUserToResizeRows = false;
            this._jobSelectionDataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this._jobSelectionDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._jobSelectionDataGrid.Location = new System.Drawing.Point(0, 35);
            this._jobSelectionDataGrid.Name = "_jobSelectionDataGrid";
            this._jobSelectionDataGrid.RowHeadersVisible = false;
            this._jobSelectionDataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._jobSelectionDataGrid.Size = new System.Drawing.Size(704, 290);
            this._jobSelectionDataGrid.TabIndex = 0;
            this._jobSelectionDataGrid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.jobSelectionDataGridColumnHeaderClicked);
            // 
            // _selectLabel
            // 
            this._selectLabel.AutoSize = true;
            this._selectLabel.Location = new System.Drawing.Point(3, 10);
            this._selectLabel.Name = "_selectLabel";
            this._selectLabel.Size = new System.Drawing.Size(40, 13);
            this._selectLabel.TabIndex = 1;
            this._selectLabel.Text = "Select:";
            // 
            // _selectAllLinkLabel
            // 
            this._selectAllLinkLabel.AutoSize = true;
            this._selectAllLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 5);
            this._selectAllLinkLabel.Location = new System.Drawing.Point(49, 10);
            this._selectAllLinkLabel.Name = "_selectAllLinkLabel";
            this._selectAllLinkLabel.Size = new System.Drawing.Size(21, 13);
            this._selectAllLinkLabel.TabIndex = 2;
            this._selectAllLinkLabel.TabStop = true;
            this._selectAllLinkLabel.Text = "&All,";
            this._selectAllLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._selectAllLinkLabel_LinkClicked);
            // 
            // _selectClosedLinkLabel
            // 
            this._selectClosedLinkLabel.AutoSize = true;
            this._selectClosedLinkLabel.Location = new System.Drawing.Point(76, 10);
            this._selectClosedLinkLabel.Name = "_selectClosedLinkLabel";
            this._selectClosedLinkLabel.Size = new System.Drawing.Size(42, 13);
            this._selectClosedLinkLabel.TabIndex = 3;
            this._selectClosedLinkLabel.TabStop = true;
            this._selectClosedLinkLabel.Text = "&Closed,";
            this._selectClosedLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._selectClosedLinkLabel_LinkClicked);
            // 
            // _selectNoneLinkLabel
            // 
            this._selectNoneLinkLabel.AutoSize = true;
            this._selectNoneLinkLabel.Location = new System.Drawing.Point(124, 10);
            this._selectNoneLinkLabel.Name = "_selectNoneLinkLabel";
            this._selectNoneLinkLabel.Size = new System.Drawing.Size(33, 13);
            this._selectNoneLinkLabel.TabIndex = 4;
            this._selectNoneLinkLabel.TabStop = true;
            this._selectNoneLinkLabel.Text = "&None";
            this._selectNoneLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._selectNoneLinkLabel_LinkClicked);
            // 
            // _waitProgressControlPanel
            // 
            this._waitProgressControlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._waitProgressControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._waitProgressControlPanel.Controls.Add(this._waitProgressControl);
            this._waitProgressControlPanel.Location = new System.Drawing.Point(3, 0);
            this._waitProgressControlPanel.Name = "_waitProgressControlPanel";
            this._waitProgressControlPanel.Size = new System.Drawing.Size(690, 294);
            this._waitProgressControlPanel.TabIndex = 6;
            // 
            // _waitProgressControl
            // 
            this._waitProgressControl.ControlText = new string[0];
            this._waitProgressControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._waitProgressControl.Location = new System.Drawing.Point(0, 0);
            this._waitProgressControl.Name = "_waitProgressControl";
            this._waitProgressControl.Size = new System.Drawing.Size(690, 294);
            this._waitProgressControl.TabIndex = 1;
            // 
            // _jobSelectionPanel
            // 
            this._jobSelectionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._jobSelectionPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._jobSelectionPanel.Controls.Add(this._selectNoneLinkLabel);
            this._jobSelectionPanel.Controls.Add(this._jobSelectionDataGrid);
            this._jobSelectionPanel.Controls.Add(this._selectClosedLinkLabel);
            this._jobSelectionPanel.Controls.Add(this._selectLabel);
            this._jobSelectionPanel.Controls.Add(this._selectAllLinkLabel);
            this._jobSelectionPanel.Location = new System.Drawing.Point(3, 3);
            this._jobSelectionPanel.Name = "_jobSelectionPanel";
            this._jobSelectionPanel.Size = new System.Drawing.Size(704, 330);
            this._jobSelectionPanel.TabIndex = 7;
            this._jobSelectionPanel.Visible = false;
            // 
            // _loadDataBackgroundWorker
            // 
            this._loadDataBackgroundWorker.WorkerSupportsCancellation = true;
            this._loadDataBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.LoadJobTable);
            this._loadDataBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.LoadDataThreadFinished);
            // 
            // _noJobsPanel
            // 
            this._noJobsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._noJobsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._noJobsPanel.Controls.Add(this._noJobsTextBox);
            this._noJobsPanel.Location = new System.Drawing.Point(0, 3);
            this._noJobsPanel.Name = "_noJobsPanel";
            this._noJobsPanel.Size = new System.Drawing.Size(704, 316);
            this._noJobsPanel.TabIndex = 0;
            this._noJobsPanel.Visible = false;
            // 
            // _noJobsTextBox
            // 
            this._noJobsTextBox.AcceptsReturn = true;
            this._noJobsTextBox.AcceptsTab = true;
            this._noJobsTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._noJobsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._noJobsTextBox.Location = new System.Drawing.Point(55, 47);
            this._noJobsTextBox.Multiline = true;
            this._noJobsTextBox.Name = "_noJobsTextBox";
            this._noJobsTextBox.ReadOnly = true;
            this._noJobsTextBox.Size = new System.Drawing.Size(542, 161);
            this._noJobsTextBox.TabIndex = 0;
            this._noJobsTextBox.Visible = false;
            // 
            // JobSelectionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._noJobsPanel);
            this.Controls.Add(this._waitProgressControlPanel);
            this.Controls.Add(this._jobSelectionPanel);
            this.Name = "JobSelectionPage";
            this.Size = new System.Drawing.Size(704, 330);
            this.Load += new System.EventHandler(this.JobSelectionPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this._jobSelectionDataGrid)).EndInit();
            this._waitProgressControlPanel.ResumeLayout(false);
            this._jobSelectionPanel.ResumeLayout(false);
            this._jobSelectionPanel.PerformLayout();
            this._noJobsPanel.ResumeLayout(false);
            this._noJobsPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
