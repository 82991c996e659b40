// Stand-in for the host desktop program's part: it opens the session on a company data folder,
// makes MoveJobsLauncher as the host does through COM, and launches the wizard.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.CRE.PJMoveJobsForms;
using Sage.Data.CRE;
using Sage.Messaging;

namespace Host
{
    public static class Program
    {
        public const string TaskClosingMessageId = "MoveJobsTaskClosing";

        /// <summary>Arguments: the company data folder, then a user name and password if wanted.</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Host.exe COMPANY_DATA_FOLDER [USER [PASSWORD]]");
                return 2;
            }
            Application.EnableVisualStyles();
            CRESessionFactory.OpenSession(args[0], args.ElementAtOrDefault(1), args.ElementAtOrDefault(2));
            IMoveJobsLauncher launcher = CreateByProgId("MoveJobsLauncher");
            launcher.SetMessageBoard(new ConsoleMessageBoard());
            launcher.SetTaskClosingMessageId(TaskClosingMessageId);
            launcher.SetParentWindow(IntPtr.Zero);
            launcher.LaunchMoveJobsWizard();
            return 0;
        }

        /// <summary>There is no COM here: the class whose ProgId fits is made as COM would make it.</summary>
        private static IMoveJobsLauncher CreateByProgId(string progId)
        {
            Type type = typeof(IMoveJobsLauncher).Assembly.GetTypes().First(candidate =>
                candidate.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(attribute => attribute.Value == progId));
            return (IMoveJobsLauncher)Activator.CreateInstance(type);
        }
    }

    /// <summary>The host's message board: prints each message posted to it.</summary>
    public class ConsoleMessageBoard : IMessageBoard
    {
        public void PostMessage(string messageTypeXml, object sender, object data)
        {
            Console.WriteLine("Message posted: " + messageTypeXml);
        }
    }
}
