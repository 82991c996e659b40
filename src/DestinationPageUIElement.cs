/*
 * Lets the user choose the folder that jobs are moved into, and will not move forward until that
 * folder passes a chain of checks. The text box is filled from the path last stored through
 * RegistryHelper when the page is first shown, or from the folder browser.
 * ValidateDestinationFolder reads the text box back when the user moves forward. It stops at the
 * first failed check, shows a message box and returns false. On success it writes the path, with a
 * trailing separator, into both the shared move data and the text box, and OnElementDeactivate
 * stores that value as the last used path before handing over to the base class.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sage.Windows.Forms;
using Sage.CRE.PJMoveJobsBusiness;
using System.IO;
using Sage.IO;
using Sage.STO.ApplicationAccessor;
using Sage.Diagnostics;

namespace Sage.CRE.PJMoveJobsForms
{
	public class DestinationPageUIElement : UIElementsBase
	{
		#region Visual Editor Accessible Code
        private Panel _topSpacerPanel;
		private Panel _destinationPnl;
		private Panel _destinationTxtPnl;
		/// <summary>
		/// The only place this page holds the destination path. The browse button or the stored
		/// last path fills it, validation reads it, and it is replaced with the
		/// separator-terminated path once every check passes.
		/// </summary>
		private TextBox _destinationFolderTextbox;
		private Panel _destinationSpacerPnl;
		private Button _destinationBrowseBtn;
        private Label _labelExamples;
        private Label _labelExamplePhrase1;
        private Label _labelExamplePhrase2;
        private System.Windows.Forms.Label _labelNote;
        private System.Windows.Forms.Label _labelNotePhrase;
        #endregion
		
		#region Constructors, Destructors
        /// <summary>
        /// The working set passed to the base class is what validation later reads through
        /// WorkingSetReference, where the move data sits under the key IMoveData.
        /// </summary>
        public DestinationPageUIElement( object workingSet ) : base( workingSet )
        {
            InitializeComponent();

            // The designer leaves placeholder text on each of the five labels, so the real
            // description and label texts are loaded from string resources here, after
            // InitializeComponent has created the controls.
            StringRetriever sRet = new StringRetriever();
            base.Description = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement01 );
            _labelExamples.Text = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement02 );
            _labelExamplePhrase1.Text = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement03 );
            _labelExamplePhrase2.Text = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement04 );
            _labelNote.Text = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement05 );
            _labelNotePhrase.Text = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement06 );
        }
		#endregion

		#region Eventhandlers
		/// <summary>
		/// Only an OK result copies the chosen folder into the text box. Cancelling leaves whatever
		/// was typed untouched, and the using block disposes the dialog either way.
		/// </summary>
		private void _destinationBrowseBtn_Click(object sender, EventArgs e)
		{
            using (FolderBrowserDialog browseDialog = new FolderBrowserDialog())
            {
                DialogResult result = browseDialog.ShowDialog();

                if (DialogResult.OK == result)
                {
                    _destinationFolderTextbox.Text = browseDialog.SelectedPath;
                }
            }
		}
		
		#endregion

        #region UIElementBase Overrides


        /// <summary>
        /// Validation runs only when moving forward. Going back passes straight to the base class,
        /// so an empty or bad path never stops the user from returning.
        /// </summary>
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
        {
            if( eDirection == ElementDeactivationDirection.Forward )
            {
                Cursor.Current = Cursors.WaitCursor;

                bool isValid = false;

                // Any exception that escapes validation is written to the file log with its full
                // text and shown as a general error. The page stays put because isValid remains
                // false.
                try
                {
                    isValid = ValidateDestinationFolder();
                }
                catch( Exception ex )
                {
                    StringRetriever sRet = new StringRetriever();

                    Sage.Logging.LogEntry entry = new Sage.Logging.LogEntry();
                    entry.LogType = Sage.Logging.LogType.File;
                    entry.Severity = Sage.Logging.LogSeverity.Error;
                    entry.Task = sRet.GetString( StringRetriever.ResourceName.LogTaskName );
                    entry.Message = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement43 );
                    entry.Details = ex.ToString();
                    entry.Create();

                    DisplayError( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement42 ),
                        sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement41 ) );

                    isValid = false;
                }

                // The wait cursor is restored whether validation succeeded, failed or threw.
                Cursor.Current = Cursors.Default;

                if (isValid)
                {
                    // Saved only after validation, when the text box already holds the
                    // separator-terminated path, so the next run starts from a value that passed
                    // every check.
                    RegistryHelper.LastUsedDestinationDataFolderPath = _destinationFolderTextbox.Text;
                    return base.OnElementDeactivate(eDirection);
                }
                else
                {
                    // Returning false keeps the user on this page; the failed check has already
                    // shown its own message.
                    return false;
                }

            }
            else
            {
                return base.OnElementDeactivate(eDirection);
            }
        }

        /// <summary>
        /// Runs once, before the page first appears, and pre-fills the last destination that passed
        /// validation.
        /// </summary>
        public override bool OnOneTimePreActivate()
        {
            _destinationFolderTextbox.Text = RegistryHelper.LastUsedDestinationDataFolderPath;
            return base.OnOneTimePreActivate();
        }

        #endregion
            
        #region Destination Validation

        /// <summary>
        /// Checks run in a fixed order. Each failure shows one message box and returns false, so
        /// later checks rely on earlier ones having held: the folder exists before rights are
        /// tested, and the move data holds the destination before the checks that receive only the
        /// working set.
        /// </summary>
        private bool ValidateDestinationFolder()
        {
            StringRetriever sRet = new StringRetriever();
            
            // get the destination entry box text
            if( _destinationFolderTextbox.Text == string.Empty )
            {
                // Only an exactly empty string is caught here; any other text goes on to the path
                // checks below.
                string msg = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement19 );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement20 );
                DisplayError( msg, msgTitle );
                return false;
            }

            string destinationFolderPath = _destinationFolderTextbox.Text;

            // appends a trailing slash (if necessary) 
            PathUtils.AddTrailingSeparator( ref destinationFolderPath );

            // The path already ends with a separator by the time GetDirectoryName runs, so that
            // call only strips the separator again. This variable therefore holds the entered
            // folder itself: D:\Jobs becomes D:\Jobs\ and then D:\Jobs.
            string parentOfDestFolder = string.Empty;

            try
            {
                // Built only to see whether the framework rejects the text as a path, for example
                // because of illegal characters; the object is thrown away.
                new DirectoryInfo( destinationFolderPath );
            }
            catch( Exception dEx )
            {
                string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement17 ),
                    _destinationFolderTextbox.Text );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement18 );
                DisplayError( msg, msgTitle );
                // Only the exception message goes to the trace. The user sees the invalid-path
                // message containing the text exactly as typed.
                InfoTrace.WriteLine( this, dEx.Message );
                return false;
            }

            // get the parent folder of the destination folder
            parentOfDestFolder = Path.GetDirectoryName( destinationFolderPath );

            // the parent folder path should not be empty
            if( parentOfDestFolder == null || parentOfDestFolder == string.Empty )
            {
                // error out here
                string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement13 ),
                    _destinationFolderTextbox.Text );
                // A bare drive root such as C:\ lands here, because GetDirectoryName returns null
                // for a root path.
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement14 );
                DisplayError( msg, msgTitle );
                return false;
            }

            // the parent folder path should not be a relative path, it should be a valid data folder path
            if( !PathUtils.IsPath( parentOfDestFolder ) )
            {
                // error out to the user here
                string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement17 ),
                    _destinationFolderTextbox.Text );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement18 );
                DisplayError( msg, msgTitle );
                return false;
            }

            // the root of a non-UNC path has to end with a separator
            if( !PathUtils.IsPathUNC( parentOfDestFolder ) )
            {
                // The root is taken from the full entered path. C:\Jobs\ gives C:\ and passes,
                // while a drive-relative entry such as C:Jobs gives C: and is rejected.
                string rootpath = Path.GetPathRoot( destinationFolderPath );

                if( !(rootpath.EndsWith( Path.DirectorySeparatorChar.ToString()) || 
                        rootpath.EndsWith( Path.AltDirectorySeparatorChar.ToString() )) )
                {
                    // error out to the user here
                    string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement17 ),
                        _destinationFolderTextbox.Text );
                    string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement18 );
                    DisplayError( msg, msgTitle );
                    return false;
                }
            }

            // check this path to see if it already exists
            DirectoryInfo dataFolderPath = new DirectoryInfo( parentOfDestFolder );

            try
            {
                // Reading the access control list acts as a probe of the folder.
                // DirectoryNotFoundException is let through so that the create prompt below can
                // handle a missing folder, and PlatformNotSupportedException where the list can't
                // be read (the rights check below still runs). Any other failure is reported as
                // missing access rights.
                dataFolderPath.GetAccessControl();
            }
            catch( Exception accEx )
            {
                // a missing folder or an unreadable list is handled below, any other failure is an access problem
                if( !(accEx is DirectoryNotFoundException || accEx is PlatformNotSupportedException) )
                {
                    // error out to the user here
                    string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement07 ),
                        parentOfDestFolder );
                    string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement08 );
                    DisplayError( msg, msgTitle );
                    InfoTrace.WriteLine( this, accEx.Message );
                    return false;
                }
            }

            // A missing folder is offered for creation. Answering No returns false with no further
            // message, and a failed create is reported and also returns false.
            if( !dataFolderPath.Exists )
            {
                // error out to the user here
                string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement15 ),
                    parentOfDestFolder );
                // Modal Yes/No question owned by this control; only Yes goes on to create the
                // folder.
                DialogResult result = MessageBox.Show( this, msg, sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement16 ),
                    MessageBoxButtons.YesNo );

                if( result == DialogResult.Yes )
                {
                    // create the directory
                    try
                    {
                        // Create also makes any missing folders above the target.
                        dataFolderPath.Create();
                    }
                    catch( Exception dNfEx )
                    {
                        string dNfMsg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement09 ),
                            parentOfDestFolder );
                        string dNfMsgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement10 );
                        DisplayError( dNfMsg, dNfMsgTitle );
                        InfoTrace.WriteLine( this, dNfEx.Message );
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Reached only when the folder existed or has just been created, so this rights test
            // runs against a folder that is present.
            if( !Utilities.DoesUserHaveAccessRights( parentOfDestFolder ) )
            {
                string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement07 ),
                    parentOfDestFolder );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement08 );
                DisplayError( msg, msgTitle );
                return false;
            }

            // check the source set to see if the destination is the same as the source
            // if so prevent them from continuing
            PJJobsMoveData moveData = (PJJobsMoveData)base.WorkingSetReference().GetValue( "IMoveData" );

            // Compared against the separator-terminated form of the entered path, since that is
            // what destinationFolderPath holds at this point.
            if( Utilities.ArePathsSame( moveData.SourceFolderPath, destinationFolderPath ) )
            {
                string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement11 ),
                    parentOfDestFolder );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement12 );
                DisplayError( msg, msgTitle );
                return false;
            }

            // add trailing slash if necessary - this is done on the textbox also
            // the reason it is done here on the moveData object as well is to ensure that the path in the
            // textbox is a valid datafolder path and also add the trailing slash to the moveData
            string newDestinationFolderPath = _destinationFolderTextbox.Text;
            PathUtils.AddTrailingSeparator( ref newDestinationFolderPath );
            // Set before the checks below that receive only the working set, the container this
            // move data came from.
            moveData.DestinationFolderPath = newDestinationFolderPath;

            // make sure Pervasive is on this Data Folder
            if( !Utilities.IsPervasiveOnDestination( base.WorkingSetReference() ) )
            {
                string msg = sRet.GetString( StringRetriever.ResourceName.SourcePageUIElement11 );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.SourcePageUIElement12 );
                DisplayError( msg, msgTitle );
                return false;
            }

            // validate to make sure the move jobs files can be accessed by Pervasive
            Sage.Business.CRE.PervasiveFileOpener fileOpener = new Sage.Business.CRE.PervasiveFileOpener(
                moveData.DestinationFolderPath,
                moveData.UserName,
                moveData.Password,
                false );

            if( fileOpener != null )
            {
                // If the files cannot be opened, the opener's own error text and title are shown.
                // The source connection is reset on this failure path and again after success, so
                // it is reset whichever way the check goes.
                if( !Utilities.AreMoveJobsFilesAccessible( base.WorkingSetReference(), ref fileOpener, false ) )
                {
                    DisplayError( fileOpener.GetError, fileOpener.GetErrorTitle );
                    Utilities.ResetSourceConnection( base.WorkingSetReference() );
                    return false;
                }
            }
            
            Utilities.ResetSourceConnection( base.WorkingSetReference() );

            // Both sides are queried before anything is reported, so a single message can name the
            // side involved. If both report true it uses resource 35, the source alone 33, and the
            // destination alone 34.
            bool isSourceMoveJobsDataInAlternateLocation = false;
            bool isDestinationMoveJobsDataInAlternateLocation = false;

            if( Utilities.AreThereAlternatePJFileLocationsInSource( base.WorkingSetReference() ) )
            {
                isSourceMoveJobsDataInAlternateLocation = true;
            }

            if( Utilities.AreThereAlternatePJFileLocationsInDestination( base.WorkingSetReference() ) )
            {
                isDestinationMoveJobsDataInAlternateLocation = true;
            }

            if( isSourceMoveJobsDataInAlternateLocation || isDestinationMoveJobsDataInAlternateLocation )
            {
                string locationMsg = string.Empty;

                if( isSourceMoveJobsDataInAlternateLocation && isDestinationMoveJobsDataInAlternateLocation )
                {
                    locationMsg = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement35 );
                }
                else if( isSourceMoveJobsDataInAlternateLocation )
                {
                    locationMsg = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement33 );
                }
                else
                {
                    locationMsg = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement34 );
                }

                string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement36 ),
                    locationMsg );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement37 );
                DisplayError( msg, msgTitle );
                return false;
            }

            Utilities.FolderType sourceFolderType = Utilities.GetSourceFolderType( base.WorkingSetReference() );
            Utilities.FolderType destinationFolderType = Utilities.GetDestinationFolderType( base.WorkingSetReference() );

            // Source and destination must be of different folder types. The two branches swap the
            // cause and solution strings: a Standalone pair gives problem 27 with cause 29 and
            // solution 30, and any other matching pair gives 28 with cause 30 and solution 29.
            if( sourceFolderType == destinationFolderType )
            {
                string probs = string.Empty;
                string cause = string.Empty;
                string solution = string.Empty;

                if( sourceFolderType == Utilities.FolderType.Standalone )
                {
                    probs = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement27 );

                    cause = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement29 );

                    solution = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement30 );
                    
                }
                else
                {
                    probs = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement28 );

                    cause = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement30 );

                    solution = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement29 );

                }

                string msg = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement21 ),
                    probs, cause, solution );

                string title = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement22 );

                DisplayError( msg, title );
                return false;
            }
            
            
            // validate the sections that are supposed to be there
            // validate Sections
            if( !Utilities.ValidateSections( base.WorkingSetReference() ) )
            {
                string section1 = string.Empty;

                // Which missing-section text is shown depends only on whether ApplicationAccessor
                // reports the application with code CN as installed.
                if( ApplicationAccessor.IsApplicationInstalled( "CN" ) )
                {
                    section1 = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement25 );
                }
                else
                {
                    section1 = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement26 );
                }

                string problems = string.Format( sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement23 ),
                    section1 );

                string title = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement24 );

                DisplayError( problems, title );
                return false;
            }

            // validate custom fields
            if( !Utilities.AreCustomFieldsTheSame( base.WorkingSetReference() ) )
            {
                // Like the section and custom log checks, this compares source and destination
                // through the working set and stops at the first mismatch.
                string msg = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement45 );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement44 );
                DisplayError( msg, msgTitle );
                return false;
            }

            // validate custom logs
            if( !Utilities.AreCustomLogsTheSame( base.WorkingSetReference() ) )
            {
                string msg = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement46 );
                string msgTitle = sRet.GetString( StringRetriever.ResourceName.DestinationPageUIElement47 );
                DisplayError( msg, msgTitle );
                return false;
            }

            // The text box is rewritten only here, after every check has passed, so failed
            // attempts leave the user's typing as it was. OnElementDeactivate then stores this
            // value.
            _destinationFolderTextbox.Text = destinationFolderPath;
            
            return true;
        }

        #endregion

        #region Utility functions

        /// <summary>
        /// Shows a modal, OK-only box owned by this control. Every validation failure on the page
        /// goes through here, so the user must dismiss it before the method returns false.
        /// </summary>
        private void DisplayError( string message, string msgBoxTitle )
        {
            MessageBox.Show( this,
                            message,
                            msgBoxTitle,
                            MessageBoxButtons.OK );
        }

        #endregion

		#region Dispose
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, not from a finalizer, then
		/// lets the base class release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Visual Editor Generated Code
		/// <summary>
		/// Designer container released by Dispose when it is set.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Builds the layout: a 21-pixel spacer docked at the top, then a 23-pixel row in which the
        /// text box fills the space left of a 3-pixel spacer and the 75-pixel browse button, both
        /// docked right. The example and note labels sit at fixed points below. Docked controls are
        /// added in reverse of their stacking order, which is why the top spacer, added last, ends
        /// up above the row.
        /// </summary>
        private void InitializeComponent()
        {
            this._topSpacerPanel = new System.Windows.Forms.Panel();
            this._destinationPnl = new System.Windows.Forms.Panel();
            this._destinationTxtPnl = new System.Windows.Forms.Panel();
            this._destinationFolderTextbox = new System.Windows.Forms.TextBox();
            this._destinationSpacerPnl = new System.Windows.Forms.Panel();
            this._destinationBrowseBtn = new System.Windows.Forms.Button();
            this._labelExamples = new System.Windows.Forms.Label();
            this._labelExamplePhrase1 = new System.Windows.Forms.Label();
            this._labelExamplePhrase2 = new System.Windows.Forms.Label();
            this._labelNote = new System.Windows.Forms.Label();
            this._labelNotePhrase = new System.Windows.Forms.Label();
            this._destinationPnl.SuspendLayout();
            this._destinationTxtPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _topSpacerPanel
            // 
            this._topSpacerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topSpacerPanel.Location = new System.Drawing.Point(0, 0);
            this._topSpacerPanel.Name = "_topSpacerPanel";
            this._topSpacerPanel.Size = new System.Drawing.Size(376, 21);
            this._topSpacerPanel.TabIndex = 0;
            // 
            // _destinationPnl
            // 
            this._destinationPnl.Controls.Add(this._destinationTxtPnl);
            this._destinationPnl.Controls.Add(this._destinationSpacerPnl);
            this._destinationPnl.Controls.Add(this._destinationBrowseBtn);
            this._destinationPnl.Dock = System.Windows.Forms.DockStyle.Top;
            this._destinationPnl.Location = new System.Drawing.Point(0, 21);
            this._destinationPnl.Name = "_destinationPnl";
            this._destinationPnl.Size = new System.Drawing.Size(376, 23);
            this._destinationPnl.TabIndex = 1;
            // 
            // _destinationTxtPnl
            // 
            this._destinationTxtPnl.Controls.Add(this._destinationFolderTextbox);
            this._destinationTxtPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._destinationTxtPnl.Location = new System.Drawing.Point(0, 0);
            this._destinationTxtPnl.Name = "_destinationTxtPnl";
            this._destinationTxtPnl.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this._destinationTxtPnl.Size = new System.Drawing.Size(298, 23);
            this._destinationTxtPnl.TabIndex = 2;
            // 
            // _destinationFolderTextbox
            // 
            this._destinationFolderTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._destinationFolderTextbox.Location = new System.Drawing.Point(0, 2);
            this._destinationFolderTextbox.Name = "_destinationFolderTextbox";
            this._destinationFolderTextbox.Size = new System.Drawing.Size(298, 20);
            this._destinationFolderTextbox.TabIndex = 3;
            // 
            // _destinationSpacerPnl
            // 
            this._destinationSpacerPnl.Dock = System.Windows.Forms.DockStyle.Right;
            this._destinationSpacerPnl.Location = new System.Drawing.Point(298, 0);
            this._destinationSpacerPnl.Name = "_destinationSpacerPnl";
            this._destinationSpacerPnl.Size = new System.Drawing.Size(3, 23);
            this._destinationSpacerPnl.TabIndex = 4;
            // 
            // _destinationBrowseBtn
            // 
            this._destinationBrowseBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this._destinationBrowseBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._destinationBrowseBtn.Location = new System.Drawing.Point(301, 0);
            this._destinationBrowseBtn.Name = "_destinationBrowseBtn";
            this._destinationBrowseBtn.Size = new System.Drawing.Size(75, 23);
            this._destinationBrowseBtn.TabIndex = 5;
            this._destinationBrowseBtn.Text = "B&rowse...";
            this._destinationBrowseBtn.Click += new System.EventHandler(this._destinationBrowseBtn_Click);
            // 
            // _labelExamples
            // 
            this._labelExamples.AutoSize = true;
            this._labelExamples.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelExamples.Location = new System.Drawing.Point(4, 65);
            this._labelExamples.Name = "_labelExamples";
            this._labelExamples.Size = new System.Drawing.Size(108, 13);
            this._labelExamples.TabIndex = 6;
            this._labelExamples.Text = "string placeholder";
            // 
            // _labelExamplePhrase1
            // 
            this._labelExamplePhrase1.AutoSize = true;
            this._labelExamplePhrase1.Location = new System.Drawing.Point(21, 82);
            this._labelExamplePhrase1.Name = "_labelExamplePhrase1";
            this._labelExamplePhrase1.Size = new System.Drawing.Size(90, 13);
            this._labelExamplePhrase1.TabIndex = 7;
            this._labelExamplePhrase1.Text = "string placeholder";
            // 
            // _labelExamplePhrase2
            // 
            this._labelExamplePhrase2.AutoSize = true;
            this._labelExamplePhrase2.Location = new System.Drawing.Point(21, 95);
            this._labelExamplePhrase2.Name = "_labelExamplePhrase2";
            this._labelExamplePhrase2.Size = new System.Drawing.Size(90, 13);
            this._labelExamplePhrase2.TabIndex = 8;
            this._labelExamplePhrase2.Text = "string placeholder";
            // 
            // _labelNote
            // 
            this._labelNote.AutoSize = true;
            this._labelNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelNote.Location = new System.Drawing.Point(4, 125);
            this._labelNote.Name = "_labelNote";
            this._labelNote.Size = new System.Drawing.Size(108, 13);
            this._labelNote.TabIndex = 9;
            this._labelNote.Text = "string placeholder";
            // 
            // _labelNotePhrase
            // 
            this._labelNotePhrase.AutoSize = true;
            this._labelNotePhrase.Location = new System.Drawing.Point(21, 142);
            this._labelNotePhrase.Name = "_labelNotePhrase";
            this._labelNotePhrase.Size = new System.Drawing.Size(90, 13);
            this._labelNotePhrase.TabIndex = 10;
            this._labelNotePhrase.Text = "string placeholder";
            // 
            // DestinationPageUIElement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._labelNotePhrase);
            this.Controls.Add(this._labelNote);
            this.Controls.Add(this._labelExamplePhrase2);
            this.Controls.Add(this._labelExamplePhrase1);
            this.Controls.Add(this._labelExamples);
            this.Controls.Add(this._destinationPnl);
            this.Controls.Add(this._topSpacerPanel);
            this.Name = "DestinationPageUIElement";
            this.Size = new System.Drawing.Size(376, 240);
            this._destinationPnl.ResumeLayout(false);
            this._destinationTxtPnl.ResumeLayout(false);
            this._destinationTxtPnl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
