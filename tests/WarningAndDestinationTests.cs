/*
 * Tests the warning and destination pages on the shared UI thread against a fresh sample company
 * made by Move. The warning tests check how the journal file is named, in the printouts folder or
 * in a stored log folder, and that going forward needs three Yes answers. The destination tests
 * type a folder and call OnElementDeactivate going forward while MessageBoxes answers each prompt.
 * They compare the message shown for each refusal, for folder creation and for recalling a
 * destination that passed. Registry values the pages store are put back after each destination
 * test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Sage.CRE.PJMoveJobsForms;
using Sage.Windows.Forms;
using Xunit;

namespace PJMoveJobs.Tests
{
    public class WarningPageTests
    {
        /// <summary>
        /// Move points PRINTOUTS_FOLDER at Root, so the expected journal is there, named with
        /// today's date and given no extension here.
        /// </summary>
        private static string TodaysJournal(Move move)
        {
            return Path.Combine(move.Root, "PJ Move Jobs " + DateTime.Today.ToString("MM-dd-yyyy"));
        }

        [Fact]
        public void NextIsRefusedWithTheCautionUntilAllThreeAnswersAreYes()
        {
            Move move = new Move();
            Ui.Run(() =>
            {
                // Building the warning page fills in the journal and adds IReviewPage to the
                // working set.
                WarningPageUIElement page = move.Start();
                Assert.Equal(TodaysJournal(move) + ".pdf", move.Journal.FilePath);
                Assert.Equal("Move Jobs", move.Journal.Title);
                Assert.True(move.WorkingSet.Contains("IReviewPage"));
                // Going back passes even though no answer is Yes yet.
                Assert.True(page.OnElementDeactivate(ElementDeactivationDirection.Back));

                Ui.Field<RadioButton>(page, "radioButtonProcessingYes").Checked = true;
                Ui.Field<RadioButton>(page, "radioButtonBackupYes").Checked = true;
                using (MessageBoxes boxes = new MessageBoxes())
                {
                    // With two of the three answers Yes, going forward is refused and the caution
                    // box is shown.
                    Assert.False(page.OnElementDeactivate(ElementDeactivationDirection.Forward));
                    Assert.StartsWith("Caution: Moving jobs without stopping processing", boxes.Single);
                }

                Ui.Field<RadioButton>(page, "radioButtonUsersOutYes").Checked = true;
                // No box answerer is active here, so passing must happen without any box.
                Assert.True(page.OnElementDeactivate(ElementDeactivationDirection.Forward));
            });
        }

        [Fact]
        public void AnExistingJournalFileGetsTheNextNumberedName()
        {
            Move move = new Move();
            Directory.CreateDirectory(move.Root);
            // Both the plain name and " 1" are taken, so the page must pick " 2".
            File.WriteAllText(TodaysJournal(move) + ".pdf", "");
            File.WriteAllText(TodaysJournal(move) + " 1.pdf", "");

            Ui.Run(() => move.Start());

            Assert.Equal(TodaysJournal(move) + " 2.pdf", move.Journal.FilePath);
        }

        [Fact]
        public void AStoredLogFolderIsTheJournalsFolder()
        {
            Move move = new Move();
            // Puts the stored log folder value back once this test is done.
            using (new StoredValues())
            {
                // With a stored log folder, the journal goes there instead of the printouts
                // folder.
                RegistryHelper.LastUsedLogFolderPath = move.Source + Path.DirectorySeparatorChar;
                Ui.Run(() => move.Start());
            }

            Assert.Equal(Path.Combine(move.Source, "PJ Move Jobs " + DateTime.Today.ToString("MM-dd-yyyy") + ".pdf"), move.Journal.FilePath);
        }
    }

    public class DestinationPageTests : IDisposable
    {
        /// <summary>
        /// Destinations that pass are stored in the registry, so each test restores the values it
        /// found.
        /// </summary>
        private readonly StoredValues _stored = new StoredValues();

        public void Dispose() { _stored.Dispose(); }

        /// <summary>
        /// Returns the one box text, an empty string when no box appeared, or "several messages"
        /// when more than one did, so callers comparing text see extra boxes as a mismatch.
        /// </summary>
        private static string Validate(Move move, string text, DialogResult answer, bool expected)
        {
            string shown = null;
            Ui.Run(() =>
            {
                // A new page over the same working set, so it uses the move data that Start put
                // there.
                DestinationPageUIElement page = new DestinationPageUIElement(move.WorkingSet);
                Ui.Field<TextBox>(page, "_destinationFolderTextbox").Text = text;
                using (MessageBoxes boxes = new MessageBoxes(answer))
                {
                    Assert.Equal(expected, page.OnElementDeactivate(ElementDeactivationDirection.Forward));
                    shown = boxes.Shown.Count > 1 ? "several messages" : string.Join("", boxes.Shown);
                }
            });
            return shown;
        }

        [Fact]
        public void ANewFolderIsOfferedToBeCreatedAndPasses()
        {
            Move move = new Move();
            Ui.Run(() => move.Start());
            // Typed without the trailing separator; the stored path checked below has it, as
            // move.Destination does.
            string folder = move.Destination.TrimEnd(Path.DirectorySeparatorChar);

            string shown = Validate(move, folder, DialogResult.Yes, true);

            Assert.Equal("Create Folder: The folder " + folder + " does not exist. Do you want to create it?", shown);
            Assert.True(Directory.Exists(folder));
            Assert.Equal(move.Destination, move.MoveData.DestinationFolderPath);
        }

        [Fact]
        public void ADestinationThatPassedIsOfferedOnTheNextRunAndARefusedOneIsNotStored()
        {
            Move move = new Move();
            Ui.Run(() => move.Start());
            move.MakeDestination("Standalone");
            // A Standalone destination passes and is stored.
            Validate(move, move.Destination, DialogResult.No, true);
            // The source folder is refused, so it must not replace the stored destination.
            Validate(move, move.Source, DialogResult.No, false);

            Move next = new Move();
            Ui.Run(() =>
            {
                next.Start();
                DestinationPageUIElement page = new DestinationPageUIElement(next.WorkingSet);
                // A later run's page must offer the destination that passed, not the refused one.
                page.OnOneTimePreActivate();
                Assert.Equal(move.Destination, Ui.Field<TextBox>(page, "_destinationFolderTextbox").Text);
            });
        }

        [Theory]
        [InlineData("empty", "No Destination Data Folder: Enter the destination data folder.")]
        [InlineData("relative", "Invalid Path: Dest is not a valid path.")]
        [InlineData("source", "Same Data Folder: The folder")]
        [InlineData("missing, answered No", "Create Folder: The folder")]
        [InlineData("both standalone", "Data Folder Types Are the Same: Both data folders are standalone data folders.")]
        [InlineData("both accounting", "Data Folder Types Are the Same: Both data folders are accounting data folders.")]
        [InlineData("sections", "Job Number Sections Differ:")]
        [InlineData("custom fields", "Custom Fields Differ:")]
        [InlineData("custom logs", "Custom Logs Differ:")]
        [InlineData("alternate location", "Alternate File Locations: Jobs cannot be moved because the destination data folder keeps")]
        [InlineData("unopenable file", "Data File Cannot Be Opened: The file document.PJD in the data folder")]
        public void EachCheckRefusesWithItsOwnMessage(string scenario, string message)
        {
            Move move = new Move();
            Ui.Run(() => move.Start());
            // By default the destination folder does not exist yet.
            string text = move.Destination;
            string master = Path.Combine(move.Destination, "master.PJM");
            switch (scenario)
            {
                case "empty": text = string.Empty; break;
                case "relative": text = "Dest"; break;
                case "source": text = move.Source; break;
                // Nothing is made, so the Create Folder prompt is answered No and the page
                // refuses.
                case "missing, answered No": break;
                case "both standalone":
                    // The source becomes standalone and the destination is an empty existing
                    // folder; the expected message reports both folders as standalone.
                    File.WriteAllText(Path.Combine(move.Source, "ts.ctl"), "CompanyName=Sample\nFolderType=Standalone\n");
                    Directory.CreateDirectory(move.Destination);
                    break;
                // The expected message reports both folders as accounting, so the sample source
                // counts as accounting too.
                case "both accounting": move.MakeDestination("AccpacData"); break;
                case "sections":
                    move.MakeDestination("Standalone");
                    // Section 2 gets a length of 3 in the destination only, so the sections no
                    // longer match the source.
                    Move.Sql(master, "UPDATE PJ_Section SET SECTIONLEN = 3 WHERE SECTIONNUM = 2");
                    break;
                case "custom fields":
                    move.MakeDestination("Standalone");
                    Move.Sql(master, "UPDATE PJ_CustomField SET FIELDLEN = 40");
                    break;
                case "custom logs":
                    move.MakeDestination("Standalone");
                    // An extra custom log exists only in the destination.
                    Move.Sql(master, "INSERT INTO PJ_CustomLog VALUES ('Deliveries', 'PJ_LogDeliveries')");
                    break;
                case "alternate location":
                    move.MakeDestination("Standalone");
                    // The destination's ts.ctl now names another location for log.PJL.
                    File.AppendAllText(Path.Combine(move.Destination, "ts.ctl"), "Location.log.PJL=/srv/other\n");
                    break;
                case "unopenable file":
                    Directory.CreateDirectory(move.Destination);
                    // A plain-text document.PJD must be reported by its file name.
                    File.WriteAllText(Path.Combine(move.Destination, "document.PJD"), "not a data file but plain text");
                    break;
            }

            // Every box is answered No, and every scenario must refuse.
            string shown = Validate(move, text, DialogResult.No, false);

            Assert.StartsWith(message, shown);
        }

        [Fact]
        public void AnEmptyDestinationOfTheOtherTypePassesAndSectionsLeftEmptyAreAccepted()
        {
            Move move = new Move();
            Ui.Run(() => move.Start());
            move.MakeDestination("Standalone");
            // Empties the destination's sections, custom fields and custom logs; such an empty
            // Standalone destination of the other type must pass.
            Move.Sql(Path.Combine(move.Destination, "master.PJM"), "DELETE FROM PJ_Section; DELETE FROM PJ_CustomField; DELETE FROM PJ_CustomLog");

            // The empty string means no box was shown at all.
            Assert.Equal(string.Empty, Validate(move, move.Destination, DialogResult.No, true));
        }
    }
}
