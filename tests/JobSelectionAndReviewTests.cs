/*
 * Tests the job selection page and the review page of the move wizard against the sample's six
 * jobs. The selection page is shown in a form and loads its grid on its own. It is read back
 * through private fields, and its private link handlers are reached by reflection; what Next
 * accepts is read from MoveData.SelectedJobs. The review page is taken from the working set value
 * IReviewPage and given SelectedJobs directly, so it is tested without the selection page. Message
 * boxes are checked through MessageBoxes, whose Single text the tests compare, with an answer
 * passed where a reply matters.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.CRE.PJMoveJobsForms;
using Sage.Data.AOF;
using Sage.Windows.Forms;
using Sage.Windows.Forms.CRE;
using Xunit;

namespace PJMoveJobs.Tests
{
    public class JobSelectionPageTests
    {
        /// <summary>
        /// The grid column holding each row's tick.
        /// </summary>
        private const string MoveColumn = "NewBoolCheckboxColumnForSelectingJob";

        /// <summary>Shows the page on the sample's jobs and hands it to the check once loaded.</summary>
        private static void WithLoadedPage(Move move, Action<JobSelectionPage, DataGridView> check)
        {
            Ui.Run(() =>
            {
                move.Start();
                JobSelectionPage page = new JobSelectionPage(move.WorkingSet);
                Form form = Ui.Show(page);
                DataGridView grid = Ui.Field<DataGridView>(page, "_jobSelectionDataGrid");
                Panel noJobs = Ui.Field<Panel>(page, "_noJobsPanel");
                // Loading ends with either the grid or the no-jobs panel shown, so waiting for
                // either covers a filled table, an empty one and a failed query.
                Assert.True(Ui.PumpUntil(() => grid.Visible || noJobs.Visible));
                check(page, grid);
                form.Close();
            });
        }

        private static string Column(DataGridView grid, string name)
        {
            // Joins one column's values in display order into a comma string, so whole orders
            // compare at once; empty cells become empty text.
            return string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[name].Value)));
        }

        private static void Click(JobSelectionPage page, string link)
        {
            // The link handlers are private, so each is invoked by name, such as
            // _selectAllLinkLabel_LinkClicked, with null sender and arguments.
            typeof(JobSelectionPage).GetMethod("_select" + link + "LinkLabel_LinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(page, new object[] { null, null });
        }

        [Fact]
        public void ListsTheJobsBySectionedNumberAndKeepsTheTickedOnes()
        {
            Move move = new Move();
            WithLoadedPage(move, (page, grid) =>
            {
                // Sections compare by value: as text 2-10 would come before 2-9, but section by
                // section 9 is less than 10, and 10-1 comes after 4-2.
                Assert.Equal("1-20,2-9,2-10,3-1,4-2,10-1", Column(grid, "JobNum"));
                Assert.Equal("Closed,Future,Active,Closed,,Active", Column(grid, "JobStatusName"));
                // Ticks 2-10 and 10-1.
                grid.Rows[2].Cells[MoveColumn].Value = true;
                grid.Rows[5].Cells[MoveColumn].Value = true;

                Assert.True(page.OnElementDeactivate(ElementDeactivationDirection.Advance));
            });

            DataTable selected = move.MoveData.SelectedJobs;
            // Sorted here because the order of SelectedJobs is not under test; ordinal order puts
            // 10-1 before 2-10.
            Assert.Equal(new[] { "10-1", "2-10" }, selected.Rows.Cast<DataRow>().Select(row => (string)row["JNUM"]).OrderBy(jnum => jnum));
            // Only these six job columns reach SelectedJobs, without the grid's tick or status
            // name columns.
            Assert.Equal(new[] { "JNUM", "JDESC", "JSTATUS", "JTYPE", "JACTSDT", "JACTCDT" }, selected.Columns.Cast<DataColumn>().Select(column => column.ColumnName));
        }

        [Fact]
        public void ClickingTheMoveHeaderPutsTheTickedJobsFirstThenLast()
        {
            WithLoadedPage(new Move(), (page, grid) =>
            {
                // Closed ticks rows 0 and 3 (1-20 and 3-1), and row 2 is added, giving three
                // ticks.
                Click(page, "Closed");
                grid.Rows[2].Cells[MoveColumn].Value = true;
                // Calls the grid's protected header click handler as a left click on the Move
                // column's header row, index -1, would.
                Action clickHeader = () => typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(grid.Columns[MoveColumn].Index, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });

                clickHeader();
                // The first click sorts descending, putting ticked rows first.
                Assert.Equal("True,True,True,False,False,False", Column(grid, MoveColumn));
                Assert.Equal(SortOrder.Descending, grid.Columns[MoveColumn].HeaderCell.SortGlyphDirection);
                string order = Column(grid, "JobNum");
                // Ticking after the sort leaves the row order as it was; only a header click
                // reorders.
                grid.Rows[4].Cells[MoveColumn].Value = true;
                Assert.Equal(order, Column(grid, "JobNum"));

                clickHeader();
                // The second click reverses, and the three earlier ticks plus row 4 make four
                // ticked rows, now last.
                Assert.Equal("False,False,True,True,True,True", Column(grid, MoveColumn));
            });
        }

        [Fact]
        public void TheLinksTickAllClosedOrNone()
        {
            WithLoadedPage(new Move(), (page, grid) =>
            {
                Click(page, "All");
                Assert.Equal("True,True,True,True,True,True", Column(grid, MoveColumn));
                Click(page, "Closed");
                // After All, Closed leaves only the closed jobs ticked, so it clears the others as
                // well as ticking.
                Assert.Equal("True,False,False,True,False,False", Column(grid, MoveColumn));
                Click(page, "None");
                Assert.Equal("False,False,False,False,False,False", Column(grid, MoveColumn));
            });
        }

        [Fact]
        public void NothingTickedKeepsThePageWithAMessage()
        {
            WithLoadedPage(new Move(), (page, grid) =>
            {
                using (MessageBoxes boxes = new MessageBoxes())
                {
                    // Next with nothing ticked is refused, and one message box says why.
                    Assert.False(page.OnElementDeactivate(ElementDeactivationDirection.Advance));
                    Assert.Equal("No Jobs Selected: Select at least one job to move.", boxes.Single);
                }
            });
        }

        [Theory]
        [InlineData("DELETE FROM PJ_Job", "There are no jobs in the source data folder to move.")]
        [InlineData("DROP TABLE PJ_Job", "no such table: PJ_Job")]
        public void NoJobsOrAFailedQueryShowTheMessageAndOnlyCancelLeaves(string sql, string message)
        {
            Move move = new Move();
            // An empty PJ_Job gives the no-jobs text, and a missing table shows the query's own
            // error text.
            Move.Sql(Path.Combine(move.Source, "master.PJM"), sql);
            WithLoadedPage(move, (page, grid) =>
            {
                Assert.True(Ui.Field<TextBox>(page, "_noJobsTextBox").Visible);
                Assert.Contains(message, Ui.Field<TextBox>(page, "_noJobsTextBox").Text);
                Assert.False(grid.Visible);
                // With no jobs to move, Next and Back are both refused, so Cancel is the only way
                // out.
                Assert.False(page.OnElementDeactivate(ElementDeactivationDirection.Advance));
                Assert.False(page.OnElementDeactivate(ElementDeactivationDirection.BackButton));
                Assert.True(page.OnElementDeactivate(ElementDeactivationDirection.Cancel));
            });
        }
    }

    public class ReviewPageTests
    {
        private static IReviewPage ReviewOfAllJobs(Move move)
        {
            Ui.Run(() => move.Start());
            // Every source job is taken as selected, in JNUM order.
            move.MoveData.SelectedJobs = new DataAccessor(move.MoveData.Source).GetDataTable("SELECT * FROM PJ_Job ORDER BY JNUM");
            return (IReviewPage)move.WorkingSet.GetValue("IReviewPage");
        }

        [Fact]
        public void ShowsTheSelectedJobsWithStatusTextsAndAsksBeforeTheMove()
        {
            Move move = new Move();
            IReviewPage review = ReviewOfAllJobs(move);
            string label;
            NameValueCollection columns;

            DataView view = review.CriteriaSummaryGridData(out label, out columns);

            // JSTATUS is replaced by TMP_STATUS_COLUMN, headed Status, which holds each job's
            // status text.
            Assert.Equal(new[] { "JNUM", "JDESC", "TMP_STATUS_COLUMN", "JTYPE", "JACTSDT", "JACTCDT" }, columns.AllKeys);
            Assert.Equal("Status", columns["TMP_STATUS_COLUMN"]);
            // Six rows: one job's status has no text, and another shows PO Link.
            Assert.Equal("Closed,Active,Active,,Closed,PO Link",
                string.Join(",", view.Cast<DataRowView>().Select(row => (string)row["TMP_STATUS_COLUMN"])));
            // The status text column must not be left on SelectedJobs itself.
            Assert.False(move.MoveData.SelectedJobs.Columns.Contains("TMP_STATUS_COLUMN"));
            Assert.Equal(6, review.NumberOfEntities);
            Assert.Equal("job", review.DataType);
            Ui.Run(() =>
            {
                using (MessageBoxes boxes = new MessageBoxes(DialogResult.Yes))
                {
                    // Answering Yes confirms the move, so Validate passes.
                    Assert.True(review.Validate(move.WorkingSet));
                    Assert.StartsWith("Move Jobs: The selected jobs will be moved", boxes.Single);
                }
            });
        }

        [Fact]
        public void AnsweringNoKeepsTheReview()
        {
            IReviewPage review = ReviewOfAllJobs(new Move());
            Ui.Run(() =>
            {
                using (MessageBoxes boxes = new MessageBoxes(DialogResult.No))
                {
                    // No keeps the review, and null is passed for the working set, so this path
                    // must not touch it.
                    Assert.False(review.Validate(null));
                }
            });
        }
    }
}
