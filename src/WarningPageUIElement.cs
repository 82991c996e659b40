/*
 * A wizard page asks three Yes/No questions, each with a recommendation, and keeps the wizard from
 * moving forward until all three are Yes. Its constructor also seeds the shared working set. When
 * the keys are absent it stores a new move data object as "IMoveData" and a ReviewPage over that
 * object as "IReviewPage". When a journal is present, the constructor sets the journal's title and
 * criteria text and, if the journal has no path yet, builds a default PDF path. That path falls
 * back to the printouts location and is made unique by numbering.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Sage.Windows.Forms;

using Sage.CRE.PJMoveJobsBusiness;
using Sage.Business.CRE;
using Sage.Business.CRE.FormattingService;

namespace Sage.CRE.PJMoveJobsForms
{
	public class WarningPageUIElement : UIElementsBase
	{
		private IContainer components;
		private Panel panelProcessing;
		private Label labelProcessingQuestion;
		private Label labelProcessingRecommendation;
		private RadioButton radioButtonProcessingYes;
		private Panel panelBackup;
		private Label labelBackupQuestion;
		private Label labelBackupRecommendation;
		private RadioButton radioButtonBackupYes;
		private RadioButton radioButtonBackupNo;
		private Panel panelUsersOut;
		private Label labelUsersOutQuestion;
		private Label labelUsersOutRecommendation;
		private RadioButton radioButtonUsersOutYes;
		private RadioButton radioButtonUsersOutNo;
		private RadioButton radioButtonProcessingNo;

		/// <summary>
		/// When both keys are absent, the review page and "IMoveData" share one object; an entry
		/// already present is kept and the new object is not stored under that key.
		/// </summary>
		public WarningPageUIElement( object workingSet ) :
			base( workingSet )
		{
			InitializeComponent();

			StringRetriever stringRetriever = new StringRetriever( );			
			PJJobsMoveData jobsMoveData = new PJJobsMoveData( );

			this.Description						= stringRetriever.GetString( StringRetriever.ResourceName.resPageStepsIntroduction );
			// All answers start at No, so the user must choose Yes on each before going forward.
			this.radioButtonProcessingNo.Checked	= true;
			this.radioButtonBackupNo.Checked		= true;
			this.radioButtonUsersOutNo.Checked		= true;

			string resPageTitle						= stringRetriever.GetString( StringRetriever.ResourceName.resPageTitle );
			this.labelProcessingQuestion.Text		= stringRetriever.GetString( StringRetriever.ResourceName.resPageProcessingQuestion );
			this.labelProcessingRecommendation.Text	= stringRetriever.GetString( StringRetriever.ResourceName.resPageProcessingRecommendation );
			this.labelBackupQuestion.Text			= stringRetriever.GetString( StringRetriever.ResourceName.resPageBackupQuestion );
			this.labelBackupRecommendation.Text		= stringRetriever.GetString( StringRetriever.ResourceName.resPageBackupRecommendation );
			this.labelUsersOutQuestion.Text			= stringRetriever.GetString( StringRetriever.ResourceName.resPageUsersOutQuestion );
			this.labelUsersOutRecommendation.Text	= stringRetriever.GetString( StringRetriever.ResourceName.resPageUsersOutRecommendation );

			if( !this.WorkingSetReference().Contains( "IReviewPage" ) )
			{
				this.WorkingSetReference().AddValue( "IReviewPage",
					new ReviewPage( jobsMoveData ) );
			}

			if( !this.WorkingSetReference().Contains( "IMoveData" ) )
			{
				this.WorkingSetReference().AddValue( "IMoveData",
					jobsMoveData );
			}
				
			if( this.WorkingSetReference().Contains( "IJournal" ) )
			{
				IJournal journal = ( IJournal ) this.WorkingSetReference().GetValue(
					"IJournal" );

				if( journal != null )
				{
					journal.Title				= resPageTitle;
					journal.CriteriaDescription = stringRetriever.GetString( StringRetriever.ResourceName.resJournalCriteriaDescription );

					// A path that is already set is kept as it is.
					if( journal.FilePath.Length == 0 )
					{
						FileLocationServices fileLocationServices = new FileLocationServices( );

						if( fileLocationServices != null )
						{
							string strLogFolderPath = RegistryHelper.LastUsedLogFolderPath;

							// When no log folder is stored, the printouts location is used.
							// The folder is joined by plain
							// concatenation, so it must already end in a separator.
							if( strLogFolderPath.Equals( String.Empty ) )
							{
								strLogFolderPath = fileLocationServices.GetPrintoutsLocation();
							}

							// Title must be set first, since it is part of the name; a folder
							// "C:\Logs\" and title "T" give "C:\Logs\PJ T " plus today's date as
							// MM-dd-yyyy plus ".pdf".
							journal.FilePath = strLogFolderPath + "PJ " + journal.Title + " " + DateTime.Today.ToString( "MM-dd-yyyy" ) + ".pdf";

							FileInfo fileInfo = new FileInfo( journal.FilePath );

							if( fileInfo.Exists )
							{					
								// An existing file is not overwritten; a numbered name is used
								// instead.
								journal.FilePath = _NewUniquePath( journal.FilePath );
							}	
						}
					}
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each Yes/No pair sits in its own panel, which makes the three pairs independent radio
		/// groups. The panels are 74 high at y 8, 96 and 192.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelProcessing = new Panel();
			this.labelProcessingQuestion = new Label();
			this.labelProcessingRecommendation = new Label();
			this.radioButtonProcessingYes = new RadioButton();
			this.radioButtonProcessingNo = new RadioButton();
			this.panelBackup = new Panel();
			this.radioButtonBackupNo = new RadioButton();
			this.radioButtonBackupYes = new RadioButton();
			this.labelBackupRecommendation = new Label();
			this.labelBackupQuestion = new Label();
			this.panelUsersOut = new Panel();
			this.radioButtonUsersOutNo = new RadioButton();
			this.radioButtonUsersOutYes = new RadioButton();
			this.labelUsersOutRecommendation = new Label();
			this.labelUsersOutQuestion = new Label();
			this.panelProcessing.SuspendLayout();
			this.panelBackup.SuspendLayout();
			this.panelUsersOut.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelProcessing
			// 
			this.panelProcessing.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panelProcessing.Controls.Add( this.labelProcessingQuestion );
			this.panelProcessing.Controls.Add( this.labelProcessingRecommendation );
			this.panelProcessing.Controls.Add( this.radioButtonProcessingYes );
			this.panelProcessing.Controls.Add( this.radioButtonProcessingNo );
			this.panelProcessing.Location = new Point( 0, 8 );
			this.panelProcessing.Name = "panelProcessing";
			this.panelProcessing.Size = new Size( 460, 74 );
			this.panelProcessing.TabIndex = 0;
			// 
			// labelProcessingQuestion
			// 
			this.labelProcessingQuestion.FlatStyle = FlatStyle.System;
			this.labelProcessingQuestion.Font = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ( byte ) 0 );
			this.labelProcessingQuestion.Location = new Point( 2, 2 );
			this.labelProcessingQuestion.Name = "labelProcessingQuestion";
			this.labelProcessingQuestion.Size = new Size( 350, 16 );
			this.labelProcessingQuestion.TabIndex = 0;
			// 
			// labelProcessingRecommendation
			// 
			this.labelProcessingRecommendation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelProcessingRecommendation.FlatStyle = FlatStyle.System;
			this.labelProcessingRecommendation.Location = new Point( 32, 24 );
			this.labelProcessingRecommendation.Name = "labelProcessingRecommendation";
			this.labelProcessingRecommendation.Size = new Size( 312, 48 );
			this.labelProcessingRecommendation.TabIndex = 1;
			// 
			// radioButtonProcessingYes
			// 
			this.radioButtonProcessingYes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.radioButtonProcessingYes.FlatStyle = FlatStyle.System;
			this.radioButtonProcessingYes.Location = new Point( 368, 14 );
			this.radioButtonProcessingYes.Name = "radioButtonProcessingYes";
			this.radioButtonProcessingYes.Size = new Size( 48, 32 );
			this.radioButtonProcessingYes.TabIndex = 2;
			this.radioButtonProcessingYes.Text = "Yes";
			this.radioButtonProcessingYes.UseVisualStyleBackColor = true;
			// 
			// radioButtonProcessingNo
			// 
			this.radioButtonProcessingNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.radioButtonProcessingNo.FlatStyle = FlatStyle.System;
			this.radioButtonProcessingNo.Location = new Point( 416, 14 );
			this.radioButtonProcessingNo.Name = "radioButtonProcessingNo";
			this.radioButtonProcessingNo.Size = new Size( 40, 32 );
			this.radioButtonProcessingNo.TabIndex = 3;
			this.radioButtonProcessingNo.TabStop = true;
			this.radioButtonProcessingNo.Text = "No";
			this.radioButtonProcessingNo.UseVisualStyleBackColor = true;
			// 
			// panelBackup
			// 
			this.panelBackup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panelBackup.Controls.Add( this.radioButtonBackupNo );
			this.panelBackup.Controls.Add( this.radioButtonBackupYes );
			this.panelBackup.Controls.Add( this.labelBackupRecommendation );
			this.panelBackup.Controls.Add( this.labelBackupQuestion );
			this.panelBackup.Location = new Point( 0, 96 );
			this.panelBackup.Name = "panelBackup";
			this.panelBackup.Size = new Size( 460, 74 );
			this.panelBackup.TabIndex = 0;
			// 
			// radioButtonBackupNo
			// 
			this.radioButtonBackupNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.radioButtonBackupNo.FlatStyle = FlatStyle.System;
			this.radioButtonBackupNo.Location = new Point( 416, 14 );
			this.radioButtonBackupNo.Name = "radioButtonBackupNo";
			this.radioButtonBackupNo.Size = new Size( 40, 32 );
			this.radioButtonBackupNo.TabIndex = 3;
			this.radioButtonBackupNo.TabStop = true;
			this.radioButtonBackupNo.Text = "No";
			this.radioButtonBackupNo.UseVisualStyleBackColor = true;
			// 
			// radioButtonBackupYes
			// 
			this.radioButtonBackupYes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.radioButtonBackupYes.FlatStyle = FlatStyle.System;
			this.radioButtonBackupYes.Location = new Point( 368, 14 );
			this.radioButtonBackupYes.Name = "radioButtonBackupYes";
			this.radioButtonBackupYes.Size = new Size( 48, 32 );
			this.radioButtonBackupYes.TabIndex = 2;
			this.radioButtonBackupYes.Text = "Yes";
			this.radioButtonBackupYes.UseVisualStyleBackColor = true;
			// 
			// labelBackupRecommendation
			// 
			this.labelBackupRecommendation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelBackupRecommendation.FlatStyle = FlatStyle.System;
			this.labelBackupRecommendation.Location = new Point( 32, 24 );
			this.labelBackupRecommendation.Name = "labelBackupRecommendation";
			this.labelBackupRecommendation.Size = new Size( 312, 48 );
			this.labelBackupRecommendation.TabIndex = 1;
			// 
			// labelBackupQuestion
			// 
			this.labelBackupQuestion.FlatStyle = FlatStyle.System;
			this.labelBackupQuestion.Font = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ( byte ) 0 );
			this.labelBackupQuestion.Location = new Point( 2, 2 );
			this.labelBackupQuestion.Name = "labelBackupQuestion";
			this.labelBackupQuestion.Size = new Size( 350, 16 );
			this.labelBackupQuestion.TabIndex = 0;
			// 
			// panelUsersOut
			// 
			this.panelUsersOut.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panelUsersOut.Controls.Add( this.radioButtonUsersOutNo );
			this.panelUsersOut.Controls.Add( this.radioButtonUsersOutYes );
			this.panelUsersOut.Controls.Add( this.labelUsersOutRecommendation );
			this.panelUsersOut.Controls.Add( this.labelUsersOutQuestion );
			this.panelUsersOut.Location = new Point( 0, 192 );
			this.panelUsersOut.Name = "panelUsersOut";
			this.panelUsersOut.Size = new Size( 460, 74 );
			this.panelUsersOut.TabIndex = 0;
			// 
			// radioButtonUsersOutNo
			// 
			this.radioButtonUsersOutNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.radioButtonUsersOutNo.FlatStyle = FlatStyle.System;
			this.radioButtonUsersOutNo.Location = new Point( 416, 14 );
			this.radioButtonUsersOutNo.Name = "radioButtonUsersOutNo";
			this.radioButtonUsersOutNo.Size = new Size( 40, 32 );
			this.radioButtonUsersOutNo.TabIndex = 3;
			this.radioButtonUsersOutNo.TabStop = true;
			this.radioButtonUsersOutNo.Text = "No";
			this.radioButtonUsersOutNo.UseVisualStyleBackColor = true;
			// 
			// radioButtonUsersOutYes
			// 
			this.radioButtonUsersOutYes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.radioButtonUsersOutYes.FlatStyle = FlatStyle.System;
			this.radioButtonUsersOutYes.Location = new Point( 368, 14 );
			this.radioButtonUsersOutYes.Name = "radioButtonUsersOutYes";
			this.radioButtonUsersOutYes.Size = new Size( 48, 32 );
			this.radioButtonUsersOutYes.TabIndex = 2;
			this.radioButtonUsersOutYes.Text = "Yes";
			this.radioButtonUsersOutYes.UseVisualStyleBackColor = true;
			// 
			// labelUsersOutRecommendation
			// 
			this.labelUsersOutRecommendation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelUsersOutRecommendation.FlatStyle = FlatStyle.System;
			this.labelUsersOutRecommendation.Location = new Point( 32, 24 );
			this.labelUsersOutRecommendation.Name = "labelUsersOutRecommendation";
			this.labelUsersOutRecommendation.Size = new Size( 312, 48 );
			this.labelUsersOutRecommendation.TabIndex = 1;
			// 
			// labelUsersOutQuestion
			// 
			this.labelUsersOutQuestion.FlatStyle = FlatStyle.System;
			this.labelUsersOutQuestion.Font = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ( byte ) 0 );
			this.labelUsersOutQuestion.Location = new Point( 2, 2 );
			this.labelUsersOutQuestion.Name = "labelUsersOutQuestion";
			this.labelUsersOutQuestion.Size = new Size( 350, 16 );
			this.labelUsersOutQuestion.TabIndex = 0;
			// 
			// WarningPageUIElement
			// 
			this.AutoScaleDimensions = new SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add( this.panelUsersOut );
			this.Controls.Add( this.panelBackup );
			this.Controls.Add( this.panelProcessing );
			this.Name = "WarningPageUIElement";
			this.Size = new Size( 488, 280 );
			this.panelProcessing.ResumeLayout( false );
			this.panelBackup.ResumeLayout( false );
			this.panelUsersOut.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		/// <summary>
		/// Returning false keeps the wizard on this page; any single No blocks a forward move,
		/// while moves in other directions go straight to the base class.
		/// </summary>
		public override bool OnElementDeactivate( ElementDeactivationDirection eDirection )
		{
			// Check if the warning page user input is "No" only should work when we are Moving forward.			
			if( ElementDeactivationDirection.Forward == eDirection )
				if( this.radioButtonProcessingNo.Checked || this.radioButtonBackupNo.Checked || this.radioButtonUsersOutNo.Checked )
				{
					StringRetriever stringRetriever = new StringRetriever( );

					MessageBox.Show( stringRetriever.GetString( StringRetriever.ResourceName.resWarningPageMoveJobsLoseDataCaution ),
						stringRetriever.GetString( StringRetriever.ResourceName.resWarningPageMoveJobsLoseDataTitle ) );
					return false;
				}

			return base.OnElementDeactivate( eDirection );
		}

		/// <summary>
		/// The first candidate always carries " 1", so the path passed in is never returned. For
		/// "C:\Logs\PJ T d.pdf" the loop tries "C:\Logs\PJ T d 1.pdf", then " 2" and so on, and
		/// returns the first one that does not exist.
		/// </summary>
		private string _NewUniquePath( string path )
		{
			string strPath = _GetDirectory( path );
			string strFileName = Path.GetFileNameWithoutExtension( path );   
			string strExtension = Path.GetExtension( path );

			string strProposedPath = String.Empty;
			int    iCount = 1;

			do
			{
				strProposedPath = string.Format( "{0}{1} {2}{3}", strPath, strFileName, iCount.ToString(), strExtension );
				iCount++;
			}
			while( File.Exists( strProposedPath ) );

			return strProposedPath;
		}

		/// <summary>
		/// GetDirectoryName drops the trailing separator except at a root, so one is added only
		/// when missing: "C:\Logs\a.pdf" gives "C:\Logs\", while "C:\a.pdf" gives "C:\" unchanged.
		/// </summary>
		private string _GetDirectory( string path )
		{
			string strPath = Path.GetDirectoryName( path );

			if( !strPath.EndsWith( Path.DirectorySeparatorChar.ToString() ) &&
				!strPath.EndsWith( Path.AltDirectorySeparatorChar.ToString() ) )
			{
				strPath = string.Format( "{0}{1}", strPath, Path.DirectorySeparatorChar.ToString() );
			}
			
			return strPath;
		}
	}
}
