using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Mono.Data.Sqlite;
using Sage.AOF;
using Sage.CRE.PJMoveJobsBusiness;
using Sage.CRE.PJMoveJobsData;
using Sage.CRE.PJMoveJobsForms;
using Sage.Data.CRE;
using Sage.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PJMoveJobs.Tests
{
    /// <summary>
    /// A source company made by the sample maker in a temporary folder, a session opened on it as
    /// the host opens it, and a working set built as the wizard builds it.
    /// </summary>
    public class Move
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "pjmove-" + Guid.NewGuid().ToString("N"));
        public readonly string Source;
        public readonly string Destination;
        public readonly WorkingSet WorkingSet = new WorkingSet();
        public readonly Journal Journal = new Journal();

        public Move()
        {
            Source = Path.Combine(Root, "Source");
            Destination = Path.Combine(Root, "Dest") + Path.DirectorySeparatorChar;
            MakeCompany(Source);
            Environment.SetEnvironmentVariable("PRINTOUTS_FOLDER", Root);
            CRESessionFactory.OpenSession(Source, null, null);
            CommandProvider.EraseCustomLogTableNamesDictionary();
            WorkingSet.AddValue("IJournal", Journal);
        }

        public PJJobsMoveData MoveData { get { return (PJJobsMoveData)WorkingSet.GetValue("IMoveData"); } }

        /// <summary>The warning page is the first the wizard builds; it puts the move data in the working set.</summary>
        public WarningPageUIElement Start()
        {
            return new WarningPageUIElement(WorkingSet);
        }

        /// <summary>A destination made from the sample, as a ready company of the given type.</summary>
        public void MakeDestination(string folderType)
        {
            MakeCompany(Destination);
            File.WriteAllText(Path.Combine(Destination, "ts.ctl"), "CompanyName=Other\nDescription=Other folder\nFolderType=" + folderType + "\n");
            Sql(Path.Combine(Destination, "master.PJM"), "DELETE FROM PJ_Job");
            MoveData.DestinationFolderPath = Destination;
        }

        public static void MakeCompany(string folder)
        {
            string script = Path.Combine(RepositoryRoot(), "stubs", "make-sample-company.sh");
            using (Process process = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\" \"" + folder + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        private static string RepositoryRoot()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "stubs", "make-sample-company.sh")))
            {
                folder = folder.Parent;
            }
            return folder.FullName;
        }

        public static void Sql(string file, string sql)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                new SqliteCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }

    public class Journal : IJournal
    {
        public string Title { get; set; } = string.Empty;
        public string CriteriaDescription { get; set; } = string.Empty;
        public string FilePath { get; set; } = string.Empty;
    }

    public static class Ui
    {
        private static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();

        /// <summary>
        /// One UI thread with a Windows Forms context serves every test, as the host's UI thread
        /// serves the wizard (Mono marshals worker completions to the first such thread). A
        /// control's window used from another thread throws, as under a .NET debugger.
        /// </summary>
        static Ui()
        {
            Control.CheckForIllegalCrossThreadCalls = true;
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in _work.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                _work.Add(() =>
                {
                    try { action(); }
                    catch (Exception ex) { failure = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (failure != null)
            {
                throw new Exception("UI thread failed: " + failure.Message, failure);
            }
        }

        /// <summary>Handles window messages until the condition holds; false after five seconds.</summary>
        public static bool PumpUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 5000)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Shows a page in a form with every control's handle made first: the wizard makes its
        /// grids' handles up front, and a hidden control that was shown before keeps its handle.
        /// </summary>
        public static Form Show(UIElementsBase page)
        {
            Form form = new Form { ClientSize = new System.Drawing.Size(792, 510) };
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            foreach (Control control in Controls(page))
            {
                IntPtr handle = control.Handle;
            }
            form.Show();
            page.OnOneTimePreActivate();
            page.OnElementActivate();
            return form;
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Controls(child))
                {
                    yield return grandChild;
                }
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }

    /// <summary>
    /// Answers each message box the code under test shows, on the UI thread, and keeps
    /// "title: text" of each.
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };

        public MessageBoxes(DialogResult answer = DialogResult.OK)
        {
            _timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm").ToList())
                {
                    Shown.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.DialogResult = answer;
                    box.Close();
                }
            };
            _timer.Start();
        }

        public string Single { get { return Assert.Single(Shown); } }

        public void Dispose() { _timer.Dispose(); }
    }

    /// <summary>
    /// Keeps the values stored under the wizard's registry key as a test found them: disposing
    /// puts them back and removes any that were not there.
    /// </summary>
    public sealed class StoredValues : IDisposable
    {
        private static readonly string Key = (string)typeof(RegistryHelper).GetField("_sMoveJobsTesterKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        private readonly Dictionary<string, object> _found = new Dictionary<string, object>();

        public StoredValues()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
            {
                foreach (string name in key == null ? new string[0] : key.GetValueNames())
                {
                    _found[name] = key.GetValue(name);
                }
            }
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
            {
                foreach (string name in key.GetValueNames())
                {
                    key.DeleteValue(name);
                }
                foreach (KeyValuePair<string, object> value in _found)
                {
                    key.SetValue(value.Key, value.Value);
                }
            }
        }
    }
}
