namespace puzzle_generator
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportWordDocumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stretchToFitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelWords = new System.Windows.Forms.Label();
            this.textBoxWords = new System.Windows.Forms.TextBox();
            this.labelWidth = new System.Windows.Forms.Label();
            this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.labelHeight = new System.Windows.Forms.Label();
            this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRejectLonelyWords = new System.Windows.Forms.CheckBox();
            this.checkBoxRequireEmptySpace = new System.Windows.Forms.CheckBox();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.groupBoxWords = new System.Windows.Forms.GroupBox();
            this.checkBoxShowLetters = new System.Windows.Forms.CheckBox();
            this.checkBoxShowNumbers = new System.Windows.Forms.CheckBox();
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.labelSolutionText = new System.Windows.Forms.Label();
            this.textBoxSolutionText = new System.Windows.Forms.TextBox();
            this.checkBoxShowVisibleChars = new System.Windows.Forms.CheckBox();
            this.textBoxVisibleChars = new System.Windows.Forms.TextBox();
            this.groupBoxSolution = new System.Windows.Forms.GroupBox();
            this.labelImageX = new System.Windows.Forms.Label();
            this.numericUpDownImageX = new System.Windows.Forms.NumericUpDown();
            this.labelImageY = new System.Windows.Forms.Label();
            this.numericUpDownImageY = new System.Windows.Forms.NumericUpDown();
            this.labelImageWidth = new System.Windows.Forms.Label();
            this.numericUpDownImageWidth = new System.Windows.Forms.NumericUpDown();
            this.labelImageHeight = new System.Windows.Forms.Label();
            this.numericUpDownImageHeight = new System.Windows.Forms.NumericUpDown();
            this.labelImageSizeMode = new System.Windows.Forms.Label();
            this.comboBoxImageSizeMode = new System.Windows.Forms.ComboBox();
            this.checkBoxFillBackground = new System.Windows.Forms.CheckBox();
            this.checkBoxDrawBorder = new System.Windows.Forms.CheckBox();
            this.buttonAddImage = new System.Windows.Forms.Button();
            this.buttonRemoveImage = new System.Windows.Forms.Button();
            this.listBoxImageBoxes = new System.Windows.Forms.ListBox();
            this.groupBoxImageBox = new System.Windows.Forms.GroupBox();
            this.labelDpi = new System.Windows.Forms.Label();
            this.numericUpDownDpi = new System.Windows.Forms.NumericUpDown();
            this.panelControls = new System.Windows.Forms.Panel();
            this.propertyGridStyle = new System.Windows.Forms.PropertyGrid();
            this.pictureBoxPuzzle = new System.Windows.Forms.PictureBox();
            this.panelPuzzle = new System.Windows.Forms.Panel();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripStatusLabelInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.openFileDialogImage = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogImages = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialogDocx = new System.Windows.Forms.SaveFileDialog();
            this.printDocumentPuzzle = new System.Drawing.Printing.PrintDocument();
            this.printDocumentPreview = new System.Drawing.Printing.PrintDocument();
            this.printDialogPuzzle = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialogPuzzle = new System.Windows.Forms.PrintPreviewDialog();
            this.menuStripMain.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.groupBoxWords.SuspendLayout();
            this.groupBoxPreview.SuspendLayout();
            this.groupBoxSolution.SuspendLayout();
            this.groupBoxImageBox.SuspendLayout();
            this.panelPuzzle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDpi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPuzzle)).BeginInit();
            this.statusStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportImagesToolStripMenuItem,
            this.exportWordDocumentToolStripMenuItem,
            this.toolStripSeparator1,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.stretchToFitToolStripMenuItem,
            this.centerToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // exportImagesToolStripMenuItem
            // 
            this.exportImagesToolStripMenuItem.Name = "exportImagesToolStripMenuItem";
            this.exportImagesToolStripMenuItem.Text = "Export &images...";
            this.exportImagesToolStripMenuItem.Click += new System.EventHandler(this.exportImagesToolStripMenuItem_Click);
            // 
            // exportWordDocumentToolStripMenuItem
            // 
            this.exportWordDocumentToolStripMenuItem.Name = "exportWordDocumentToolStripMenuItem";
            this.exportWordDocumentToolStripMenuItem.Text = "Export &Word document...";
            this.exportWordDocumentToolStripMenuItem.Click += new System.EventHandler(this.exportWordDocumentToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Text = "&Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Text = "Print pre&view...";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // stretchToFitToolStripMenuItem
            // 
            this.stretchToFitToolStripMenuItem.Checked = true;
            this.stretchToFitToolStripMenuItem.CheckOnClick = true;
            this.stretchToFitToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.stretchToFitToolStripMenuItem.Name = "stretchToFitToolStripMenuItem";
            this.stretchToFitToolStripMenuItem.Text = "&Stretch to fit";
            // 
            // centerToolStripMenuItem
            // 
            this.centerToolStripMenuItem.Checked = true;
            this.centerToolStripMenuItem.CheckOnClick = true;
            this.centerToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.centerToolStripMenuItem.Name = "centerToolStripMenuItem";
            this.centerToolStripMenuItem.Text = "&Center";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // labelWords
            // 
            this.labelWords.AutoSize = true;
            this.labelWords.Location = new System.Drawing.Point(6, 18);
            this.labelWords.Name = "labelWords";
            this.labelWords.TabIndex = 0;
            this.labelWords.Text = "One entry a line: word;clue";
            // 
            // textBoxWords
            // 
            this.textBoxWords.AcceptsReturn = true;
            this.textBoxWords.Location = new System.Drawing.Point(6, 36);
            this.textBoxWords.Multiline = true;
            this.textBoxWords.Name = "textBoxWords";
            this.textBoxWords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxWords.Size = new System.Drawing.Size(271, 150);
            this.textBoxWords.TabIndex = 1;
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(6, 196);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.TabIndex = 2;
            this.labelWidth.Text = "Columns:";
            // 
            // numericUpDownWidth
            // 
            this.numericUpDownWidth.Location = new System.Drawing.Point(66, 194);
            this.numericUpDownWidth.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownWidth.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDownWidth.Name = "numericUpDownWidth";
            this.numericUpDownWidth.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownWidth.TabIndex = 3;
            this.numericUpDownWidth.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Location = new System.Drawing.Point(146, 196);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.TabIndex = 4;
            this.labelHeight.Text = "Rows:";
            // 
            // numericUpDownHeight
            // 
            this.numericUpDownHeight.Location = new System.Drawing.Point(190, 194);
            this.numericUpDownHeight.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownHeight.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDownHeight.Name = "numericUpDownHeight";
            this.numericUpDownHeight.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownHeight.TabIndex = 5;
            this.numericUpDownHeight.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // checkBoxRejectLonelyWords
            // 
            this.checkBoxRejectLonelyWords.AutoSize = true;
            this.checkBoxRejectLonelyWords.Location = new System.Drawing.Point(6, 222);
            this.checkBoxRejectLonelyWords.Name = "checkBoxRejectLonelyWords";
            this.checkBoxRejectLonelyWords.Size = new System.Drawing.Size(124, 17);
            this.checkBoxRejectLonelyWords.TabIndex = 6;
            this.checkBoxRejectLonelyWords.Text = "Reject lonely words";
            this.checkBoxRejectLonelyWords.UseVisualStyleBackColor = true;
            // 
            // checkBoxRequireEmptySpace
            // 
            this.checkBoxRequireEmptySpace.AutoSize = true;
            this.checkBoxRequireEmptySpace.Location = new System.Drawing.Point(146, 222);
            this.checkBoxRequireEmptySpace.Name = "checkBoxRequireEmptySpace";
            this.checkBoxRequireEmptySpace.Size = new System.Drawing.Size(124, 17);
            this.checkBoxRequireEmptySpace.TabIndex = 7;
            this.checkBoxRequireEmptySpace.Text = "Require empty space";
            this.checkBoxRequireEmptySpace.UseVisualStyleBackColor = true;
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Location = new System.Drawing.Point(6, 246);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(271, 23);
            this.buttonGenerate.TabIndex = 8;
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // groupBoxWords
            // 
            this.groupBoxWords.Controls.Add(this.buttonGenerate);
            this.groupBoxWords.Controls.Add(this.checkBoxRequireEmptySpace);
            this.groupBoxWords.Controls.Add(this.checkBoxRejectLonelyWords);
            this.groupBoxWords.Controls.Add(this.numericUpDownHeight);
            this.groupBoxWords.Controls.Add(this.labelHeight);
            this.groupBoxWords.Controls.Add(this.numericUpDownWidth);
            this.groupBoxWords.Controls.Add(this.labelWidth);
            this.groupBoxWords.Controls.Add(this.textBoxWords);
            this.groupBoxWords.Controls.Add(this.labelWords);
            this.groupBoxWords.Location = new System.Drawing.Point(3, 3);
            this.groupBoxWords.Name = "groupBoxWords";
            this.groupBoxWords.Size = new System.Drawing.Size(283, 277);
            this.groupBoxWords.TabIndex = 0;
            this.groupBoxWords.TabStop = false;
            this.groupBoxWords.Text = "Words and clues";
            // 
            // checkBoxShowLetters
            // 
            this.checkBoxShowLetters.AutoSize = true;
            this.checkBoxShowLetters.Location = new System.Drawing.Point(6, 19);
            this.checkBoxShowLetters.Name = "checkBoxShowLetters";
            this.checkBoxShowLetters.Size = new System.Drawing.Size(94, 17);
            this.checkBoxShowLetters.TabIndex = 0;
            this.checkBoxShowLetters.Text = "Show solution";
            this.checkBoxShowLetters.UseVisualStyleBackColor = true;
            this.checkBoxShowLetters.CheckedChanged += new System.EventHandler(this.checkBoxShowLetters_CheckedChanged);
            // 
            // checkBoxShowNumbers
            // 
            this.checkBoxShowNumbers.AutoSize = true;
            this.checkBoxShowNumbers.Location = new System.Drawing.Point(126, 19);
            this.checkBoxShowNumbers.Name = "checkBoxShowNumbers";
            this.checkBoxShowNumbers.Size = new System.Drawing.Size(146, 17);
            this.checkBoxShowNumbers.TabIndex = 1;
            this.checkBoxShowNumbers.Text = "Numbers instead of clues";
            this.checkBoxShowNumbers.UseVisualStyleBackColor = true;
            this.checkBoxShowNumbers.CheckedChanged += new System.EventHandler(this.checkBoxShowNumbers_CheckedChanged);
            // 
            // groupBoxPreview
            // 
            this.groupBoxPreview.Controls.Add(this.checkBoxShowNumbers);
            this.groupBoxPreview.Controls.Add(this.checkBoxShowLetters);
            this.groupBoxPreview.Location = new System.Drawing.Point(3, 286);
            this.groupBoxPreview.Name = "groupBoxPreview";
            this.groupBoxPreview.Size = new System.Drawing.Size(283, 45);
            this.groupBoxPreview.TabIndex = 1;
            this.groupBoxPreview.TabStop = false;
            this.groupBoxPreview.Text = "Preview";
            // 
            // labelSolutionText
            // 
            this.labelSolutionText.AutoSize = true;
            this.labelSolutionText.Location = new System.Drawing.Point(6, 22);
            this.labelSolutionText.Name = "labelSolutionText";
            this.labelSolutionText.TabIndex = 0;
            this.labelSolutionText.Text = "Solution word:";
            // 
            // textBoxSolutionText
            // 
            this.textBoxSolutionText.Location = new System.Drawing.Point(96, 19);
            this.textBoxSolutionText.Name = "textBoxSolutionText";
            this.textBoxSolutionText.Size = new System.Drawing.Size(181, 20);
            this.textBoxSolutionText.TabIndex = 1;
            this.textBoxSolutionText.TextChanged += new System.EventHandler(this.textBoxSolutionText_TextChanged);
            // 
            // checkBoxShowVisibleChars
            // 
            this.checkBoxShowVisibleChars.AutoSize = true;
            this.checkBoxShowVisibleChars.Location = new System.Drawing.Point(6, 47);
            this.checkBoxShowVisibleChars.Name = "checkBoxShowVisibleChars";
            this.checkBoxShowVisibleChars.Size = new System.Drawing.Size(128, 17);
            this.checkBoxShowVisibleChars.TabIndex = 2;
            this.checkBoxShowVisibleChars.Text = "Show these characters:";
            this.checkBoxShowVisibleChars.UseVisualStyleBackColor = true;
            this.checkBoxShowVisibleChars.CheckedChanged += new System.EventHandler(this.checkBoxShowVisibleChars_CheckedChanged);
            // 
            // textBoxVisibleChars
            // 
            this.textBoxVisibleChars.Location = new System.Drawing.Point(146, 45);
            this.textBoxVisibleChars.Name = "textBoxVisibleChars";
            this.textBoxVisibleChars.Size = new System.Drawing.Size(131, 20);
            this.textBoxVisibleChars.TabIndex = 3;
            this.textBoxVisibleChars.TextChanged += new System.EventHandler(this.textBoxVisibleChars_TextChanged);
            // 
            // groupBoxSolution
            // 
            this.groupBoxSolution.Controls.Add(this.textBoxVisibleChars);
            this.groupBoxSolution.Controls.Add(this.checkBoxShowVisibleChars);
            this.groupBoxSolution.Controls.Add(this.textBoxSolutionText);
            this.groupBoxSolution.Controls.Add(this.labelSolutionText);
            this.groupBoxSolution.Location = new System.Drawing.Point(3, 337);
            this.groupBoxSolution.Name = "groupBoxSolution";
            this.groupBoxSolution.Size = new System.Drawing.Size(283, 74);
            this.groupBoxSolution.TabIndex = 2;
            this.groupBoxSolution.TabStop = false;
            this.groupBoxSolution.Text = "Solution word";
            // 
            // labelImageX
            // 
            this.labelImageX.AutoSize = true;
            this.labelImageX.Location = new System.Drawing.Point(6, 21);
            this.labelImageX.Name = "labelImageX";
            this.labelImageX.TabIndex = 0;
            this.labelImageX.Text = "Column:";
            // 
            // numericUpDownImageX
            // 
            this.numericUpDownImageX.Location = new System.Drawing.Point(66, 19);
            this.numericUpDownImageX.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownImageX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownImageX.Name = "numericUpDownImageX";
            this.numericUpDownImageX.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownImageX.TabIndex = 1;
            this.numericUpDownImageX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelImageY
            // 
            this.labelImageY.AutoSize = true;
            this.labelImageY.Location = new System.Drawing.Point(146, 21);
            this.labelImageY.Name = "labelImageY";
            this.labelImageY.TabIndex = 2;
            this.labelImageY.Text = "Row:";
            // 
            // numericUpDownImageY
            // 
            this.numericUpDownImageY.Location = new System.Drawing.Point(190, 19);
            this.numericUpDownImageY.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownImageY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownImageY.Name = "numericUpDownImageY";
            this.numericUpDownImageY.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownImageY.TabIndex = 3;
            this.numericUpDownImageY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelImageWidth
            // 
            this.labelImageWidth.AutoSize = true;
            this.labelImageWidth.Location = new System.Drawing.Point(6, 47);
            this.labelImageWidth.Name = "labelImageWidth";
            this.labelImageWidth.TabIndex = 4;
            this.labelImageWidth.Text = "Width:";
            // 
            // numericUpDownImageWidth
            // 
            this.numericUpDownImageWidth.Location = new System.Drawing.Point(66, 45);
            this.numericUpDownImageWidth.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownImageWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownImageWidth.Name = "numericUpDownImageWidth";
            this.numericUpDownImageWidth.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownImageWidth.TabIndex = 5;
            this.numericUpDownImageWidth.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // labelImageHeight
            // 
            this.labelImageHeight.AutoSize = true;
            this.labelImageHeight.Location = new System.Drawing.Point(146, 47);
            this.labelImageHeight.Name = "labelImageHeight";
            this.labelImageHeight.TabIndex = 6;
            this.labelImageHeight.Text = "Height:";
            // 
            // numericUpDownImageHeight
            // 
            this.numericUpDownImageHeight.Location = new System.Drawing.Point(190, 45);
            this.numericUpDownImageHeight.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownImageHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownImageHeight.Name = "numericUpDownImageHeight";
            this.numericUpDownImageHeight.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownImageHeight.TabIndex = 7;
            this.numericUpDownImageHeight.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // labelImageSizeMode
            // 
            this.labelImageSizeMode.AutoSize = true;
            this.labelImageSizeMode.Location = new System.Drawing.Point(6, 74);
            this.labelImageSizeMode.Name = "labelImageSizeMode";
            this.labelImageSizeMode.TabIndex = 8;
            this.labelImageSizeMode.Text = "Size mode:";
            // 
            // comboBoxImageSizeMode
            // 
            this.comboBoxImageSizeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImageSizeMode.FormattingEnabled = true;
            this.comboBoxImageSizeMode.Location = new System.Drawing.Point(66, 71);
            this.comboBoxImageSizeMode.Name = "comboBoxImageSizeMode";
            this.comboBoxImageSizeMode.Size = new System.Drawing.Size(184, 21);
            this.comboBoxImageSizeMode.TabIndex = 9;
            // 
            // checkBoxFillBackground
            // 
            this.checkBoxFillBackground.AutoSize = true;
            this.checkBoxFillBackground.Location = new System.Drawing.Point(6, 98);
            this.checkBoxFillBackground.Name = "checkBoxFillBackground";
            this.checkBoxFillBackground.Size = new System.Drawing.Size(101, 17);
            this.checkBoxFillBackground.TabIndex = 10;
            this.checkBoxFillBackground.Text = "Fill background";
            this.checkBoxFillBackground.UseVisualStyleBackColor = true;
            // 
            // checkBoxDrawBorder
            // 
            this.checkBoxDrawBorder.AutoSize = true;
            this.checkBoxDrawBorder.Checked = true;
            this.checkBoxDrawBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxDrawBorder.Location = new System.Drawing.Point(146, 98);
            this.checkBoxDrawBorder.Name = "checkBoxDrawBorder";
            this.checkBoxDrawBorder.Size = new System.Drawing.Size(84, 17);
            this.checkBoxDrawBorder.TabIndex = 11;
            this.checkBoxDrawBorder.Text = "Draw border";
            this.checkBoxDrawBorder.UseVisualStyleBackColor = true;
            // 
            // buttonAddImage
            // 
            this.buttonAddImage.Location = new System.Drawing.Point(6, 121);
            this.buttonAddImage.Name = "buttonAddImage";
            this.buttonAddImage.Size = new System.Drawing.Size(132, 23);
            this.buttonAddImage.TabIndex = 12;
            this.buttonAddImage.Text = "Add image...";
            this.buttonAddImage.UseVisualStyleBackColor = true;
            this.buttonAddImage.Click += new System.EventHandler(this.buttonAddImage_Click);
            // 
            // buttonRemoveImage
            // 
            this.buttonRemoveImage.Location = new System.Drawing.Point(146, 121);
            this.buttonRemoveImage.Name = "buttonRemoveImage";
            this.buttonRemoveImage.Size = new System.Drawing.Size(131, 23);
            this.buttonRemoveImage.TabIndex = 13;
            this.buttonRemoveImage.Text = "Remove";
            this.buttonRemoveImage.UseVisualStyleBackColor = true;
            this.buttonRemoveImage.Click += new System.EventHandler(this.buttonRemoveImage_Click);
            // 
            // listBoxImageBoxes
            // 
            this.listBoxImageBoxes.FormattingEnabled = true;
            this.listBoxImageBoxes.Location = new System.Drawing.Point(6, 150);
            this.listBoxImageBoxes.Name = "listBoxImageBoxes";
            this.listBoxImageBoxes.Size = new System.Drawing.Size(271, 56);
            this.listBoxImageBoxes.TabIndex = 14;
            // 
            // groupBoxImageBox
            // 
            this.groupBoxImageBox.Controls.Add(this.listBoxImageBoxes);
            this.groupBoxImageBox.Controls.Add(this.buttonRemoveImage);
            this.groupBoxImageBox.Controls.Add(this.buttonAddImage);
            this.groupBoxImageBox.Controls.Add(this.checkBoxDrawBorder);
            this.groupBoxImageBox.Controls.Add(this.checkBoxFillBackground);
            this.groupBoxImageBox.Controls.Add(this.comboBoxImageSizeMode);
            this.groupBoxImageBox.Controls.Add(this.labelImageSizeMode);
            this.groupBoxImageBox.Controls.Add(this.numericUpDownImageHeight);
            this.groupBoxImageBox.Controls.Add(this.labelImageHeight);
            this.groupBoxImageBox.Controls.Add(this.numericUpDownImageWidth);
            this.groupBoxImageBox.Controls.Add(this.labelImageWidth);
            this.groupBoxImageBox.Controls.Add(this.numericUpDownImageY);
            this.groupBoxImageBox.Controls.Add(this.labelImageY);
            this.groupBoxImageBox.Controls.Add(this.numericUpDownImageX);
            this.groupBoxImageBox.Controls.Add(this.labelImageX);
            this.groupBoxImageBox.Location = new System.Drawing.Point(3, 417);
            this.groupBoxImageBox.Name = "groupBoxImageBox";
            this.groupBoxImageBox.Size = new System.Drawing.Size(283, 214);
            this.groupBoxImageBox.TabIndex = 3;
            this.groupBoxImageBox.TabStop = false;
            this.groupBoxImageBox.Text = "Image boxes";
            // 
            // labelDpi
            // 
            this.labelDpi.AutoSize = true;
            this.labelDpi.Location = new System.Drawing.Point(9, 641);
            this.labelDpi.Name = "labelDpi";
            this.labelDpi.TabIndex = 4;
            this.labelDpi.Text = "Export dpi:";
            // 
            // numericUpDownDpi
            // 
            this.numericUpDownDpi.Location = new System.Drawing.Point(72, 639);
            this.numericUpDownDpi.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
            this.numericUpDownDpi.Minimum = new decimal(new int[] {
            72,
            0,
            0,
            0});
            this.numericUpDownDpi.Name = "numericUpDownDpi";
            this.numericUpDownDpi.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownDpi.TabIndex = 5;
            this.numericUpDownDpi.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // panelControls
            // 
            this.panelControls.AutoScroll = true;
            this.panelControls.Controls.Add(this.numericUpDownDpi);
            this.panelControls.Controls.Add(this.labelDpi);
            this.panelControls.Controls.Add(this.groupBoxImageBox);
            this.panelControls.Controls.Add(this.groupBoxSolution);
            this.panelControls.Controls.Add(this.groupBoxPreview);
            this.panelControls.Controls.Add(this.groupBoxWords);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControls.Location = new System.Drawing.Point(0, 24);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(306, 667);
            this.panelControls.TabIndex = 1;
            // 
            // propertyGridStyle
            // 
            this.propertyGridStyle.Dock = System.Windows.Forms.DockStyle.Right;
            this.propertyGridStyle.Location = new System.Drawing.Point(864, 24);
            this.propertyGridStyle.Name = "propertyGridStyle";
            this.propertyGridStyle.Size = new System.Drawing.Size(280, 667);
            this.propertyGridStyle.TabIndex = 3;
            this.propertyGridStyle.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridStyle_PropertyValueChanged);
            // 
            // pictureBoxPuzzle
            // 
            this.pictureBoxPuzzle.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxPuzzle.Name = "pictureBoxPuzzle";
            this.pictureBoxPuzzle.Size = new System.Drawing.Size(539, 539);
            this.pictureBoxPuzzle.TabIndex = 0;
            this.pictureBoxPuzzle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxPuzzle.TabStop = false;
            // 
            // panelPuzzle
            // 
            this.panelPuzzle.AutoScroll = true;
            this.panelPuzzle.Controls.Add(this.pictureBoxPuzzle);
            this.panelPuzzle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPuzzle.Location = new System.Drawing.Point(306, 24);
            this.panelPuzzle.Name = "panelPuzzle";
            this.panelPuzzle.Size = new System.Drawing.Size(558, 667);
            this.panelPuzzle.TabIndex = 2;
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(1144, 24);
            this.menuStripMain.TabIndex = 0;
            // 
            // toolStripStatusLabelInfo
            // 
            this.toolStripStatusLabelInfo.Name = "toolStripStatusLabelInfo";
            this.toolStripStatusLabelInfo.Size = new System.Drawing.Size(1129, 17);
            this.toolStripStatusLabelInfo.Spring = true;
            this.toolStripStatusLabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelInfo});
            this.statusStripMain.Location = new System.Drawing.Point(0, 691);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Size = new System.Drawing.Size(1144, 22);
            this.statusStripMain.TabIndex = 4;
            // 
            // openFileDialogImage
            // 
            this.openFileDialogImage.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff";
            // 
            // saveFileDialogImages
            // 
            this.saveFileDialogImages.Filter = "PNG image|*.png|JPEG image|*.jpg|Bitmap|*.bmp|GIF image|*.gif|TIFF image|*.tif";
            this.saveFileDialogImages.OverwritePrompt = false;
            // 
            // saveFileDialogDocx
            // 
            this.saveFileDialogDocx.DefaultExt = "docx";
            this.saveFileDialogDocx.Filter = "Word document|*.docx";
            this.saveFileDialogDocx.OverwritePrompt = false;
            // 
            // printDocumentPuzzle
            // 
            this.printDocumentPuzzle.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocumentPuzzle_BeginPrint);
            this.printDocumentPuzzle.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocumentPuzzle_PrintPage);
            // 
            // printDocumentPreview
            // 
            this.printDocumentPreview.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocumentPuzzle_BeginPrint);
            this.printDocumentPreview.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocumentPuzzle_PrintPage);
            // 
            // printDialogPuzzle
            // 
            this.printDialogPuzzle.Document = this.printDocumentPuzzle;
            this.printDialogPuzzle.UseEXDialog = true;
            // 
            // printPreviewDialogPuzzle
            // 
            this.printPreviewDialogPuzzle.ClientSize = new System.Drawing.Size(800, 600);
            this.printPreviewDialogPuzzle.Document = this.printDocumentPreview;
            this.printPreviewDialogPuzzle.Name = "printPreviewDialogPuzzle";
            this.printPreviewDialogPuzzle.Visible = false;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1144, 713);
            this.Controls.Add(this.panelPuzzle);
            this.Controls.Add(this.propertyGridStyle);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.statusStripMain);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "FormMain";
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.panelControls.ResumeLayout(false);
            this.panelControls.PerformLayout();
            this.groupBoxWords.ResumeLayout(false);
            this.groupBoxWords.PerformLayout();
            this.groupBoxPreview.ResumeLayout(false);
            this.groupBoxPreview.PerformLayout();
            this.groupBoxSolution.ResumeLayout(false);
            this.groupBoxSolution.PerformLayout();
            this.groupBoxImageBox.ResumeLayout(false);
            this.groupBoxImageBox.PerformLayout();
            this.panelPuzzle.ResumeLayout(false);
            this.panelPuzzle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownImageHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDpi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPuzzle)).EndInit();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportWordDocumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem stretchToFitToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem centerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Label labelWords;
        internal System.Windows.Forms.TextBox textBoxWords;
        private System.Windows.Forms.Label labelWidth;
        internal System.Windows.Forms.NumericUpDown numericUpDownWidth;
        private System.Windows.Forms.Label labelHeight;
        internal System.Windows.Forms.NumericUpDown numericUpDownHeight;
        private System.Windows.Forms.CheckBox checkBoxRejectLonelyWords;
        private System.Windows.Forms.CheckBox checkBoxRequireEmptySpace;
        internal System.Windows.Forms.Button buttonGenerate;
        private System.Windows.Forms.GroupBox groupBoxWords;
        internal System.Windows.Forms.CheckBox checkBoxShowLetters;
        internal System.Windows.Forms.CheckBox checkBoxShowNumbers;
        private System.Windows.Forms.GroupBox groupBoxPreview;
        private System.Windows.Forms.Label labelSolutionText;
        internal System.Windows.Forms.TextBox textBoxSolutionText;
        internal System.Windows.Forms.CheckBox checkBoxShowVisibleChars;
        internal System.Windows.Forms.TextBox textBoxVisibleChars;
        private System.Windows.Forms.GroupBox groupBoxSolution;
        private System.Windows.Forms.Label labelImageX;
        internal System.Windows.Forms.NumericUpDown numericUpDownImageX;
        private System.Windows.Forms.Label labelImageY;
        internal System.Windows.Forms.NumericUpDown numericUpDownImageY;
        private System.Windows.Forms.Label labelImageWidth;
        internal System.Windows.Forms.NumericUpDown numericUpDownImageWidth;
        private System.Windows.Forms.Label labelImageHeight;
        internal System.Windows.Forms.NumericUpDown numericUpDownImageHeight;
        private System.Windows.Forms.Label labelImageSizeMode;
        internal System.Windows.Forms.ComboBox comboBoxImageSizeMode;
        private System.Windows.Forms.CheckBox checkBoxFillBackground;
        private System.Windows.Forms.CheckBox checkBoxDrawBorder;
        private System.Windows.Forms.Button buttonAddImage;
        internal System.Windows.Forms.Button buttonRemoveImage;
        internal System.Windows.Forms.ListBox listBoxImageBoxes;
        private System.Windows.Forms.GroupBox groupBoxImageBox;
        private System.Windows.Forms.Label labelDpi;
        internal System.Windows.Forms.NumericUpDown numericUpDownDpi;
        private System.Windows.Forms.Panel panelControls;
        internal System.Windows.Forms.PropertyGrid propertyGridStyle;
        internal System.Windows.Forms.PictureBox pictureBoxPuzzle;
        private System.Windows.Forms.Panel panelPuzzle;
        private System.Windows.Forms.MenuStrip menuStripMain;
        internal System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelInfo;
        private System.Windows.Forms.StatusStrip statusStripMain;
        private System.Windows.Forms.OpenFileDialog openFileDialogImage;
        private System.Windows.Forms.SaveFileDialog saveFileDialogImages;
        private System.Windows.Forms.SaveFileDialog saveFileDialogDocx;
        private System.Drawing.Printing.PrintDocument printDocumentPuzzle;
        private System.Drawing.Printing.PrintDocument printDocumentPreview;
        private System.Windows.Forms.PrintDialog printDialogPuzzle;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialogPuzzle;
    }
}
