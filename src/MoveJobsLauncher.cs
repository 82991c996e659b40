/*
 * Exposes a COM-creatable launcher for the Move Jobs wizard. A host first stores its message
 * board, closing message id and parent window handle through the setters, then calls
 * LaunchMoveJobsWizard, which reads those fields. The launch clears a static dictionary, switches
 * off the session's "rls" flag, and checks the data files in three stages through
 * OpenFilesWithMsg, which shows its own error boxes. The wizard is built from an embedded XML
 * resource and shown modally over the parent window only when that check returns Success. In every
 * case the finally block posts the closing message, if a board was set, and restores the flag.
 */
using System;
using System.Reflection;
using System.IO; 
using System.Runtime.InteropServices;
using System.Xml;
using System.Windows.Forms;

using Sage.Data.AOF;
using Sage.Data.CRE;

using Sage.Windows.Forms;
using Sage.Windows.Forms.CRE;

using Sage.CRE.PJMoveJobsBusiness;
using Sage.CRE.PJMoveJobsData;

using Sage.Messaging;
using Sage.Business.CRE;

namespace Sage.CRE.PJMoveJobsForms
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through IMoveJobsLauncher,
    /// and the ProgId lets late-bound callers create it by that name.
    /// </summary>
    [Guid("A4FC1683-3BE8-4e70-9FEC-F86CDD981D88")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MoveJobsLauncher")]
    public class MoveJobsLauncher : IMoveJobsLauncher
    {        
        /// <summary>
        /// Returns once the modal wizard closes, or at once when the file check fails; the finally
        /// block runs either way.
        /// </summary>
        public void LaunchMoveJobsWizard()
        {   
            // This runs before anything else, so each launch starts with that dictionary emptied.
            CommandProvider.EraseCustomLogTableNamesDictionary();

            // The session is fetched outside the try because the finally block needs the same
            // object to restore the flag.
            CRESession session = CRESessionFactory.GetCRESession();            
            // "rls" is off while the wizard runs and set back to true at the end, also when an
            // exception ends the launch.
            session.CompanyDataFolderConnection.SetFlag( "rls", false );

            try
            {
                // A status other than Success has already been reported to the user, so the wizard
                // is simply skipped.
                PervasiveFileOpenerStatus checkFilesAreOpen = OpenFilesWithMsg();            

                if (checkFilesAreOpen == PervasiveFileOpenerStatus.Success)
                {
                    // Create the Wizard.  Load the XML and display it to create the wizard like this:
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    // GetManifestResourceStream returns null when the name matches no embedded
                    // resource, so this string must track the resource's namespace and file name.
                    string resourceName = "Sage.CRE.PJMoveJobsForms.PJMoveJobsWizard.xml";
                    Stream stream = assembly.GetManifestResourceStream(resourceName);
                    XmlTextReader xmlReader = new XmlTextReader(stream);
                    // A null resolver stops the reader from fetching any external entities or DTDs
                    // named in the XML.
                    xmlReader.XmlResolver = null;

                    // The XML is loaded into a document so that InnerXml can hand the wizard the
                    // markup as one string.
                    XmlDocument builtXML = new XmlDocument();
                    builtXML.Load(xmlReader);
                    // Closing the reader closes the resource stream too.
                    xmlReader.Close();

                    // The wizard is driven through interfaces, and its Text and ShowDialog are
                    // reached by casting to the modal-dialog interface.
                    Sage.ApplicationServices.UI.IArchiveWizard archiveWizard = new Sage.Windows.Forms.CRE.ArchiveWizard();
                    archiveWizard.XML = builtXML.InnerXml;

                    Sage.Business.CRE.FormattingService.FormattingService formattingService = new Sage.Business.CRE.FormattingService.FormattingService();
                    ((Sage.ApplicationServices.UI.ITSModalDialog)archiveWizard).Text = formattingService.ReplaceDescriptions("Move [16IP]");

                    // Client size and minimum size are both 792 by 510, so the wizard opens at its
                    // smallest allowed size and can only be enlarged.
                    archiveWizard.SetClientSize(792, 510);
                    archiveWizard.SetMinimumSize(792, 510);
					// Index 0 takes the first icon of the executable that started the process.
					archiveWizard.SetIconWithIndex(Application.ExecutablePath, 0);

                    ((Sage.ApplicationServices.UI.ITSModalDialog)archiveWizard).ShowDialog(_parentWindowHandle);
                }
            }
            finally
            {
                // Because this is in the finally block, the closing message is posted after a
                // failed file check or an exception too; the id is empty unless
                // SetTaskClosingMessageId was called.
                if (_messageBoard != null)
                {
                    // Post a Task Is Closing Message to the message board.
                    _messageBoard.PostMessage(new MessageTypeDescriptor(_taskClosingMessageId).Xml, null, null);
                }

                session.CompanyDataFolderConnection.SetFlag( "rls", true );
            }
        }

        /// <summary>
        /// The setters only store values; they take effect on the next LaunchMoveJobsWizard call.
        /// </summary>
        public void SetMessageBoard(IMessageBoard messageBoard)
        {
            _messageBoard = messageBoard;
        }

        public void SetTaskClosingMessageId(string taskClosingMessageId)
        {
            _taskClosingMessageId = taskClosingMessageId;
        }
       
        public void SetParentWindow(IntPtr parentWindowHandle)
        {
           _parentWindowHandle = parentWindowHandle;
        }

        #region Helper methods

        /// <summary>
        /// Blocks until the user presses OK.
        /// </summary>
        private void DisplayError(string message, string msgBoxTitle)
        {                     
            MessageBox.Show(message, msgBoxTitle, MessageBoxButtons.OK);                         
        }

        /// <summary>
        /// Checks the files in three stages on one opener: the first two file names, then two more,
        /// then three optional ones. Each stage removes the previous stage's names from the list,
        /// so every check covers only its own files, and a stage runs only while status is still
        /// Success. The first failing status is returned after its error is shown. An exception
        /// returns CannotOpenFile.
        /// </summary>
        private PervasiveFileOpenerStatus OpenFilesWithMsg()
        {
            PervasiveFileOpenerStatus status = PervasiveFileOpenerStatus.Success;

            string mastheadFile = "master.ABM";
            string culturedFile = "master.SBM";
            string masterFile = "master.PJM";
            string customDocFile = "document.PJD";
            string correspondenceFile = "correspondence.PJC";
            string fieldReportFile = "FieldReports.PJF";
            string logFile = "log.PJL";

            try
            {                                                                     
                PervasiveFileOpener fileOpener = new PervasiveFileOpener( false );

                if (fileOpener != null)
                {
                    // Required files                    
                    fileOpener.SetExclusiveSharedFileMode( false );
                    // Stage one: both of these files must be accessible.
                    fileOpener.AddDataFileToFileList( mastheadFile );
                    fileOpener.AddDataFileToFileList( culturedFile );

                    // On failure the opener's status is kept, and it stops the later stages.
                    if ( !fileOpener.EnsureFileListAccessibility() )
                    {
                        status = fileOpener.GetStatus;
                        DisplayError( fileOpener.GetError, fileOpener.GetErrorTitle );                        
                    }

                    if (status == PervasiveFileOpenerStatus.Success)
                    {
                        // The names of stage one come out of the list so the next check looks only
                        // at the next two files.
                        fileOpener.RemoveDataFileFromFileList( mastheadFile );
                        fileOpener.RemoveDataFileFromFileList( culturedFile );
                        
                        fileOpener.AddDataFileToFileList( masterFile );                        
                        fileOpener.AddDataFileToFileList( customDocFile );

                        if ( !fileOpener.EnsureFileListAccessibility() )
                        {
                            status = fileOpener.GetStatus;
                            // For a missing required file, the opener's message gets a hint
                            // appended after two carriage returns; any other failure shows the
                            // opener's message unchanged.
                            if (PervasiveFileOpenerStatus.MissingRequiredFile == status)
                            {
                                string origMsg = fileOpener.GetError;
                                // give a hint about creating file in the error display
                                string newMsg = string.Format( "{0}\r\rTo create the file, select File > Company Settings > PJ Settings and click [OK].", origMsg );
                                DisplayError( newMsg, fileOpener.GetErrorTitle );
                            }
                            else
                            {
                                DisplayError( fileOpener.GetError, fileOpener.GetErrorTitle );
                            }
                        }
                    }                    

                    if (status == PervasiveFileOpenerStatus.Success)
                    {	
                        //Optional files
                        fileOpener.RemoveDataFileFromFileList( masterFile );
                        fileOpener.RemoveDataFileFromFileList( customDocFile );

                        fileOpener.AddDataFileToFileList( correspondenceFile );
				        fileOpener.AddDataFileToFileList( fieldReportFile );
                        fileOpener.AddDataFileToFileList( logFile );

                        // The optional check uses its own method. A MissingOptionalFile status is
                        // turned back into Success, so absent optional files never block the
                        // launch, while any other status except Success is shown and returned.
                        if ( !fileOpener.EnsureOptionalFileListAccessibility() )
                        {
                            status = fileOpener.GetStatus;
                            if( PervasiveFileOpenerStatus.MissingOptionalFile == status )
                            {
                                status = PervasiveFileOpenerStatus.Success; 				
                            }
                            else if( PervasiveFileOpenerStatus.Success != status )
                            {
                                DisplayError( fileOpener.GetError, fileOpener.GetErrorTitle );
                            }    
                        }
                    }

                }
                else
                {
                    // Gives a fixed message instead of the opener's error text.
                    DisplayError("There was a problem trying to open the files for Move Jobs.", 
                                 "Move Jobs Cannot Launch");
                }

            }
            catch (Exception ex)
            {
                // The files could not be checked, so the caller must not launch.
                status = PervasiveFileOpenerStatus.CannotOpenFile;
                // The user sees a generic message, and only the exception's message text goes to
                // the trace.
                DisplayError("The program encountered an exception while opening Move Jobs files.  See the Log Viewer for details.",
                              "Move Jobs Cannot Launch");
                Sage.Diagnostics.ErrorTrace.WriteLine(this, ex.Message);                
            }
            // Success only when all three stages passed.
            return status;
        }

        #endregion

        /// <summary>
        /// Stays null unless SetMessageBoard is called, and then no closing message is posted.
        /// </summary>
        private IMessageBoard _messageBoard;
        private string _taskClosingMessageId = String.Empty;
        /// <summary>
        /// Zero until SetParentWindow is called; ShowDialog receives whatever handle is stored.
        /// </summary>
        private IntPtr _parentWindowHandle = System.IntPtr.Zero;
    }
}
