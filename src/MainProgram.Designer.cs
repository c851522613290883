namespace Digital_Signage
{
    partial class MainProgram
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainProgram));
            this.currentTime = new System.Windows.Forms.Timer(this.components);
            this.alphaFormTransformer1 = new AlphaFormTransformer.AlphaFormTransformer();
            this.alphaFormMarker1 = new AlphaFormTransformer.AlphaFormMarker();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblCurrentVersion = new System.Windows.Forms.Label();
            this.lblLogs = new System.Windows.Forms.Label();
            this.btnMinimizeForm = new Digital_Signage.MyButton();
            this.btnCloseForm = new Digital_Signage.MyButton();
            this.MainTabs = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnSettings = new Digital_Signage.MyButton();
            this.InfoBarLogsBg = new System.Windows.Forms.Panel();
            this.txtInfoBarLog = new System.Windows.Forms.TextBox();
            this.btnLaunchBrowser = new Digital_Signage.MyButton();
            this.btnUpdateNow = new Digital_Signage.MyButton();
            this.SlideLogsBg = new System.Windows.Forms.Panel();
            this.txtSlideLog = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.chkLoadChromeOnLaunch = new Digital_Signage.MyCheckbox();
            this.chkDisableInfoBar = new Digital_Signage.MyCheckbox();
            this.panel16 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelSecondsBetweenInformationBarSyncs = new System.Windows.Forms.Panel();
            this.txtSecondsBetweenInformationBarSyncs = new System.Windows.Forms.TextBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.txtMinutesBetweenSyncs = new System.Windows.Forms.TextBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.txtSlidesFolder = new System.Windows.Forms.TextBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.txtApiAuthCode = new System.Windows.Forms.TextBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.txtApiUrl = new System.Windows.Forms.TextBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSlidesFolder = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSaveSettings = new Digital_Signage.MyButton();
            this.btnGotoLogs = new Digital_Signage.MyButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panelDividerLockScreen = new System.Windows.Forms.Panel();
            this.panelDividerDesktopBackground = new System.Windows.Forms.Panel();
            this.panelDividerScreensaver = new System.Windows.Forms.Panel();
            this.panelDividerLeft = new System.Windows.Forms.Panel();
            this.panelDesktopMinutesBetweenSyncs = new System.Windows.Forms.Panel();
            this.txtDesktopMinutesBetweenSyncs = new System.Windows.Forms.TextBox();
            this.panelScreensaverSecondsBetweenInformationBarSyncs = new System.Windows.Forms.Panel();
            this.txtScreensaverSecondsBetweenInformationBarSyncs = new System.Windows.Forms.TextBox();
            this.lblScreensaverSecondsBetweenInformationBarSyncs = new System.Windows.Forms.Label();
            this.lblDesktopMinutesBetweenSyncs = new System.Windows.Forms.Label();
            this.lblScreensaverAuthCode = new System.Windows.Forms.Label();
            this.panelScreensaverAuthCode = new System.Windows.Forms.Panel();
            this.txtScreensaverAuthCode = new System.Windows.Forms.TextBox();
            this.chkScreensaver = new Digital_Signage.MyCheckbox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkRandomStart = new Digital_Signage.MyCheckbox();
            this.lblRandomStart = new System.Windows.Forms.Label();
            this.panelDesktopBackgroundSecondsBetweenImages = new System.Windows.Forms.Panel();
            this.txtDesktopBackgroundSecondsBetweenImages = new System.Windows.Forms.TextBox();
            this.lblDesktopBackgroundSecondsBetweenImages = new System.Windows.Forms.Label();
            this.chkLockScreen = new Digital_Signage.MyCheckbox();
            this.chkDesktopBackground = new Digital_Signage.MyCheckbox();
            this.butDesktopSave = new Digital_Signage.MyButton();
            this.btnDesktopLogs = new Digital_Signage.MyButton();
            this.lblLockScreen = new System.Windows.Forms.Label();
            this.lblLockScreenAuthCode = new System.Windows.Forms.Label();
            this.panelLockScreenAuthCode = new System.Windows.Forms.Panel();
            this.txtLockScreenAuthCode = new System.Windows.Forms.TextBox();
            this.lblDesktopBackground = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panelDesktopSiteUrl = new System.Windows.Forms.Panel();
            this.txtDesktopSiteUrl = new System.Windows.Forms.TextBox();
            this.lblDesktopBackgroundAuthCode = new System.Windows.Forms.Label();
            this.panelDesktopBackgroundAuthCode = new System.Windows.Forms.Panel();
            this.txtDesktopBackgroundAuthCode = new System.Windows.Forms.TextBox();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.myCheckbox1 = new Digital_Signage.MyCheckbox();
            this.myButton1 = new Digital_Signage.MyButton();
            this.myButton2 = new Digital_Signage.MyButton();
            this.alphaFormTransformer1.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.MainTabs.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.InfoBarLogsBg.SuspendLayout();
            this.SlideLogsBg.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panelSecondsBetweenInformationBarSyncs.SuspendLayout();
            this.panel14.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel10.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panelDesktopMinutesBetweenSyncs.SuspendLayout();
            this.panelScreensaverSecondsBetweenInformationBarSyncs.SuspendLayout();
            this.panelScreensaverAuthCode.SuspendLayout();
            this.panelDesktopBackgroundSecondsBetweenImages.SuspendLayout();
            this.panelLockScreenAuthCode.SuspendLayout();
            this.panelDesktopSiteUrl.SuspendLayout();
            this.panelDesktopBackgroundAuthCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // currentTime
            // 
            this.currentTime.Enabled = true;
            this.currentTime.Interval = 1000;
            // 
            // alphaFormTransformer1
            // 
            this.alphaFormTransformer1.BackgroundImage = global::Digital_Signage.Properties.Resources.border;
            this.alphaFormTransformer1.Controls.Add(this.alphaFormMarker1);
            this.alphaFormTransformer1.Controls.Add(this.pnlHeader);
            this.alphaFormTransformer1.Controls.Add(this.MainTabs);
            this.alphaFormTransformer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alphaFormTransformer1.DragSleep = ((uint)(30u));
            this.alphaFormTransformer1.Location = new System.Drawing.Point(0, 0);
            this.alphaFormTransformer1.Name = "alphaFormTransformer1";
            this.alphaFormTransformer1.Size = new System.Drawing.Size(1035, 735);
            this.alphaFormTransformer1.TabIndex = 4;
            // 
            // alphaFormMarker1
            // 
            this.alphaFormMarker1.FillBorder = ((uint)(4u));
            this.alphaFormMarker1.Location = new System.Drawing.Point(112, 526);
            this.alphaFormMarker1.Name = "alphaFormMarker1";
            this.alphaFormMarker1.Size = new System.Drawing.Size(17, 17);
            this.alphaFormMarker1.TabIndex = 0;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeader.BackgroundImage = global::Digital_Signage.Properties.Resources.header_bkg;
            this.pnlHeader.Controls.Add(this.pictureBox1);
            this.pnlHeader.Controls.Add(this.lblCurrentVersion);
            this.pnlHeader.Controls.Add(this.lblLogs);
            this.pnlHeader.Controls.Add(this.btnMinimizeForm);
            this.pnlHeader.Controls.Add(this.btnCloseForm);
            this.pnlHeader.Location = new System.Drawing.Point(22, 21);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(984, 83);
            this.pnlHeader.TabIndex = 3;
            this.pnlHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseMove);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Digital_Signage.Properties.Resources.logo;
            this.pictureBox1.Location = new System.Drawing.Point(718, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(191, 77);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseMove);
            // 
            // lblCurrentVersion
            // 
            this.lblCurrentVersion.AutoSize = true;
            this.lblCurrentVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentVersion.ForeColor = System.Drawing.Color.White;
            this.lblCurrentVersion.Location = new System.Drawing.Point(118, 46);
            this.lblCurrentVersion.Name = "lblCurrentVersion";
            this.lblCurrentVersion.Size = new System.Drawing.Size(41, 16);
            this.lblCurrentVersion.TabIndex = 3;
            this.lblCurrentVersion.Text = "v3.1.0";
            this.lblCurrentVersion.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseMove);
            // 
            // lblLogs
            // 
            this.lblLogs.AutoSize = true;
            this.lblLogs.BackColor = System.Drawing.Color.Transparent;
            this.lblLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogs.ForeColor = System.Drawing.Color.White;
            this.lblLogs.Location = new System.Drawing.Point(-3, 25);
            this.lblLogs.Name = "lblLogs";
            this.lblLogs.Size = new System.Drawing.Size(91, 37);
            this.lblLogs.TabIndex = 2;
            this.lblLogs.Text = "Logs";
            this.lblLogs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHeader_MouseMove);
            // 
            // btnMinimizeForm
            // 
            this.btnMinimizeForm.BackColor = System.Drawing.Color.Transparent;
            this.btnMinimizeForm.FlatAppearance.BorderSize = 0;
            this.btnMinimizeForm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMinimizeForm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMinimizeForm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMinimizeForm.ForeColor = System.Drawing.Color.Transparent;
            this.btnMinimizeForm.Image = global::Digital_Signage.Properties.Resources.btn_minimize_off;
            this.btnMinimizeForm.Location = new System.Drawing.Point(918, -1);
            this.btnMinimizeForm.Name = "btnMinimizeForm";
            this.btnMinimizeForm.Size = new System.Drawing.Size(33, 20);
            this.btnMinimizeForm.TabIndex = 100;
            this.btnMinimizeForm.UseVisualStyleBackColor = false;
            this.btnMinimizeForm.Click += new System.EventHandler(this.btnMinimizeForm_Click);
            this.btnMinimizeForm.MouseEnter += new System.EventHandler(this.btnMinimizeForm_MouseEnter);
            this.btnMinimizeForm.MouseLeave += new System.EventHandler(this.btnMinimizeForm_MouseLeave);
            // 
            // btnCloseForm
            // 
            this.btnCloseForm.BackColor = System.Drawing.Color.Transparent;
            this.btnCloseForm.FlatAppearance.BorderSize = 0;
            this.btnCloseForm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCloseForm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCloseForm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseForm.ForeColor = System.Drawing.Color.Transparent;
            this.btnCloseForm.Image = ((System.Drawing.Image)(resources.GetObject("btnCloseForm.Image")));
            this.btnCloseForm.Location = new System.Drawing.Point(953, -5);
            this.btnCloseForm.Name = "btnCloseForm";
            this.btnCloseForm.Size = new System.Drawing.Size(30, 30);
            this.btnCloseForm.TabIndex = 101;
            this.btnCloseForm.UseVisualStyleBackColor = false;
            this.btnCloseForm.Click += new System.EventHandler(this.btnCloseForm_Click);
            this.btnCloseForm.MouseEnter += new System.EventHandler(this.btnCloseForm_MouseEnter);
            this.btnCloseForm.MouseLeave += new System.EventHandler(this.btnCloseForm_MouseLeave);
            // 
            // MainTabs
            // 
            this.MainTabs.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.MainTabs.Controls.Add(this.tabPage1);
            this.MainTabs.Controls.Add(this.tabPage2);
            this.MainTabs.Controls.Add(this.tabPage3);
            this.MainTabs.ItemSize = new System.Drawing.Size(0, 1);
            this.MainTabs.Location = new System.Drawing.Point(22, 105);
            this.MainTabs.Name = "MainTabs";
            this.MainTabs.SelectedIndex = 0;
            this.MainTabs.Size = new System.Drawing.Size(985, 598);
            this.MainTabs.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.MainTabs.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.tabPage1.Controls.Add(this.btnSettings);
            this.tabPage1.Controls.Add(this.InfoBarLogsBg);
            this.tabPage1.Controls.Add(this.btnLaunchBrowser);
            this.tabPage1.Controls.Add(this.btnUpdateNow);
            this.tabPage1.Controls.Add(this.SlideLogsBg);
            this.tabPage1.Location = new System.Drawing.Point(4, 5);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(977, 589);
            this.tabPage1.TabIndex = 0;
            // 
            // btnSettings
            // 
            this.btnSettings.BackColor = System.Drawing.Color.Transparent;
            this.btnSettings.FlatAppearance.BorderSize = 0;
            this.btnSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSettings.ForeColor = System.Drawing.Color.Transparent;
            this.btnSettings.Image = global::Digital_Signage.Properties.Resources.btn_settings_off;
            this.btnSettings.Location = new System.Drawing.Point(378, 519);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(178, 70);
            this.btnSettings.TabIndex = 3;
            this.btnSettings.UseVisualStyleBackColor = false;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            this.btnSettings.MouseEnter += new System.EventHandler(this.btnSettings_MouseEnter);
            this.btnSettings.MouseLeave += new System.EventHandler(this.btnSettings_MouseLeave);
            // 
            // InfoBarLogsBg
            // 
            this.InfoBarLogsBg.BackColor = System.Drawing.Color.White;
            this.InfoBarLogsBg.Controls.Add(this.txtInfoBarLog);
            this.InfoBarLogsBg.Location = new System.Drawing.Point(511, 16);
            this.InfoBarLogsBg.Name = "InfoBarLogsBg";
            this.InfoBarLogsBg.Size = new System.Drawing.Size(460, 499);
            this.InfoBarLogsBg.TabIndex = 25;
            this.InfoBarLogsBg.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtInfoBarLog
            // 
            this.txtInfoBarLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInfoBarLog.BackColor = System.Drawing.Color.White;
            this.txtInfoBarLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtInfoBarLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInfoBarLog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtInfoBarLog.Location = new System.Drawing.Point(19, 19);
            this.txtInfoBarLog.Multiline = true;
            this.txtInfoBarLog.Name = "txtInfoBarLog";
            this.txtInfoBarLog.ReadOnly = true;
            this.txtInfoBarLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInfoBarLog.Size = new System.Drawing.Size(438, 462);
            this.txtInfoBarLog.TabIndex = 2;
            // 
            // btnLaunchBrowser
            // 
            this.btnLaunchBrowser.BackColor = System.Drawing.Color.Transparent;
            this.btnLaunchBrowser.FlatAppearance.BorderSize = 0;
            this.btnLaunchBrowser.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLaunchBrowser.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLaunchBrowser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLaunchBrowser.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLaunchBrowser.ForeColor = System.Drawing.Color.Transparent;
            this.btnLaunchBrowser.Image = global::Digital_Signage.Properties.Resources.btn_launch_chrome_off;
            this.btnLaunchBrowser.Location = new System.Drawing.Point(555, 519);
            this.btnLaunchBrowser.Name = "btnLaunchBrowser";
            this.btnLaunchBrowser.Size = new System.Drawing.Size(224, 70);
            this.btnLaunchBrowser.TabIndex = 4;
            this.btnLaunchBrowser.UseVisualStyleBackColor = false;
            this.btnLaunchBrowser.Click += new System.EventHandler(this.btnLaunchBrowser_Click);
            this.btnLaunchBrowser.MouseEnter += new System.EventHandler(this.btnLaunchBrowser_MouseEnter);
            this.btnLaunchBrowser.MouseLeave += new System.EventHandler(this.btnLaunchBrowser_MouseLeave);
            // 
            // btnUpdateNow
            // 
            this.btnUpdateNow.BackColor = System.Drawing.Color.Transparent;
            this.btnUpdateNow.FlatAppearance.BorderSize = 0;
            this.btnUpdateNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnUpdateNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnUpdateNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUpdateNow.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateNow.ForeColor = System.Drawing.Color.Transparent;
            this.btnUpdateNow.Image = global::Digital_Signage.Properties.Resources.btn_update_slides_off;
            this.btnUpdateNow.Location = new System.Drawing.Point(778, 519);
            this.btnUpdateNow.Name = "btnUpdateNow";
            this.btnUpdateNow.Size = new System.Drawing.Size(198, 70);
            this.btnUpdateNow.TabIndex = 5;
            this.btnUpdateNow.UseVisualStyleBackColor = false;
            this.btnUpdateNow.Click += new System.EventHandler(this.btnUpdateNow_Click);
            this.btnUpdateNow.MouseEnter += new System.EventHandler(this.btnUpdateNow_MouseEnter);
            this.btnUpdateNow.MouseLeave += new System.EventHandler(this.btnUpdateNow_MouseLeave);
            // 
            // SlideLogsBg
            // 
            this.SlideLogsBg.BackColor = System.Drawing.Color.White;
            this.SlideLogsBg.Controls.Add(this.txtSlideLog);
            this.SlideLogsBg.Location = new System.Drawing.Point(5, 16);
            this.SlideLogsBg.Name = "SlideLogsBg";
            this.SlideLogsBg.Size = new System.Drawing.Size(461, 499);
            this.SlideLogsBg.TabIndex = 24;
            this.SlideLogsBg.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtSlideLog
            // 
            this.txtSlideLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSlideLog.BackColor = System.Drawing.Color.White;
            this.txtSlideLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSlideLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSlideLog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtSlideLog.Location = new System.Drawing.Point(19, 19);
            this.txtSlideLog.Multiline = true;
            this.txtSlideLog.Name = "txtSlideLog";
            this.txtSlideLog.ReadOnly = true;
            this.txtSlideLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSlideLog.Size = new System.Drawing.Size(439, 462);
            this.txtSlideLog.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.tabPage2.Controls.Add(this.chkLoadChromeOnLaunch);
            this.tabPage2.Controls.Add(this.chkDisableInfoBar);
            this.tabPage2.Controls.Add(this.panel16);
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Controls.Add(this.panelSecondsBetweenInformationBarSyncs);
            this.tabPage2.Controls.Add(this.panel14);
            this.tabPage2.Controls.Add(this.panel13);
            this.tabPage2.Controls.Add(this.panel11);
            this.tabPage2.Controls.Add(this.panel10);
            this.tabPage2.Controls.Add(this.panel7);
            this.tabPage2.Controls.Add(this.panel6);
            this.tabPage2.Controls.Add(this.panel5);
            this.tabPage2.Controls.Add(this.panel4);
            this.tabPage2.Controls.Add(this.panel3);
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.btnSlidesFolder);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.btnSaveSettings);
            this.tabPage2.Controls.Add(this.btnGotoLogs);
            this.tabPage2.Location = new System.Drawing.Point(4, 5);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(977, 589);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Settings";
            // 
            // chkLoadChromeOnLaunch
            // 
            this.chkLoadChromeOnLaunch.Checked = false;
            this.chkLoadChromeOnLaunch.Location = new System.Drawing.Point(925, 196);
            this.chkLoadChromeOnLaunch.Name = "chkLoadChromeOnLaunch";
            this.chkLoadChromeOnLaunch.Size = new System.Drawing.Size(40, 40);
            this.chkLoadChromeOnLaunch.TabIndex = 36;
            // 
            // chkDisableInfoBar
            // 
            this.chkDisableInfoBar.Checked = false;
            this.chkDisableInfoBar.Location = new System.Drawing.Point(925, 133);
            this.chkDisableInfoBar.Name = "chkDisableInfoBar";
            this.chkDisableInfoBar.Size = new System.Drawing.Size(40, 40);
            this.chkDisableInfoBar.TabIndex = 35;
            // 
            // panel16
            // 
            this.panel16.BackColor = System.Drawing.Color.White;
            this.panel16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel16.Location = new System.Drawing.Point(498, 246);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(466, 1);
            this.panel16.TabIndex = 28;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel1.Location = new System.Drawing.Point(11, 281);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(440, 1);
            this.panel1.TabIndex = 27;
            // 
            // panelSecondsBetweenInformationBarSyncs
            // 
            this.panelSecondsBetweenInformationBarSyncs.BackColor = System.Drawing.Color.White;
            this.panelSecondsBetweenInformationBarSyncs.Controls.Add(this.txtSecondsBetweenInformationBarSyncs);
            this.panelSecondsBetweenInformationBarSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panelSecondsBetweenInformationBarSyncs.Location = new System.Drawing.Point(884, 70);
            this.panelSecondsBetweenInformationBarSyncs.Name = "panelSecondsBetweenInformationBarSyncs";
            this.panelSecondsBetweenInformationBarSyncs.Size = new System.Drawing.Size(82, 40);
            this.panelSecondsBetweenInformationBarSyncs.TabIndex = 34;
            this.panelSecondsBetweenInformationBarSyncs.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtSecondsBetweenInformationBarSyncs
            // 
            this.txtSecondsBetweenInformationBarSyncs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSecondsBetweenInformationBarSyncs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSecondsBetweenInformationBarSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtSecondsBetweenInformationBarSyncs.Location = new System.Drawing.Point(10, 11);
            this.txtSecondsBetweenInformationBarSyncs.MaxLength = 6;
            this.txtSecondsBetweenInformationBarSyncs.Name = "txtSecondsBetweenInformationBarSyncs";
            this.txtSecondsBetweenInformationBarSyncs.Size = new System.Drawing.Size(60, 15);
            this.txtSecondsBetweenInformationBarSyncs.TabIndex = 6;
            this.txtSecondsBetweenInformationBarSyncs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSecondsBetweenInformationBarSyncs_KeyPress);
            // 
            // panel14
            // 
            this.panel14.BackColor = System.Drawing.Color.White;
            this.panel14.Controls.Add(this.txtMinutesBetweenSyncs);
            this.panel14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel14.Location = new System.Drawing.Point(884, 10);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(82, 40);
            this.panel14.TabIndex = 33;
            this.panel14.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtMinutesBetweenSyncs
            // 
            this.txtMinutesBetweenSyncs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMinutesBetweenSyncs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMinutesBetweenSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtMinutesBetweenSyncs.Location = new System.Drawing.Point(10, 10);
            this.txtMinutesBetweenSyncs.MaxLength = 6;
            this.txtMinutesBetweenSyncs.Name = "txtMinutesBetweenSyncs";
            this.txtMinutesBetweenSyncs.Size = new System.Drawing.Size(60, 15);
            this.txtMinutesBetweenSyncs.TabIndex = 5;
            this.txtMinutesBetweenSyncs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMinutesBetweenSyncs_KeyPress);
            // 
            // panel13
            // 
            this.panel13.BackColor = System.Drawing.Color.White;
            this.panel13.Controls.Add(this.txtSlidesFolder);
            this.panel13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel13.Location = new System.Drawing.Point(168, 169);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(236, 40);
            this.panel13.TabIndex = 32;
            this.panel13.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtSlidesFolder
            // 
            this.txtSlidesFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSlidesFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSlidesFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtSlidesFolder.Location = new System.Drawing.Point(9, 10);
            this.txtSlidesFolder.Name = "txtSlidesFolder";
            this.txtSlidesFolder.Size = new System.Drawing.Size(220, 15);
            this.txtSlidesFolder.TabIndex = 4;
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.White;
            this.panel11.Controls.Add(this.txtApiAuthCode);
            this.panel11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel11.Location = new System.Drawing.Point(168, 113);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(284, 40);
            this.panel11.TabIndex = 30;
            this.panel11.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtApiAuthCode
            // 
            this.txtApiAuthCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtApiAuthCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtApiAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtApiAuthCode.Location = new System.Drawing.Point(8, 10);
            this.txtApiAuthCode.Name = "txtApiAuthCode";
            this.txtApiAuthCode.Size = new System.Drawing.Size(265, 15);
            this.txtApiAuthCode.TabIndex = 2;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.White;
            this.panel10.Controls.Add(this.txtApiUrl);
            this.panel10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel10.Location = new System.Drawing.Point(10, 54);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(440, 40);
            this.panel10.TabIndex = 29;
            this.panel10.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtApiUrl
            // 
            this.txtApiUrl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtApiUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtApiUrl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtApiUrl.Location = new System.Drawing.Point(9, 9);
            this.txtApiUrl.Name = "txtApiUrl";
            this.txtApiUrl.Size = new System.Drawing.Size(420, 15);
            this.txtApiUrl.TabIndex = 1;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.White;
            this.panel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel7.Location = new System.Drawing.Point(11, 222);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(440, 1);
            this.panel7.TabIndex = 26;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.White;
            this.panel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel6.Location = new System.Drawing.Point(11, 162);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(440, 1);
            this.panel6.TabIndex = 25;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.White;
            this.panel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel5.Location = new System.Drawing.Point(499, 183);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(466, 1);
            this.panel5.TabIndex = 27;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel4.Location = new System.Drawing.Point(499, 121);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(466, 1);
            this.panel4.TabIndex = 26;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel3.Location = new System.Drawing.Point(499, 59);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(466, 1);
            this.panel3.TabIndex = 25;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panel2.Location = new System.Drawing.Point(11, 103);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(440, 1);
            this.panel2.TabIndex = 24;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label7.Location = new System.Drawing.Point(495, 205);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(420, 20);
            this.label7.TabIndex = 20;
            this.label7.Text = "Load Chrome on launch";
            this.label7.Click += new System.EventHandler(this.ToggleLoadChromeOnLaunchCheckbox);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label6.Location = new System.Drawing.Point(495, 144);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(420, 20);
            this.label6.TabIndex = 19;
            this.label6.Text = "Disable information bar";
            this.label6.Click += new System.EventHandler(this.ToggleDisableInformationBarCheckbox);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label8.Location = new System.Drawing.Point(495, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(328, 20);
            this.label8.TabIndex = 15;
            this.label8.Text = "Seconds between information bar syncs";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label5.Location = new System.Drawing.Point(495, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(195, 20);
            this.label5.TabIndex = 11;
            this.label5.Text = "Minutes between syncs";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label4.Location = new System.Drawing.Point(7, 179);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(109, 20);
            this.label4.TabIndex = 8;
            this.label4.Text = "Slides folder";
            // 
            // btnSlidesFolder
            // 
            this.btnSlidesFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(222)))), ((int)(((byte)(236)))));
            this.btnSlidesFolder.FlatAppearance.BorderSize = 0;
            this.btnSlidesFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSlidesFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSlidesFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.btnSlidesFolder.Location = new System.Drawing.Point(410, 169);
            this.btnSlidesFolder.Name = "btnSlidesFolder";
            this.btnSlidesFolder.Size = new System.Drawing.Size(42, 40);
            this.btnSlidesFolder.TabIndex = 5;
            this.btnSlidesFolder.Text = "...";
            this.btnSlidesFolder.UseVisualStyleBackColor = false;
            this.btnSlidesFolder.Click += new System.EventHandler(this.btnSlidesFolder_Click_1);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label2.Location = new System.Drawing.Point(7, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Auth code";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "Site URL";
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveSettings.FlatAppearance.BorderSize = 0;
            this.btnSaveSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSaveSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSaveSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveSettings.ForeColor = System.Drawing.Color.Transparent;
            this.btnSaveSettings.Image = global::Digital_Signage.Properties.Resources.btn_save_off;
            this.btnSaveSettings.Location = new System.Drawing.Point(797, 519);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(178, 70);
            this.btnSaveSettings.TabIndex = 11;
            this.btnSaveSettings.UseVisualStyleBackColor = false;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            this.btnSaveSettings.MouseEnter += new System.EventHandler(this.btnSaveSettings_MouseEnter);
            this.btnSaveSettings.MouseLeave += new System.EventHandler(this.btnSaveSettings_MouseLeave);
            // 
            // btnGotoLogs
            // 
            this.btnGotoLogs.BackColor = System.Drawing.Color.Transparent;
            this.btnGotoLogs.FlatAppearance.BorderSize = 0;
            this.btnGotoLogs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnGotoLogs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnGotoLogs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGotoLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F);
            this.btnGotoLogs.ForeColor = System.Drawing.Color.Transparent;
            this.btnGotoLogs.Image = global::Digital_Signage.Properties.Resources.btn_Logs_off;
            this.btnGotoLogs.Location = new System.Drawing.Point(619, 519);
            this.btnGotoLogs.Name = "btnGotoLogs";
            this.btnGotoLogs.Size = new System.Drawing.Size(178, 70);
            this.btnGotoLogs.TabIndex = 10;
            this.btnGotoLogs.UseVisualStyleBackColor = false;
            this.btnGotoLogs.Click += new System.EventHandler(this.btnGotoLogs_Click);
            this.btnGotoLogs.MouseEnter += new System.EventHandler(this.btnGotoLogs_MouseEnter);
            this.btnGotoLogs.MouseLeave += new System.EventHandler(this.btnGotoLogs_MouseLeave);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.tabPage3.Controls.Add(this.panelDividerLockScreen);
            this.tabPage3.Controls.Add(this.panelDividerDesktopBackground);
            this.tabPage3.Controls.Add(this.panelDividerScreensaver);
            this.tabPage3.Controls.Add(this.panelDividerLeft);
            this.tabPage3.Controls.Add(this.panelDesktopMinutesBetweenSyncs);
            this.tabPage3.Controls.Add(this.panelScreensaverSecondsBetweenInformationBarSyncs);
            this.tabPage3.Controls.Add(this.lblScreensaverSecondsBetweenInformationBarSyncs);
            this.tabPage3.Controls.Add(this.lblDesktopMinutesBetweenSyncs);
            this.tabPage3.Controls.Add(this.lblScreensaverAuthCode);
            this.tabPage3.Controls.Add(this.panelScreensaverAuthCode);
            this.tabPage3.Controls.Add(this.chkScreensaver);
            this.tabPage3.Controls.Add(this.label9);
            this.tabPage3.Controls.Add(this.chkRandomStart);
            this.tabPage3.Controls.Add(this.lblRandomStart);
            this.tabPage3.Controls.Add(this.panelDesktopBackgroundSecondsBetweenImages);
            this.tabPage3.Controls.Add(this.lblDesktopBackgroundSecondsBetweenImages);
            this.tabPage3.Controls.Add(this.chkLockScreen);
            this.tabPage3.Controls.Add(this.chkDesktopBackground);
            this.tabPage3.Controls.Add(this.butDesktopSave);
            this.tabPage3.Controls.Add(this.btnDesktopLogs);
            this.tabPage3.Controls.Add(this.lblLockScreen);
            this.tabPage3.Controls.Add(this.lblLockScreenAuthCode);
            this.tabPage3.Controls.Add(this.panelLockScreenAuthCode);
            this.tabPage3.Controls.Add(this.lblDesktopBackground);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.panelDesktopSiteUrl);
            this.tabPage3.Controls.Add(this.lblDesktopBackgroundAuthCode);
            this.tabPage3.Controls.Add(this.panelDesktopBackgroundAuthCode);
            this.tabPage3.Location = new System.Drawing.Point(4, 5);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(977, 589);
            this.tabPage3.TabIndex = 3;
            // 
            // panelDividerLockScreen
            // 
            this.panelDividerLockScreen.BackColor = System.Drawing.Color.Silver;
            this.panelDividerLockScreen.ForeColor = System.Drawing.Color.White;
            this.panelDividerLockScreen.Location = new System.Drawing.Point(505, 481);
            this.panelDividerLockScreen.Name = "panelDividerLockScreen";
            this.panelDividerLockScreen.Size = new System.Drawing.Size(459, 2);
            this.panelDividerLockScreen.TabIndex = 53;
            // 
            // panelDividerDesktopBackground
            // 
            this.panelDividerDesktopBackground.BackColor = System.Drawing.Color.Silver;
            this.panelDividerDesktopBackground.ForeColor = System.Drawing.Color.White;
            this.panelDividerDesktopBackground.Location = new System.Drawing.Point(505, 355);
            this.panelDividerDesktopBackground.Name = "panelDividerDesktopBackground";
            this.panelDividerDesktopBackground.Size = new System.Drawing.Size(459, 2);
            this.panelDividerDesktopBackground.TabIndex = 52;
            // 
            // panelDividerScreensaver
            // 
            this.panelDividerScreensaver.BackColor = System.Drawing.Color.Silver;
            this.panelDividerScreensaver.ForeColor = System.Drawing.Color.White;
            this.panelDividerScreensaver.Location = new System.Drawing.Point(505, 175);
            this.panelDividerScreensaver.Name = "panelDividerScreensaver";
            this.panelDividerScreensaver.Size = new System.Drawing.Size(459, 2);
            this.panelDividerScreensaver.TabIndex = 51;
            // 
            // panelDividerLeft
            // 
            this.panelDividerLeft.BackColor = System.Drawing.Color.Silver;
            this.panelDividerLeft.ForeColor = System.Drawing.Color.White;
            this.panelDividerLeft.Location = new System.Drawing.Point(15, 212);
            this.panelDividerLeft.Name = "panelDividerLeft";
            this.panelDividerLeft.Size = new System.Drawing.Size(459, 2);
            this.panelDividerLeft.TabIndex = 50;
            // 
            // panelDesktopMinutesBetweenSyncs
            // 
            this.panelDesktopMinutesBetweenSyncs.BackColor = System.Drawing.Color.White;
            this.panelDesktopMinutesBetweenSyncs.Controls.Add(this.txtDesktopMinutesBetweenSyncs);
            this.panelDesktopMinutesBetweenSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panelDesktopMinutesBetweenSyncs.Location = new System.Drawing.Point(286, 99);
            this.panelDesktopMinutesBetweenSyncs.Name = "panelDesktopMinutesBetweenSyncs";
            this.panelDesktopMinutesBetweenSyncs.Size = new System.Drawing.Size(188, 40);
            this.panelDesktopMinutesBetweenSyncs.TabIndex = 49;
            this.panelDesktopMinutesBetweenSyncs.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtDesktopMinutesBetweenSyncs
            // 
            this.txtDesktopMinutesBetweenSyncs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDesktopMinutesBetweenSyncs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDesktopMinutesBetweenSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtDesktopMinutesBetweenSyncs.Location = new System.Drawing.Point(3, 13);
            this.txtDesktopMinutesBetweenSyncs.Name = "txtDesktopMinutesBetweenSyncs";
            this.txtDesktopMinutesBetweenSyncs.Size = new System.Drawing.Size(180, 15);
            this.txtDesktopMinutesBetweenSyncs.TabIndex = 2;
            // 
            // panelScreensaverSecondsBetweenInformationBarSyncs
            // 
            this.panelScreensaverSecondsBetweenInformationBarSyncs.BackColor = System.Drawing.Color.White;
            this.panelScreensaverSecondsBetweenInformationBarSyncs.Controls.Add(this.txtScreensaverSecondsBetweenInformationBarSyncs);
            this.panelScreensaverSecondsBetweenInformationBarSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panelScreensaverSecondsBetweenInformationBarSyncs.Location = new System.Drawing.Point(776, 116);
            this.panelScreensaverSecondsBetweenInformationBarSyncs.Name = "panelScreensaverSecondsBetweenInformationBarSyncs";
            this.panelScreensaverSecondsBetweenInformationBarSyncs.Size = new System.Drawing.Size(188, 40);
            this.panelScreensaverSecondsBetweenInformationBarSyncs.TabIndex = 48;
            this.panelScreensaverSecondsBetweenInformationBarSyncs.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtScreensaverSecondsBetweenInformationBarSyncs
            // 
            this.txtScreensaverSecondsBetweenInformationBarSyncs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtScreensaverSecondsBetweenInformationBarSyncs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtScreensaverSecondsBetweenInformationBarSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtScreensaverSecondsBetweenInformationBarSyncs.Location = new System.Drawing.Point(4, 12);
            this.txtScreensaverSecondsBetweenInformationBarSyncs.Name = "txtScreensaverSecondsBetweenInformationBarSyncs";
            this.txtScreensaverSecondsBetweenInformationBarSyncs.Size = new System.Drawing.Size(180, 15);
            this.txtScreensaverSecondsBetweenInformationBarSyncs.TabIndex = 2;
            // 
            // lblScreensaverSecondsBetweenInformationBarSyncs
            // 
            this.lblScreensaverSecondsBetweenInformationBarSyncs.AutoSize = true;
            this.lblScreensaverSecondsBetweenInformationBarSyncs.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScreensaverSecondsBetweenInformationBarSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblScreensaverSecondsBetweenInformationBarSyncs.Location = new System.Drawing.Point(501, 126);
            this.lblScreensaverSecondsBetweenInformationBarSyncs.Name = "lblScreensaverSecondsBetweenInformationBarSyncs";
            this.lblScreensaverSecondsBetweenInformationBarSyncs.Size = new System.Drawing.Size(212, 20);
            this.lblScreensaverSecondsBetweenInformationBarSyncs.TabIndex = 56;
            this.lblScreensaverSecondsBetweenInformationBarSyncs.Text = "Information bar sync time";
            // 
            // lblDesktopMinutesBetweenSyncs
            // 
            this.lblDesktopMinutesBetweenSyncs.AutoSize = true;
            this.lblDesktopMinutesBetweenSyncs.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDesktopMinutesBetweenSyncs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblDesktopMinutesBetweenSyncs.Location = new System.Drawing.Point(11, 109);
            this.lblDesktopMinutesBetweenSyncs.Name = "lblDesktopMinutesBetweenSyncs";
            this.lblDesktopMinutesBetweenSyncs.Size = new System.Drawing.Size(87, 20);
            this.lblDesktopMinutesBetweenSyncs.TabIndex = 55;
            this.lblDesktopMinutesBetweenSyncs.Text = "Sync time";
            // 
            // lblScreensaverAuthCode
            // 
            this.lblScreensaverAuthCode.AutoSize = true;
            this.lblScreensaverAuthCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScreensaverAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblScreensaverAuthCode.Location = new System.Drawing.Point(501, 74);
            this.lblScreensaverAuthCode.Name = "lblScreensaverAuthCode";
            this.lblScreensaverAuthCode.Size = new System.Drawing.Size(91, 20);
            this.lblScreensaverAuthCode.TabIndex = 53;
            this.lblScreensaverAuthCode.Text = "Auth code";
            // 
            // panelScreensaverAuthCode
            // 
            this.panelScreensaverAuthCode.BackColor = System.Drawing.Color.White;
            this.panelScreensaverAuthCode.Controls.Add(this.txtScreensaverAuthCode);
            this.panelScreensaverAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panelScreensaverAuthCode.Location = new System.Drawing.Point(776, 66);
            this.panelScreensaverAuthCode.Name = "panelScreensaverAuthCode";
            this.panelScreensaverAuthCode.Size = new System.Drawing.Size(188, 40);
            this.panelScreensaverAuthCode.TabIndex = 54;
            this.panelScreensaverAuthCode.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtScreensaverAuthCode
            // 
            this.txtScreensaverAuthCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtScreensaverAuthCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtScreensaverAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtScreensaverAuthCode.Location = new System.Drawing.Point(3, 13);
            this.txtScreensaverAuthCode.Name = "txtScreensaverAuthCode";
            this.txtScreensaverAuthCode.Size = new System.Drawing.Size(180, 15);
            this.txtScreensaverAuthCode.TabIndex = 2;
            // 
            // chkScreensaver
            // 
            this.chkScreensaver.Checked = false;
            this.chkScreensaver.Location = new System.Drawing.Point(924, 18);
            this.chkScreensaver.Name = "chkScreensaver";
            this.chkScreensaver.Size = new System.Drawing.Size(40, 40);
            this.chkScreensaver.TabIndex = 52;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label9.Location = new System.Drawing.Point(501, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(109, 20);
            this.label9.TabIndex = 51;
            this.label9.Text = "Screensaver";
            // 
            // chkRandomStart
            // 
            this.chkRandomStart.Checked = false;
            this.chkRandomStart.Location = new System.Drawing.Point(434, 155);
            this.chkRandomStart.Name = "chkRandomStart";
            this.chkRandomStart.Size = new System.Drawing.Size(40, 40);
            this.chkRandomStart.TabIndex = 50;
            // 
            // lblRandomStart
            // 
            this.lblRandomStart.AutoSize = true;
            this.lblRandomStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRandomStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblRandomStart.Location = new System.Drawing.Point(11, 162);
            this.lblRandomStart.Name = "lblRandomStart";
            this.lblRandomStart.Size = new System.Drawing.Size(118, 20);
            this.lblRandomStart.TabIndex = 49;
            this.lblRandomStart.Text = "Random start";
            // 
            // panelDesktopBackgroundSecondsBetweenImages
            // 
            this.panelDesktopBackgroundSecondsBetweenImages.BackColor = System.Drawing.Color.White;
            this.panelDesktopBackgroundSecondsBetweenImages.Controls.Add(this.txtDesktopBackgroundSecondsBetweenImages);
            this.panelDesktopBackgroundSecondsBetweenImages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panelDesktopBackgroundSecondsBetweenImages.Location = new System.Drawing.Point(776, 296);
            this.panelDesktopBackgroundSecondsBetweenImages.Name = "panelDesktopBackgroundSecondsBetweenImages";
            this.panelDesktopBackgroundSecondsBetweenImages.Size = new System.Drawing.Size(188, 40);
            this.panelDesktopBackgroundSecondsBetweenImages.TabIndex = 46;
            this.panelDesktopBackgroundSecondsBetweenImages.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtDesktopBackgroundSecondsBetweenImages
            // 
            this.txtDesktopBackgroundSecondsBetweenImages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDesktopBackgroundSecondsBetweenImages.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDesktopBackgroundSecondsBetweenImages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtDesktopBackgroundSecondsBetweenImages.Location = new System.Drawing.Point(2, 13);
            this.txtDesktopBackgroundSecondsBetweenImages.Name = "txtDesktopBackgroundSecondsBetweenImages";
            this.txtDesktopBackgroundSecondsBetweenImages.Size = new System.Drawing.Size(180, 15);
            this.txtDesktopBackgroundSecondsBetweenImages.TabIndex = 2;
            // 
            // lblDesktopBackgroundSecondsBetweenImages
            // 
            this.lblDesktopBackgroundSecondsBetweenImages.AutoSize = true;
            this.lblDesktopBackgroundSecondsBetweenImages.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDesktopBackgroundSecondsBetweenImages.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblDesktopBackgroundSecondsBetweenImages.Location = new System.Drawing.Point(499, 306);
            this.lblDesktopBackgroundSecondsBetweenImages.Name = "lblDesktopBackgroundSecondsBetweenImages";
            this.lblDesktopBackgroundSecondsBetweenImages.Size = new System.Drawing.Size(160, 20);
            this.lblDesktopBackgroundSecondsBetweenImages.TabIndex = 45;
            this.lblDesktopBackgroundSecondsBetweenImages.Text = "Image refresh time";
            // 
            // chkLockScreen
            // 
            this.chkLockScreen.Checked = false;
            this.chkLockScreen.Location = new System.Drawing.Point(924, 371);
            this.chkLockScreen.Name = "chkLockScreen";
            this.chkLockScreen.Size = new System.Drawing.Size(40, 40);
            this.chkLockScreen.TabIndex = 44;
            // 
            // chkDesktopBackground
            // 
            this.chkDesktopBackground.Checked = false;
            this.chkDesktopBackground.Location = new System.Drawing.Point(924, 193);
            this.chkDesktopBackground.Name = "chkDesktopBackground";
            this.chkDesktopBackground.Size = new System.Drawing.Size(40, 40);
            this.chkDesktopBackground.TabIndex = 43;
            // 
            // butDesktopSave
            // 
            this.butDesktopSave.BackColor = System.Drawing.Color.Transparent;
            this.butDesktopSave.FlatAppearance.BorderSize = 0;
            this.butDesktopSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.butDesktopSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.butDesktopSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.butDesktopSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.butDesktopSave.ForeColor = System.Drawing.Color.Transparent;
            this.butDesktopSave.Image = global::Digital_Signage.Properties.Resources.btn_save_off;
            this.butDesktopSave.Location = new System.Drawing.Point(793, 513);
            this.butDesktopSave.Name = "butDesktopSave";
            this.butDesktopSave.Size = new System.Drawing.Size(178, 70);
            this.butDesktopSave.TabIndex = 42;
            this.butDesktopSave.UseVisualStyleBackColor = false;
            this.butDesktopSave.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // btnDesktopLogs
            // 
            this.btnDesktopLogs.BackColor = System.Drawing.Color.Transparent;
            this.btnDesktopLogs.FlatAppearance.BorderSize = 0;
            this.btnDesktopLogs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDesktopLogs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDesktopLogs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDesktopLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F);
            this.btnDesktopLogs.ForeColor = System.Drawing.Color.Transparent;
            this.btnDesktopLogs.Image = global::Digital_Signage.Properties.Resources.btn_Logs_off;
            this.btnDesktopLogs.Location = new System.Drawing.Point(615, 513);
            this.btnDesktopLogs.Name = "btnDesktopLogs";
            this.btnDesktopLogs.Size = new System.Drawing.Size(178, 70);
            this.btnDesktopLogs.TabIndex = 41;
            this.btnDesktopLogs.UseVisualStyleBackColor = false;
            this.btnDesktopLogs.Click += new System.EventHandler(this.btnGotoLogs_Click);
            // 
            // lblLockScreen
            // 
            this.lblLockScreen.AutoSize = true;
            this.lblLockScreen.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLockScreen.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblLockScreen.Location = new System.Drawing.Point(499, 383);
            this.lblLockScreen.Name = "lblLockScreen";
            this.lblLockScreen.Size = new System.Drawing.Size(109, 20);
            this.lblLockScreen.TabIndex = 39;
            this.lblLockScreen.Text = "Lock Screen";
            // 
            // lblLockScreenAuthCode
            // 
            this.lblLockScreenAuthCode.AutoSize = true;
            this.lblLockScreenAuthCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLockScreenAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblLockScreenAuthCode.Location = new System.Drawing.Point(501, 427);
            this.lblLockScreenAuthCode.Name = "lblLockScreenAuthCode";
            this.lblLockScreenAuthCode.Size = new System.Drawing.Size(91, 20);
            this.lblLockScreenAuthCode.TabIndex = 37;
            this.lblLockScreenAuthCode.Text = "Auth code";
            // 
            // panelLockScreenAuthCode
            // 
            this.panelLockScreenAuthCode.BackColor = System.Drawing.Color.White;
            this.panelLockScreenAuthCode.Controls.Add(this.txtLockScreenAuthCode);
            this.panelLockScreenAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panelLockScreenAuthCode.Location = new System.Drawing.Point(776, 420);
            this.panelLockScreenAuthCode.Name = "panelLockScreenAuthCode";
            this.panelLockScreenAuthCode.Size = new System.Drawing.Size(188, 40);
            this.panelLockScreenAuthCode.TabIndex = 38;
            this.panelLockScreenAuthCode.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtLockScreenAuthCode
            // 
            this.txtLockScreenAuthCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLockScreenAuthCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLockScreenAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtLockScreenAuthCode.Location = new System.Drawing.Point(3, 12);
            this.txtLockScreenAuthCode.Name = "txtLockScreenAuthCode";
            this.txtLockScreenAuthCode.Size = new System.Drawing.Size(180, 15);
            this.txtLockScreenAuthCode.TabIndex = 2;
            // 
            // lblDesktopBackground
            // 
            this.lblDesktopBackground.AutoSize = true;
            this.lblDesktopBackground.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDesktopBackground.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblDesktopBackground.Location = new System.Drawing.Point(499, 201);
            this.lblDesktopBackground.Name = "lblDesktopBackground";
            this.lblDesktopBackground.Size = new System.Drawing.Size(175, 20);
            this.lblDesktopBackground.TabIndex = 35;
            this.lblDesktopBackground.Text = "Desktop background";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.label3.Location = new System.Drawing.Point(11, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 20);
            this.label3.TabIndex = 31;
            this.label3.Text = "Site URL";
            // 
            // panelDesktopSiteUrl
            // 
            this.panelDesktopSiteUrl.BackColor = System.Drawing.Color.White;
            this.panelDesktopSiteUrl.Controls.Add(this.txtDesktopSiteUrl);
            this.panelDesktopSiteUrl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panelDesktopSiteUrl.Location = new System.Drawing.Point(15, 49);
            this.panelDesktopSiteUrl.Name = "panelDesktopSiteUrl";
            this.panelDesktopSiteUrl.Size = new System.Drawing.Size(459, 40);
            this.panelDesktopSiteUrl.TabIndex = 33;
            this.panelDesktopSiteUrl.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtDesktopSiteUrl
            // 
            this.txtDesktopSiteUrl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDesktopSiteUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDesktopSiteUrl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtDesktopSiteUrl.Location = new System.Drawing.Point(2, 13);
            this.txtDesktopSiteUrl.Name = "txtDesktopSiteUrl";
            this.txtDesktopSiteUrl.Size = new System.Drawing.Size(454, 15);
            this.txtDesktopSiteUrl.TabIndex = 1;
            // 
            // lblDesktopBackgroundAuthCode
            // 
            this.lblDesktopBackgroundAuthCode.AutoSize = true;
            this.lblDesktopBackgroundAuthCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDesktopBackgroundAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.lblDesktopBackgroundAuthCode.Location = new System.Drawing.Point(499, 255);
            this.lblDesktopBackgroundAuthCode.Name = "lblDesktopBackgroundAuthCode";
            this.lblDesktopBackgroundAuthCode.Size = new System.Drawing.Size(91, 20);
            this.lblDesktopBackgroundAuthCode.TabIndex = 32;
            this.lblDesktopBackgroundAuthCode.Text = "Auth code";
            // 
            // panelDesktopBackgroundAuthCode
            // 
            this.panelDesktopBackgroundAuthCode.BackColor = System.Drawing.Color.White;
            this.panelDesktopBackgroundAuthCode.Controls.Add(this.txtDesktopBackgroundAuthCode);
            this.panelDesktopBackgroundAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.panelDesktopBackgroundAuthCode.Location = new System.Drawing.Point(776, 244);
            this.panelDesktopBackgroundAuthCode.Name = "panelDesktopBackgroundAuthCode";
            this.panelDesktopBackgroundAuthCode.Size = new System.Drawing.Size(188, 40);
            this.panelDesktopBackgroundAuthCode.TabIndex = 34;
            this.panelDesktopBackgroundAuthCode.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintInputBorder);
            // 
            // txtDesktopBackgroundAuthCode
            // 
            this.txtDesktopBackgroundAuthCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDesktopBackgroundAuthCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDesktopBackgroundAuthCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(81)))));
            this.txtDesktopBackgroundAuthCode.Location = new System.Drawing.Point(3, 12);
            this.txtDesktopBackgroundAuthCode.Name = "txtDesktopBackgroundAuthCode";
            this.txtDesktopBackgroundAuthCode.Size = new System.Drawing.Size(180, 15);
            this.txtDesktopBackgroundAuthCode.TabIndex = 2;
            // 
            // trayIcon
            // 
            this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "Evverex Digital Signage";
            this.trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trayIcon_MouseDoubleClick);
            // 
            // myCheckbox1
            // 
            this.myCheckbox1.Checked = false;
            this.myCheckbox1.Location = new System.Drawing.Point(616, 66);
            this.myCheckbox1.Name = "myCheckbox1";
            this.myCheckbox1.Size = new System.Drawing.Size(40, 40);
            this.myCheckbox1.TabIndex = 39;
            // 
            // myButton1
            // 
            this.myButton1.BackColor = System.Drawing.Color.Transparent;
            this.myButton1.FlatAppearance.BorderSize = 0;
            this.myButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.myButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.myButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myButton1.ForeColor = System.Drawing.Color.Transparent;
            this.myButton1.Image = global::Digital_Signage.Properties.Resources.btn_save_off;
            this.myButton1.Location = new System.Drawing.Point(488, 452);
            this.myButton1.Name = "myButton1";
            this.myButton1.Size = new System.Drawing.Size(178, 70);
            this.myButton1.TabIndex = 38;
            this.myButton1.UseVisualStyleBackColor = false;
            // 
            // myButton2
            // 
            this.myButton2.BackColor = System.Drawing.Color.Transparent;
            this.myButton2.FlatAppearance.BorderSize = 0;
            this.myButton2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.myButton2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.myButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.myButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F);
            this.myButton2.ForeColor = System.Drawing.Color.Transparent;
            this.myButton2.Image = global::Digital_Signage.Properties.Resources.btn_Logs_off;
            this.myButton2.Location = new System.Drawing.Point(310, 452);
            this.myButton2.Name = "myButton2";
            this.myButton2.Size = new System.Drawing.Size(178, 70);
            this.myButton2.TabIndex = 37;
            this.myButton2.UseVisualStyleBackColor = false;
            // 
            // MainProgram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1035, 735);
            this.Controls.Add(this.alphaFormTransformer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1035, 735);
            this.MinimumSize = new System.Drawing.Size(1035, 735);
            this.Name = "MainProgram";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Evverex.fyi Digital Signage";
            this.Activated += new System.EventHandler(this.MainProgram_Activated);
            this.Deactivate += new System.EventHandler(this.MainProgram_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainProgram_FormClosing);
            this.Load += new System.EventHandler(this.MainProgram_Load);
            this.alphaFormTransformer1.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.MainTabs.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.InfoBarLogsBg.ResumeLayout(false);
            this.InfoBarLogsBg.PerformLayout();
            this.SlideLogsBg.ResumeLayout(false);
            this.SlideLogsBg.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.panelSecondsBetweenInformationBarSyncs.ResumeLayout(false);
            this.panelSecondsBetweenInformationBarSyncs.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.panelDesktopMinutesBetweenSyncs.ResumeLayout(false);
            this.panelDesktopMinutesBetweenSyncs.PerformLayout();
            this.panelScreensaverSecondsBetweenInformationBarSyncs.ResumeLayout(false);
            this.panelScreensaverSecondsBetweenInformationBarSyncs.PerformLayout();
            this.panelScreensaverAuthCode.ResumeLayout(false);
            this.panelScreensaverAuthCode.PerformLayout();
            this.panelDesktopBackgroundSecondsBetweenImages.ResumeLayout(false);
            this.panelDesktopBackgroundSecondsBetweenImages.PerformLayout();
            this.panelLockScreenAuthCode.ResumeLayout(false);
            this.panelLockScreenAuthCode.PerformLayout();
            this.panelDesktopSiteUrl.ResumeLayout(false);
            this.panelDesktopSiteUrl.PerformLayout();
            this.panelDesktopBackgroundAuthCode.ResumeLayout(false);
            this.panelDesktopBackgroundAuthCode.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabControl MainTabs;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtApiAuthCode;
        private System.Windows.Forms.TextBox txtApiUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSlidesFolder;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSlidesFolder;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblCurrentVersion;
        private System.Windows.Forms.Label lblLogs;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panelSecondsBetweenInformationBarSyncs;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Timer currentTime;
        private AlphaFormTransformer.AlphaFormTransformer alphaFormTransformer1;
        private AlphaFormTransformer.AlphaFormMarker alphaFormMarker1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel InfoBarLogsBg;
        private System.Windows.Forms.TextBox txtInfoBarLog;
        private System.Windows.Forms.Panel SlideLogsBg;
        private System.Windows.Forms.TextBox txtSlideLog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.TextBox txtSecondsBetweenInformationBarSyncs;
        private System.Windows.Forms.TextBox txtMinutesBetweenSyncs;
        private MyCheckbox chkLoadChromeOnLaunch;
        private MyCheckbox chkDisableInfoBar;
        private MyButton btnSettings;
        private MyButton btnSaveSettings;
        private MyButton btnGotoLogs;
        private MyButton btnMinimizeForm;
        private MyButton btnCloseForm;
        private MyButton btnLaunchBrowser;
        private MyButton btnUpdateNow;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.Label lblLockScreen;
        private System.Windows.Forms.Label lblLockScreenAuthCode;
        private System.Windows.Forms.Panel panelLockScreenAuthCode;
        private System.Windows.Forms.TextBox txtLockScreenAuthCode;
        private System.Windows.Forms.Label lblDesktopBackground;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panelDesktopSiteUrl;
        private System.Windows.Forms.TextBox txtDesktopSiteUrl;
        private System.Windows.Forms.Label lblDesktopBackgroundAuthCode;
        private System.Windows.Forms.Panel panelDesktopBackgroundAuthCode;
        private System.Windows.Forms.TextBox txtDesktopBackgroundAuthCode;
        private MyCheckbox chkLockScreen;
        private MyCheckbox chkDesktopBackground;
        private MyButton butDesktopSave;
        private MyButton btnDesktopLogs;
        private MyCheckbox myCheckbox1;
        private MyButton myButton1;
        private MyButton myButton2;
        private System.Windows.Forms.Panel panelDesktopBackgroundSecondsBetweenImages;
        private System.Windows.Forms.TextBox txtDesktopBackgroundSecondsBetweenImages;
        private System.Windows.Forms.Label lblDesktopBackgroundSecondsBetweenImages;
        private MyCheckbox chkRandomStart;
        private System.Windows.Forms.Label lblRandomStart;
        private System.Windows.Forms.Label lblScreensaverAuthCode;
        private System.Windows.Forms.Panel panelScreensaverAuthCode;
        private System.Windows.Forms.TextBox txtScreensaverAuthCode;
        private MyCheckbox chkScreensaver;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblDesktopMinutesBetweenSyncs;
        private System.Windows.Forms.Label lblScreensaverSecondsBetweenInformationBarSyncs;
        private System.Windows.Forms.Panel panelScreensaverSecondsBetweenInformationBarSyncs;
        private System.Windows.Forms.TextBox txtScreensaverSecondsBetweenInformationBarSyncs;
        private System.Windows.Forms.Panel panelDesktopMinutesBetweenSyncs;
        private System.Windows.Forms.TextBox txtDesktopMinutesBetweenSyncs;
        private System.Windows.Forms.Panel panelDividerLeft;
        private System.Windows.Forms.Panel panelDividerScreensaver;
        private System.Windows.Forms.Panel panelDividerLockScreen;
        private System.Windows.Forms.Panel panelDividerDesktopBackground;
    }
}
