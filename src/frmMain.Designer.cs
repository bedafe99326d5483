namespace Unsplash4Win
{
    partial class frmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.ntiMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.chkAutoStart = new System.Windows.Forms.CheckBox();
            this.rbtnThird = new System.Windows.Forms.RadioButton();
            this.rbtnOfficial = new System.Windows.Forms.RadioButton();
            this.lblTimeInterval = new System.Windows.Forms.Label();
            this.cboOfficial = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblMinute = new System.Windows.Forms.Label();
            this.gbAPI = new System.Windows.Forms.GroupBox();
            this.nudMinute = new System.Windows.Forms.NumericUpDown();
            this.gbRefresh = new System.Windows.Forms.GroupBox();
            this.chkStartCheck = new System.Windows.Forms.CheckBox();
            this.bgwSetWallpaper = new System.ComponentModel.BackgroundWorker();
            this.bgwDownload = new System.ComponentModel.BackgroundWorker();
            this.gbPic = new System.Windows.Forms.GroupBox();
            this.chkMulti = new System.Windows.Forms.CheckBox();
            this.cboPosition = new System.Windows.Forms.ComboBox();
            this.lblPosition = new System.Windows.Forms.Label();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.fbdBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.cmsMain.SuspendLayout();
            this.gbAPI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinute)).BeginInit();
            this.gbRefresh.SuspendLayout();
            this.gbPic.SuspendLayout();
            this.SuspendLayout();
            // 
            // ntiMain
            // 
            this.ntiMain.ContextMenuStrip = this.cmsMain;
            this.ntiMain.Icon = ((System.Drawing.Icon)(resources.GetObject("ntiMain.Icon")));
            this.ntiMain.Text = "Unsplash4Win";
            this.ntiMain.Visible = true;
            this.ntiMain.BalloonTipClicked += new System.EventHandler(this.ntiMain_BalloonTipClicked);
            this.ntiMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ntiMain_MouseDoubleClick);
            // 
            // cmsMain
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRefresh,
            this.tsmiDownload,
            this.tsmiSetting,
            this.tsmiAbout,
            this.tsmiExit});
            this.cmsMain.Name = "cmsMain";
            this.cmsMain.Size = new System.Drawing.Size(101, 114);
            // 
            // tsmiRefresh
            // 
            this.tsmiRefresh.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tsmiRefresh.Name = "tsmiRefresh";
            this.tsmiRefresh.Size = new System.Drawing.Size(100, 22);
            this.tsmiRefresh.Text = "刷新";
            this.tsmiRefresh.Click += new System.EventHandler(this.tsmiRefresh_Click);
            // 
            // tsmiDownload
            // 
            this.tsmiDownload.Name = "tsmiDownload";
            this.tsmiDownload.Size = new System.Drawing.Size(100, 22);
            this.tsmiDownload.Text = "下载";
            this.tsmiDownload.Click += new System.EventHandler(this.tsmiDownload_Click);
            // 
            // tsmiSetting
            // 
            this.tsmiSetting.Name = "tsmiSetting";
            this.tsmiSetting.Size = new System.Drawing.Size(100, 22);
            this.tsmiSetting.Text = "设置";
            this.tsmiSetting.Click += new System.EventHandler(this.tsmiSetting_Click);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(100, 22);
            this.tsmiAbout.Text = "关于";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(100, 22);
            this.tsmiExit.Text = "退出";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // tmrMain
            // 
            this.tmrMain.Interval = 900000;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.AutoSize = true;
            this.chkAutoStart.Location = new System.Drawing.Point(12, 170);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(108, 16);
            this.chkAutoStart.TabIndex = 8;
            this.chkAutoStart.Text = "开机时自动启动";
            this.chkAutoStart.UseVisualStyleBackColor = true;
            // 
            // rbtnThird
            // 
            this.rbtnThird.AutoSize = true;
            this.rbtnThird.Checked = true;
            this.rbtnThird.Location = new System.Drawing.Point(6, 20);
            this.rbtnThird.Name = "rbtnThird";
            this.rbtnThird.Size = new System.Drawing.Size(89, 16);
            this.rbtnThird.TabIndex = 1;
            this.rbtnThird.TabStop = true;
            this.rbtnThird.Text = "第三方接口 ";
            this.rbtnThird.UseVisualStyleBackColor = true;
            // 
            // rbtnOfficial
            // 
            this.rbtnOfficial.AutoSize = true;
            this.rbtnOfficial.Location = new System.Drawing.Point(6, 42);
            this.rbtnOfficial.Name = "rbtnOfficial";
            this.rbtnOfficial.Size = new System.Drawing.Size(71, 16);
            this.rbtnOfficial.TabIndex = 2;
            this.rbtnOfficial.TabStop = true;
            this.rbtnOfficial.Text = "官方接口";
            this.rbtnOfficial.UseVisualStyleBackColor = true;
            // 
            // lblTimeInterval
            // 
            this.lblTimeInterval.AutoSize = true;
            this.lblTimeInterval.Location = new System.Drawing.Point(6, 24);
            this.lblTimeInterval.Name = "lblTimeInterval";
            this.lblTimeInterval.Size = new System.Drawing.Size(53, 12);
            this.lblTimeInterval.TabIndex = 4;
            this.lblTimeInterval.Text = "时间间隔";
            // 
            // cboOfficial
            // 
            this.cboOfficial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOfficial.Location = new System.Drawing.Point(83, 41);
            this.cboOfficial.Name = "cboOfficial";
            this.cboOfficial.Size = new System.Drawing.Size(79, 20);
            this.cboOfficial.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(309, 170);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(45, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblMinute
            // 
            this.lblMinute.AutoSize = true;
            this.lblMinute.Location = new System.Drawing.Point(121, 24);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(29, 12);
            this.lblMinute.TabIndex = 9;
            this.lblMinute.Text = "分钟";
            // 
            // gbAPI
            // 
            this.gbAPI.Controls.Add(this.rbtnThird);
            this.gbAPI.Controls.Add(this.rbtnOfficial);
            this.gbAPI.Controls.Add(this.cboOfficial);
            this.gbAPI.Location = new System.Drawing.Point(12, 12);
            this.gbAPI.Name = "gbAPI";
            this.gbAPI.Size = new System.Drawing.Size(168, 69);
            this.gbAPI.TabIndex = 11;
            this.gbAPI.TabStop = false;
            this.gbAPI.Text = "接口设置";
            // 
            // nudMinute
            // 
            this.nudMinute.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudMinute.Location = new System.Drawing.Point(65, 20);
            this.nudMinute.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.nudMinute.Name = "nudMinute";
            this.nudMinute.Size = new System.Drawing.Size(50, 21);
            this.nudMinute.TabIndex = 4;
            this.nudMinute.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // gbRefresh
            // 
            this.gbRefresh.Controls.Add(this.chkStartCheck);
            this.gbRefresh.Controls.Add(this.lblTimeInterval);
            this.gbRefresh.Controls.Add(this.nudMinute);
            this.gbRefresh.Controls.Add(this.lblMinute);
            this.gbRefresh.Location = new System.Drawing.Point(186, 12);
            this.gbRefresh.Name = "gbRefresh";
            this.gbRefresh.Size = new System.Drawing.Size(168, 69);
            this.gbRefresh.TabIndex = 13;
            this.gbRefresh.TabStop = false;
            this.gbRefresh.Text = "更新设置";
            // 
            // chkStartCheck
            // 
            this.chkStartCheck.AutoSize = true;
            this.chkStartCheck.Location = new System.Drawing.Point(8, 47);
            this.chkStartCheck.Name = "chkStartCheck";
            this.chkStartCheck.Size = new System.Drawing.Size(132, 16);
            this.chkStartCheck.TabIndex = 5;
            this.chkStartCheck.Text = "程序启动时更新壁纸";
            this.chkStartCheck.UseVisualStyleBackColor = true;
            // 
            // bgwSetWallpaper
            // 
            this.bgwSetWallpaper.WorkerReportsProgress = true;
            this.bgwSetWallpaper.WorkerSupportsCancellation = true;
            this.bgwSetWallpaper.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwSetWallpaper_DoWork);
            // 
            // bgwDownload
            // 
            this.bgwDownload.WorkerReportsProgress = true;
            this.bgwDownload.WorkerSupportsCancellation = true;
            this.bgwDownload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwDownload_DoWork);
            // 
            // gbPic
            // 
            this.gbPic.Controls.Add(this.chkMulti);
            this.gbPic.Controls.Add(this.cboPosition);
            this.gbPic.Controls.Add(this.lblPosition);
            this.gbPic.Controls.Add(this.btnBrowser);
            this.gbPic.Controls.Add(this.txtPath);
            this.gbPic.Controls.Add(this.lblPath);
            this.gbPic.Location = new System.Drawing.Point(12, 87);
            this.gbPic.Name = "gbPic";
            this.gbPic.Size = new System.Drawing.Size(342, 77);
            this.gbPic.TabIndex = 14;
            this.gbPic.TabStop = false;
            this.gbPic.Text = "图片设置";
            // 
            // chkMulti
            // 
            this.chkMulti.AutoSize = true;
            this.chkMulti.Enabled = false;
            this.chkMulti.Location = new System.Drawing.Point(186, 49);
            this.chkMulti.Name = "chkMulti";
            this.chkMulti.Size = new System.Drawing.Size(15, 14);
            this.chkMulti.TabIndex = 17;
            this.chkMulti.UseVisualStyleBackColor = true;
            // 
            // cboPosition
            // 
            this.cboPosition.Cursor = System.Windows.Forms.Cursors.Default;
            this.cboPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPosition.Location = new System.Drawing.Point(65, 47);
            this.cboPosition.Name = "cboPosition";
            this.cboPosition.Size = new System.Drawing.Size(97, 20);
            this.cboPosition.TabIndex = 7;
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.Location = new System.Drawing.Point(6, 50);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(53, 12);
            this.lblPosition.TabIndex = 16;
            this.lblPosition.Text = "图片位置";
            // 
            // btnBrowser
            // 
            this.btnBrowser.Location = new System.Drawing.Point(291, 20);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(45, 23);
            this.btnBrowser.TabIndex = 6;
            this.btnBrowser.Text = "浏览";
            this.btnBrowser.UseVisualStyleBackColor = true;
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(89, 20);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(200, 21);
            this.txtPath.TabIndex = 1;
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Location = new System.Drawing.Point(6, 23);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(77, 12);
            this.lblPath.TabIndex = 0;
            this.lblPath.Text = "图片保存路径";
            // 
            // fbdBrowser
            // 
            this.fbdBrowser.Description = "选择保存图片的文件夹:";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 205);
            this.Controls.Add(this.gbPic);
            this.Controls.Add(this.gbRefresh);
            this.Controls.Add(this.gbAPI);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkAutoStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Unsplash4Win 设置";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.SizeChanged += new System.EventHandler(this.frmMain_SizeChanged);
            this.cmsMain.ResumeLayout(false);
            this.gbAPI.ResumeLayout(false);
            this.gbAPI.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinute)).EndInit();
            this.gbRefresh.ResumeLayout(false);
            this.gbRefresh.PerformLayout();
            this.gbPic.ResumeLayout(false);
            this.gbPic.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.NotifyIcon ntiMain;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiRefresh;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.Timer tmrMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetting;
        private System.Windows.Forms.CheckBox chkAutoStart;
        private System.Windows.Forms.RadioButton rbtnThird;
        private System.Windows.Forms.RadioButton rbtnOfficial;
        private System.Windows.Forms.Label lblTimeInterval;
        private System.Windows.Forms.ComboBox cboOfficial;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblMinute;
        private System.Windows.Forms.GroupBox gbAPI;
        private System.Windows.Forms.NumericUpDown nudMinute;
        private System.Windows.Forms.GroupBox gbRefresh;
        private System.Windows.Forms.CheckBox chkStartCheck;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownload;
        private System.ComponentModel.BackgroundWorker bgwSetWallpaper;
        private System.ComponentModel.BackgroundWorker bgwDownload;
        private System.Windows.Forms.GroupBox gbPic;
        private System.Windows.Forms.Button btnBrowser;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.ComboBox cboPosition;
        private System.Windows.Forms.CheckBox chkMulti;
        private System.Windows.Forms.FolderBrowserDialog fbdBrowser;
    }
}
