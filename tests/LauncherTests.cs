/*
 * Drives the move-jobs launcher the way a host calls it, on the shared UI thread, and checks what
 * it shows and what it posts. Run starts a Windows Forms timer that finds the open ArchiveWizard
 * every 100 ms and hands it to a per-test driver. Meanwhile MessageBoxes answers every box Yes and
 * records its "title: text". The launcher's exception is captured, not thrown, so each test can
 * assert on it, on the boxes and on the messages in the Board. Each Move builds a sample company
 * and opens a session on it before the launch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.CRE.PJMoveJobsForms;
using Sage.Data.CRE;
using Sage.Messaging;
using Sage.Windows.Forms;
using Sage.Windows.Forms.CRE;
using Xunit;

namespace PJMoveJobs.Tests
{
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so registry values a launch changes are put back by
        /// Dispose when each test ends.
        /// </summary>
        private readonly StoredValues _stored = new StoredValues();

        public void Dispose() { _stored.Dispose(); }

        /// <summary>
        /// Keeps only the message-type XML, dropping sender and data, so tests can check which
        /// messages were posted and how many.
        /// </summary>
        private class Board : IMessageBoard
        {
            public readonly List<string> Posted = new List<string>();

            public void PostMessage(string messageTypeXml, object sender, object data) { Posted.Add(messageTypeXml); }
        }

        /// <summary>
        /// Results of one launch, filled on the UI thread and read by the test after Ui.Run
        /// returns.
        /// </summary>
        private class Launch
        {
            public readonly Board Board = new Board();
            public List<string> Boxes;
            /// <summary>
            /// Stays null when no ArchiveWizard ever opened, which tells tests that the launcher
            /// stopped before the wizard.
            /// </summary>
            public string WizardTitle;
            /// <summary>
            /// Null when LaunchMoveJobsWizard returned normally.
            /// </summary>
            public Exception Thrown;
        }

        /// <summary>Launches as the host does; the driver acts on the open wizard at each tick.</summary>
        private static Launch Run(Move move, Action<ArchiveWizard> driver)
        {
            Launch launch = new Launch();
            Ui.Run(() =>
            {
                // A driver action that opens a modal box keeps pumping messages, so the timer can
                // tick again inside driver; busy stops such a tick from re-entering it.
                bool busy = false;
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    ArchiveWizard wizard = Application.OpenForms.OfType<ArchiveWizard>().FirstOrDefault();
                    if (wizard != null && !busy)
                    {
                        busy = true;
                        launch.WizardTitle = wizard.Text;
                        // After 20 seconds the wizard is closed so a stuck test ends instead of
                        // hanging; the driver still runs once on the closing wizard.
                        if (watch.ElapsedMilliseconds > 20000)
                        {
                            wizard.Close();
                        }
                        driver(wizard);
                        // Skipped when driver throws, which leaves busy true, so no later tick
                        // calls the driver again.
                        busy = false;
                    }
                };
                // The timer is started before the launch call, and that call's message loop raises
                // the ticks on this same thread.
                timer.Start();
                // Answering Yes accepts prompts such as Create Folder, so the end-to-end move can
                // go through.
                using (MessageBoxes boxes = new MessageBoxes(DialogResult.Yes))
                {
                    IMoveJobsLauncher launcher = new MoveJobsLauncher();
                    launcher.SetMessageBoard(launch.Board);
                    // This id comes back in the posted XML, as "<MessageType Id=\"TaskClosing\"
                    // />".
                    launcher.SetTaskClosingMessageId("TaskClosing");
                    launcher.SetParentWindow(IntPtr.Zero);
                    // Capturing the exception lets the boxes and the timer be disposed before the
                    // test asserts on it.
                    launch.Thrown = Record.Exception(() => launcher.LaunchMoveJobsWizard());
                    launch.Boxes = boxes.Shown;
                }
                // Disposed so this launch's timer cannot drive a later test on the shared UI
                // thread.
                timer.Dispose();
            });
            return launch;
        }

        private static Button WizardButton(ArchiveWizard wizard, string name)
        {
            // Ui.Controls walks the whole control tree; Single throws when no button, or more than
            // one, has the name.
            return Ui.Controls(wizard).OfType<Button>().Single(button => button.Name == name);
        }

        [Fact]
        public void LaunchShowsTheMoveJobsWizardAndPostsTheTaskClosingMessageOnCancel()
        {
            // Cancels on the first tick, so no page is filled in and no box should appear.
            Launch launch = Run(new Move(), wizard => WizardButton(wizard, "cancelButton").PerformClick());

            Assert.Equal("Move Jobs", launch.WizardTitle);
            Assert.Null(launch.Thrown);
            Assert.Empty(launch.Boxes);
            Assert.Equal(new[] { "<MessageType Id=\"TaskClosing\" />" }, launch.Board.Posted);
        }

        [Fact]
        public void AnExceptionInTheWizardStillPostsTheTaskClosingMessageAndSetsTheFlagBack()
        {
            // The exception thrown in the timer tick surfaces from the launch call as Thrown, and
            // the one closing message must still be posted.
            Launch launch = Run(new Move(), wizard => { wizard.Close(); throw new InvalidOperationException("A page failed."); });

            Assert.Equal("A page failed.", launch.Thrown.Message);
            Assert.Single(launch.Board.Posted);
            // Reads the private _flags dictionary of the session's company connection and expects
            // its "rls" entry to be true after the failure.
            Assert.True(Ui.Field<Dictionary<string, bool>>(CRESessionFactory.GetCRESession().CompanyDataFolderConnection, "_flags")["rls"]);
        }

        [Fact]
        public void TheWizardRunsEndToEnd()
        {
            Move move = new Move();
            List<string> pages = new List<string>();
            Launch launch = Run(move, wizard =>
            {
                UIElementsBase page = Ui.Controls(wizard).OfType<UIElementsBase>().Single(control => control.Visible);
                Button next = WizardButton(wizard, "nextButton");
                // Skips a tick while Next is disabled or while the visible page is the last one
                // recorded, so each page is filled and advanced exactly once even though the timer
                // ticks many times on it.
                if (!next.Enabled || (pages.Count > 0 && pages.Last() == page.GetType().Name))
                {
                    return;
                }
                if (page is WarningPageUIElement)
                {
                    // All three Yes answers are needed before the warning page lets Next pass.
                    foreach (string name in new[] { "radioButtonProcessingYes", "radioButtonBackupYes", "radioButtonUsersOutYes" })
                    {
                        Ui.Field<RadioButton>(page, name).Checked = true;
                    }
                }
                else if (page is DestinationPageUIElement)
                {
                    // The destination does not exist yet, so the Create Folder box appears and is
                    // answered Yes; it is the first of the two boxes checked below.
                    Ui.Field<TextBox>(page, "_destinationFolderTextbox").Text = move.Destination;
                }
                else if (page is ControlFileInfoPage)
                {
                    Ui.Field<TextBox>(page, "textBoxDescription").Text = "Typed description";
                }
                else if (page is JobSelectionPage)
                {
                    DataGridView grid = Ui.Field<DataGridView>(page, "_jobSelectionDataGrid");
                    // Only the first job row is selected.
                    grid.Rows[0].Cells["NewBoolCheckboxColumnForSelectingJob"].Value = true;
                }
                pages.Add(page.GetType().Name);
                next.PerformClick();
            });

            Assert.Equal(new[] { "WarningPageUIElement", "DestinationPageUIElement", "ControlFileInfoPage", "JobSelectionPage", "ReviewElement" }, pages);
            // The Create Folder prompt and the completion message.
            Assert.Equal(2, launch.Boxes.Count);
            Assert.StartsWith("Create Folder:", launch.Boxes[0]);
            Assert.StartsWith("Move Jobs: The selected jobs", launch.Boxes[1]);
            Assert.Single(launch.Board.Posted);
            // The description typed on the control file page must reach the destination's ts.ctl.
            Assert.Contains("Description=Typed description", File.ReadAllLines(Path.Combine(move.Destination, "ts.ctl")));
            foreach (string file in new[] { "master.PJM", "document.PJD", "correspondence.PJC", "FieldReports.PJF", "log.PJL" })
            {
                Assert.True(File.Exists(Path.Combine(move.Destination, file)), file);
            }
        }

        [Fact]
        public void AMissingMasterFileGetsTheHintAndNoWizard()
        {
            Move move = new Move();
            // Without master.PJM the launcher must show the hint and never open the wizard.
            File.Delete(Path.Combine(move.Source, "master.PJM"));

            // Closing any wizard that does open keeps a failing run from hanging.
            Launch launch = Run(move, wizard => wizard.Close());

            Assert.Null(launch.WizardTitle);
            Assert.StartsWith("Missing Data File: The file master.PJM was not found", launch.Boxes.Single());
            Assert.Contains("To create the file, select File > Company Settings > PJ Settings", launch.Boxes.Single());
            Assert.Single(launch.Board.Posted);
        }

        [Fact]
        public void MissingOptionalFilesStillOpenTheWizard()
        {
            Move move = new Move();
            // Deleting these two files must not stop the wizard from opening.
            File.Delete(Path.Combine(move.Source, "log.PJL"));
            File.Delete(Path.Combine(move.Source, "FieldReports.PJF"));

            Launch launch = Run(move, wizard => wizard.Close());

            Assert.Equal("Move Jobs", launch.WizardTitle);
            Assert.Empty(launch.Boxes);
        }

        [Fact]
        public void AFileThatIsNotADataFileIsReportedByName()
        {
            Move move = new Move();
            // Plain text in a data-file name must be reported with that file name before any
            // wizard opens.
            File.WriteAllText(Path.Combine(move.Source, "master.ABM"), "this is not a data file, just some text to fill the header");

            Launch launch = Run(move, wizard => wizard.Close());

            Assert.Null(launch.WizardTitle);
            Assert.StartsWith("Data File Cannot Be Opened: The file master.ABM in the data folder", launch.Boxes.Single());
        }
    }
}
