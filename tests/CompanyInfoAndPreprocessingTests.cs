/*
 * Tests the two wizard pages that set up the destination data folder: the page that shows its
 * company name and description, and the page that prepares the folder and then moves on by itself.
 * Each test builds a Move sample and starts it inside Ui.Run. It then points
 * MoveData.DestinationFolderPath at an empty folder or at one made by MakeDestination, and creates
 * the page over the shared working set. The description typed on the first page reaches
 * preparation through the working set value DataFolderDescription, which ends up in ts.ctl.
 * Failures are judged by what the error panel shows and by whether the page refuses Next.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.CRE.PJMoveJobsBusiness;
using Sage.CRE.PJMoveJobsForms;
using Sage.Data.AOF;
using Sage.Data.CRE;
using Sage.Windows.Forms;
using Xunit;

namespace PJMoveJobs.Tests
{
    public class ControlFileInfoPageTests
    {
        [Fact]
        public void ANewDestinationShowsTheSourceNameAndKeepsTheTypedDescription()
        {
            Move move = new Move();
            Ui.Run(() =>
            {
                move.Start();
                // An empty folder has no ts.ctl, so its name and description read as empty, and
                // the page shows the source company's name with an editable description.
                Directory.CreateDirectory(move.Destination);
                move.MoveData.DestinationFolderPath = move.Destination;
                ControlFileInfoPage page = new ControlFileInfoPage(move.WorkingSet);

                Assert.True(page.OnElementActivate());
                TextBox description = Ui.Field<TextBox>(page, "textBoxDescription");
                Assert.Equal("Sample Builders Ltd", Ui.Field<TextBox>(page, "textBoxName").Text);
                Assert.True(description.Enabled);
                // The empty destination holds no master.ABM, so the masthead warning stays blank.
                Assert.Equal(string.Empty, Ui.Field<Label>(page, "ABWarningText").Text);
                description.Text = "Typed description";

                // Next copies the typed description into the working set, where
                // PrepareDestinationFolder later reads it for the control file.
                Assert.True(page.OnElementDeactivate(ElementDeactivationDirection.Next));
                Assert.Equal("Typed description", move.WorkingSet.GetValue("DataFolderDescription"));
            });
        }

        [Fact]
        public void AnExistingControlFileShowsTheDestinationsValuesReadOnlyWithTheMastheadWarning()
        {
            Move move = new Move();
            Ui.Run(() =>
            {
                move.Start();
                // The asserts below expect this destination's control file to name company Other
                // with description Other folder, next to a master.ABM.
                move.MakeDestination("Standalone");
                ControlFileInfoPage page = new ControlFileInfoPage(move.WorkingSet);

                page.OnElementActivate();

                Assert.Equal("Other", Ui.Field<TextBox>(page, "textBoxName").Text);
                Assert.Equal("Other folder", Ui.Field<TextBox>(page, "textBoxDescription").Text);
                // An existing control file is kept, so the description box is disabled rather than
                // taking an edit that would not be saved.
                Assert.False(Ui.Field<TextBox>(page, "textBoxDescription").Enabled);
                Assert.StartsWith("The destination data folder already holds a master.ABM file.", Ui.Field<Label>(page, "ABWarningText").Text);
                Assert.StartsWith("The destination data folder already has a control file. Its company name and description are shown below and are kept.", page.Description);
            });
        }
    }

    public class PreprocessingPageTests
    {
        /// <summary>Shows the page and waits for its worker; true when it clicked Next by itself.</summary>
        private static bool Preprocess(Move move, out string errorTitle, out string errorText)
        {
            bool movedOn = false;
            string title = null, text = null;
            Ui.Run(() =>
            {
                // Set here because ControlFileInfoPage never runs in these tests, and the control
                // file is written from this value.
                move.WorkingSet.SetValue("DataFolderDescription", "Typed description");
                PreprocessingPage page = new PreprocessingPage(move.WorkingSet);
                // The page reports success only by raising ClickNext by itself once preparation
                // ends.
                page.ClickNext += delegate { movedOn = true; };
                Form form = Ui.Show(page);
                Panel errorPanel = Ui.Field<Panel>(page, "_preprocessingErrorPanel");
                // Either outcome ends the wait: success raises ClickNext, and failure shows the
                // error panel.
                Assert.True(Ui.PumpUntil(() => movedOn || errorPanel.Visible));
                // Next is allowed exactly when the page moved on, and Back is refused after
                // preprocessing whatever the outcome.
                Assert.Equal(movedOn, page.OnElementDeactivate(ElementDeactivationDirection.Next));
                Assert.False(page.OnElementDeactivate(ElementDeactivationDirection.Back));
                title = Ui.Field<Label>(page, "_preprocessingErrorTitle").Text;
                text = Ui.Field<TextBox>(page, "_preprocessingErrorText").Text;
                form.Close();
            });
            // Copied out through locals because out parameters cannot be captured in a lambda.
            errorTitle = title;
            errorText = text;
            return movedOn;
        }

        /// <summary>A started move whose destination is an empty folder.</summary>
        private static Move StartedWithEmptyDestination()
        {
            Move move = new Move();
            Ui.Run(() => move.Start());
            // Made after Start, so the destination exists before the page or
            // PrepareDestinationFolder looks at it.
            Directory.CreateDirectory(move.Destination);
            move.MoveData.DestinationFolderPath = move.Destination;
            return move;
        }

        [Fact]
        public void PreparesTheDestinationAndMovesOnByItself()
        {
            Move move = StartedWithEmptyDestination();
            string title, text;

            Assert.True(Preprocess(move, out title, out text));

            // Three lines in CreateControlFile's order: the source company name, the description
            // from Preprocess, and folder type Standalone.
            Assert.Equal(new[] { "CompanyName=Sample Builders Ltd", "Description=Typed description", "FolderType=Standalone" },
                File.ReadAllLines(Path.Combine(move.Destination, "ts.ctl")));
            using (CompanyDataFolderConnection destination = new CompanyDataFolderConnection(move.Destination, null, null))
            {
                DataAccessor accessor = new DataAccessor(destination);
                // The two sections and the Architect custom field are copied, while
                // PJ_LogSiteVisits and PJ_Job are made but left empty, so set-up moves and jobs do
                // not.
                Assert.Equal(2, accessor.GetDataTable("SELECT * FROM PJ_Section").Rows.Count);
                Assert.Equal("Architect", accessor.GetDataTable("SELECT FIELDNAME FROM PJ_CustomField").Rows[0][0]);
                Assert.Equal(0, accessor.GetDataTable("SELECT * FROM PJ_LogSiteVisits").Rows.Count);
                Assert.Equal(0, accessor.GetDataTable("SELECT * FROM PJ_Job").Rows.Count);
            }
        }

        [Fact]
        public void ASourceWithoutAnOptionalFileIsPreparedWithoutIt()
        {
            Move move = StartedWithEmptyDestination();
            // FieldReports.PJF is optional: without it preparation still succeeds and makes no
            // such file, while log.PJL is still created.
            File.Delete(Path.Combine(move.Source, "FieldReports.PJF"));
            string title, text;

            // The error text is the assert message, so a failure says why preparation stopped.
            Assert.True(Preprocess(move, out title, out text), text);

            Assert.False(File.Exists(Path.Combine(move.Destination, "FieldReports.PJF")));
            Assert.True(File.Exists(Path.Combine(move.Destination, "log.PJL")));
        }

        [Fact]
        public void RunningAgainAddsNothingTwice()
        {
            Move move = StartedWithEmptyDestination();
            move.WorkingSet.SetValue("DataFolderDescription", "First");

            // Called directly, twice; the second call must neither rewrite ts.ctl with Second nor
            // add rows again.
            Utilities.PrepareDestinationFolder(move.WorkingSet);
            move.WorkingSet.SetValue("DataFolderDescription", "Second");
            Utilities.PrepareDestinationFolder(move.WorkingSet);

            Assert.Contains("Description=First", File.ReadAllLines(Path.Combine(move.Destination, "ts.ctl")));
            using (CompanyDataFolderConnection destination = new CompanyDataFolderConnection(move.Destination, null, null))
            {
                // Two sections, one custom field and one custom log give 4 rows; a second copy of
                // each would give 8.
                Assert.Equal(4, new DataAccessor(destination).GetDataTable(
                    "SELECT * FROM PJ_Section UNION ALL SELECT FIELDNAME, FIELDLEN FROM PJ_CustomField UNION ALL SELECT LOGNAME, TABLENAME FROM PJ_CustomLog").Rows.Count);
            }
        }

        [Theory]
        [InlineData("custom fields", "Custom Fields Error", "The custom fields of the destination data folder could not be made the same")]
        [InlineData("custom log table", "Custom Logs Error", "The custom logs of the destination data folder could not be made the same")]
        [InlineData("unopenable file", "Data File Cannot Be Opened", "The file correspondence.PJC in the data folder")]
        [InlineData("sections", "Destination Data Folder Error", "The destination data folder could not be prepared.")]
        public void AFailureShowsItsErrorPanelAndHoldsThePage(string scenario, string expectedTitle, string expectedText)
        {
            Move move = new Move();
            string log = Path.Combine(move.Root, "test.log");
            // LogEntry writes to LOG_FILE, so this test's log lands in its own folder and the
            // check below sees only its entries.
            Environment.SetEnvironmentVariable("LOG_FILE", log);
            Ui.Run(() => move.Start());
            move.MakeDestination("Standalone");
            switch (scenario)
            {
                // The destination's custom field gets another type, so it cannot be made to match
                // the source's.
                case "custom fields": Move.Sql(Path.Combine(move.Destination, "master.PJM"), "UPDATE PJ_CustomField SET FIELDTYPE = 'Number'"); break;
                case "custom log table": Move.Sql(Path.Combine(move.Destination, "log.PJL"), "DROP TABLE PJ_LogSiteVisits"); break;
                // Plain text under a data file's name cannot be opened as a database.
                case "unopenable file": File.WriteAllText(Path.Combine(move.Destination, "correspondence.PJC"), "not a data file but plain text"); break;
                // Removing section 2 leaves the destination's sections unlike the source's two.
                case "sections": Move.Sql(Path.Combine(move.Destination, "master.PJM"), "DELETE FROM PJ_Section WHERE SECTIONNUM = 2"); break;
            }
            string title, text;

            Assert.False(Preprocess(move, out title, out text));
            // Cleared straight away so later tests log to the default temp file again.
            Environment.SetEnvironmentVariable("LOG_FILE", null);

            Assert.Equal(expectedTitle, title);
            Assert.StartsWith(expectedText, text);
            // Only the sections failure is expected to write the general failure entry; the other
            // three report through their own titled errors.
            Assert.Equal(scenario == "sections", File.Exists(log) && File.ReadAllText(log).Contains("Preparing the destination data folder failed."));
        }
    }
}
