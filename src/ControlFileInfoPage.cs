/*
 * Shows the company name and data folder description for a job move as a wizard page, and passes
 * the description on. On activation it reads the PJJobsMoveData from the working set under
 * "IMoveData". It shows the AB warning when the source is an AccpacData folder and
 * Utilities.ABM_ExistInDestination is true. It then fills the two boxes from either the
 * destination folder or the source folder. The destPath field ties the description text to one
 * destination, so text the user typed survives a return to this page unless the destination
 * changed. Pressing Next stores the description in the working set under "DataFolderDescription".
 */
namespace Sage.CRE.PJMoveJobsForms
{
    #region using statements
    using Sage.Windows.Forms;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Sage.CRE.PJMoveJobsBusiness;
    using Interop.tsDataFolder;
    #endregion
    public class ControlFileInfoPage : UIElementsBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private TextBox textBoxDescription;
        private Label labelDescription;
        private Label labelName;
        private TextBox textBoxName;
        private Label ABWarningText;
        private Label ABWarningTextTitle;
        /// <summary>
        /// Destination path that the current description text belongs to; it starts empty, so the
        /// first activation with a non-empty destination clears the box.
        /// </summary>
        private string destPath = string.Empty;

        public ControlFileInfoPage(object workingSet)
            :
            base(workingSet)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Raised when the Page is activated.
        /// </summary>
        /// <returns>True if activation succeeds or false if failure.</returns>
        public override bool OnElementActivate()
        {
            Sage.AOF.WorkingSet ws = this.WorkingSetReference();
            PJJobsMoveData pjMoveData = (PJJobsMoveData)ws.GetValue("IMoveData");
            StringRetriever stringRetriever = new StringRetriever();
            // Both warning labels are cleared on every activation, so a warning from an earlier
            // visit does not stay when its condition no longer holds.
            ABWarningText.Text = string.Empty;
            ABWarningTextTitle.Text = string.Empty;
            //warn when the AB movement file exists in the destination
            if (Utilities.GetSourceFolderType(this.WorkingSetReference()) == Utilities.FolderType.AccpacData && Utilities.ABM_ExistInDestination(pjMoveData))
            {
                ABWarningText.Text = stringRetriever.GetString(StringRetriever.ResourceName.StartingPage_AB_Check_Warning_Text);
                ABWarningTextTitle.Text = stringRetriever.GetString(StringRetriever.ResourceName.StartingPage_AB_Check_Warning_Text_Title);
            }

            // When Utilities.Ts_ctlExistInDestination is true, both boxes are read-only and show
            // the destination's existing values; only the page description depends on the source
            // folder type.
            if (Utilities.Ts_ctlExistInDestination(pjMoveData))
            {
                if (Utilities.GetSourceFolderType(this.WorkingSetReference()) == Utilities.FolderType.AccpacData)
                {
                    this.Description = stringRetriever.GetString(StringRetriever.ResourceName.ControlFile_Info_Page_Description);
                }
                else
                {
                    this.Description = stringRetriever.GetString(StringRetriever.ResourceName.ControlFile_Info_Page_Update_Description);
                }
                this.textBoxName.Enabled = false;
                this.textBoxDescription.Enabled = false;
                this.textBoxName.Text = dataFolderClass.GetCompanyName(pjMoveData.DestinationFolderPath);
                this.textBoxDescription.Text = dataFolderClass.GetDataFolderDescription(pjMoveData.DestinationFolderPath);
                // The box now holds this destination's description, not the user's text.
                destPath = pjMoveData.DestinationFolderPath;
            }
            else
            {
                // Otherwise the company name comes from the source folder and only the description
                // can be typed in.
                this.Description = stringRetriever.GetString(StringRetriever.ResourceName.ControlFile_Info_Page_Create_Description);
                this.textBoxName.Enabled = false;
                this.textBoxDescription.Enabled = true;
                this.textBoxName.Text = dataFolderClass.GetCompanyName(pjMoveData.SourceFolderPath);
                // Example: the user types "Main" for destination D1, goes back and returns with
                // D1, so the text is kept; returning with D2 clears the box and sets destPath to
                // D2.
                if (pjMoveData.DestinationFolderPath != destPath)
                {
                    this.textBoxDescription.Text = string.Empty;
                    destPath = pjMoveData.DestinationFolderPath;
                }
            }

            return base.OnElementActivate();
        }

        /// <summary>
        /// Raised when the Page is deactivated.
        /// </summary>
        /// <param name="eDirection">Navigation button that was pressed to deactivate this Page</param>
        /// <returns>True if deactivation succeeds or false if failure.</returns>
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
        {

             // Only Next writes the description to the working set, and deactivation is never
             // refused in any direction.
             if (eDirection == ElementDeactivationDirection.Next)
             {
                 Sage.AOF.WorkingSet ws = this.WorkingSetReference();
                 ws.SetValue("DataFolderDescription", this.textBoxDescription.Text);
             }
            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.ABWarningText = new System.Windows.Forms.Label();
            this.ABWarningTextTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(13, 70);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(118, 13);
            this.labelDescription.TabIndex = 0;
            this.labelDescription.Text = "Data Folder Description";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(16, 86);
            this.textBoxDescription.MaxLength = 50;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(323, 20);
            this.textBoxDescription.TabIndex = 1;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(13, 13);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(82, 13);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Company Name";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(16, 29);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(323, 20);
            this.textBoxName.TabIndex = 3;
            // 
            // ABWarningText
            // 
            this.ABWarningText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ABWarningText.AutoSize = true;
            this.ABWarningText.Location = new System.Drawing.Point(13, 142);
            this.ABWarningText.Name = "ABWarningText";
            this.ABWarningText.Size = new System.Drawing.Size(138, 13);
            this.ABWarningText.TabIndex = 4;
            this.ABWarningText.Text = "Place holder for AB warning";
            // 
            // ABWarningTextTitle
            // 
            this.ABWarningTextTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ABWarningTextTitle.AutoSize = true;
            this.ABWarningTextTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ABWarningTextTitle.Location = new System.Drawing.Point(13, 127);
            this.ABWarningTextTitle.Name = "ABWarningTextTitle";
            this.ABWarningTextTitle.Size = new System.Drawing.Size(194, 13);
            this.ABWarningTextTitle.TabIndex = 5;
            this.ABWarningTextTitle.Text = "Place holder for AB warning Title";
            // 
            // ControlFileInfoPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ABWarningTextTitle);
            this.Controls.Add(this.ABWarningText);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Name = "ControlFileInfoPage";
            this.Size = new System.Drawing.Size(376, 240);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Static, so every ControlFileInfoPage shares this one DataFolderClass instance.
        /// </summary>
        static DataFolderClass dataFolderClass = new DataFolderClass();
    }
}
