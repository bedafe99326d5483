/*
 * Runs as a tray application that fetches a photo sized to the primary desktop, sets it as
 * wallpaper and offers a settings form. Settings load as a seven-element string array in
 * frmMain_Load and are written back in the same order by btnOK_Click. Refreshes from the tray
 * menu, a double click, the timer or startup all start bgwSetWallpaper, which downloads to the
 * temp folder's unsplash4win.jpg and records any official redirect URL in ourl. The Download item
 * then uses ourl or copies that temp file into the chosen folder, and lorvoto decides what a
 * balloon click opens.
 */
using System;

using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Unsplash4Win
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Read once, when the form is constructed; both sizes go into the request URLs for every
        /// refresh.
        /// </summary>
        private Size ssize = CheckDisplay.Resolution();
        private string tPath = System.Environment.GetEnvironmentVariable("TEMP");

        /// <summary>
        /// Balloon-click mode: "1" after the About balloon opens a web page, "2" after a finished
        /// save opens the picture folder, and "0" does nothing; each click resets it to "0".
        /// </summary>
        private string lorvoto = "0";

        /// <summary>
        /// URL from the last official-API redirect; bgwSetWallpaper clears it to "" each time it
        /// starts, and bgwDownload parses it.
        /// </summary>
        private string ourl;
        private string downUrl;
        private string downName;

        /// <summary>
        /// True until the first activation, so the form hides itself only once; later clicks on the
        /// Setting item can show it.
        /// </summary>
        private bool windowCreate = true;
        public frmMain()
        {
            InitializeComponent();
            // Both DoWork handlers read controls such as txtPath and rbtnThird and show balloons
            // from worker threads; this turns off the check that would throw on those calls.
            Control.CheckForIllegalCrossThreadCalls = false;
            // The lists are bound before Load sets SelectedIndex from the saved settings, so those
            // indices have items to select.
            initOfficialAPI();
            initPosition();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            string[] aOut;
            // The indices match the save order in btnOK_Click: 0 API choice, 1 category index, 2
            // minutes, 3 refresh at startup, 4 auto-start, 5 save folder, 6 position index.
            Setting.Load(out aOut);
            WindowState = FormWindowState.Minimized;
            ControlBox = false;
            if (!System.IO.Directory.Exists(aOut[5]))
            {
                System.IO.Directory.CreateDirectory(aOut[5]);
            }
            ntiMain.ShowBalloonTip(2000, "Unsplash4Win", "程序已运行", ToolTipIcon.Info);
            chkMulti.Text = "多屏支持(当前屏幕数" + CheckDisplay.MonitorNum() + ")";

            //api
            switch (aOut[0])
            {
                case "0":
                    this.rbtnThird.Checked = true;
                    break;
                case "1":
                    this.rbtnOfficial.Checked = true;
                    break;
            }
            this.cboOfficial.SelectedIndex = Convert.ToInt32(aOut[1]);

            //time
            if (aOut[2] == "0")
            {
                this.nudMinute.Value = 0;
            }
            else
            {
                this.nudMinute.Value = Convert.ToDecimal(aOut[2]);
                // Minutes become timer milliseconds, so "15" gives 900000; the "0" branch leaves
                // the timer stopped, because a zero Interval would be rejected.
                this.tmrMain.Interval = 60000 * Convert.ToInt32(aOut[2]);
                this.tmrMain.Start();

            }

            switch (aOut[3])
            {
                case "0":
                    chkStartCheck.Checked = false;
                    break;
                case "1":
                    chkStartCheck.Checked = true;
                    // The loop body runs at most once: RunWorkerAsync makes IsBusy true, which
                    // ends the loop, and if a refresh is already running nothing starts.
                    while (!bgwSetWallpaper.IsBusy)
                    {
                        bgwSetWallpaper.RunWorkerAsync();
                    }
                    break;
            }
            if (aOut[4] == "1") chkAutoStart.Checked = true;
            else chkAutoStart.Checked = false;

            txtPath.Text = aOut[5];

            cboPosition.SelectedIndex = Convert.ToInt32(aOut[6]);
        }

        protected override void OnActivated(EventArgs e)
        {
            // The form is created minimized; hiding it on the first activation keeps it off
            // screen, so only the tray icon shows.
            if (windowCreate)
            {
                this.Visible = false;
                windowCreate = false;
            }
            base.OnActivated(e);
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            bgwSetWallpaper.CancelAsync();
            bgwDownload.CancelAsync();
            // Environment.Exit ends the process at once, and hiding the tray icon first removes it
            // from the notification area.
            ntiMain.Visible = false;
            Environment.Exit(0);
        }

        private void tsmiRefresh_Click(object sender, EventArgs e)
        {
            // Same start-once loop as in frmMain_Load; a click during a refresh does nothing.
            while (!bgwSetWallpaper.IsBusy)
            {
                bgwSetWallpaper.RunWorkerAsync();
            }
        }

        private void ntiMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            while (!bgwSetWallpaper.IsBusy)
            {
                bgwSetWallpaper.RunWorkerAsync();
            }
        }

        private void bgwDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            // Group 0 is the URL up to its last "?" and group 1 is the final path segment before
            // it: for .../photo-abc?ixid=1, downUrl is .../photo-abc and downName is photo-abc.
            Regex reg = new Regex(@".+[^\s]*/([^\s]*)(?=\?)", RegexOptions.IgnoreCase);
            foreach (Match m in reg.Matches(ourl))
            {
                downUrl = m.Groups[0].Value;
                downName = m.Groups[1].Value;
            }
            // Only the text before ".jpg" is kept, so a name that already ends in .jpg is not
            // doubled; photo-abc is saved as photo-abc.jpg in the save folder.
            string[] listStr = Regex.Split(downName, ".jpg", RegexOptions.IgnoreCase);
            string picName = listStr[0];
            string sFile = txtPath.Text + "\\" + picName + ".jpg";
            // Downloads the URL without its query string, straight into the save folder.
            string tmpDown = NetCore.HttpDownload(downUrl, sFile);
            if (tmpDown != "error" && tmpDown != null)
            {
                lorvoto = "2";
                ntiMain.ShowBalloonTip(3000, "图片下载完成", "点击打开保存目录", ToolTipIcon.Info);
                return;
            }
            else
            {
                ntiMain.ShowBalloonTip(3000, "下载线程错误", "请稍候重试!", ToolTipIcon.Error);
            }
        }

        private void tsmiDownload_Click(object sender, EventArgs e)
        {
            // Waits, pumping UI messages, until any running refresh finishes, so the temp file and
            // ourl belong to the current wallpaper.
            while (bgwSetWallpaper.IsBusy)
            {
                Application.DoEvents();
            }
            ntiMain.ShowBalloonTip(1000, "正在后台下载图片", "请稍候,完成后会提示...", ToolTipIcon.Info);
            if (rbtnThird.Checked == true)
            {
                // Timestamp name such as 20240105093012.jpg; a second save within the same second
                // finds the target taken, and a save before the first photo finds no file: both
                // show the error balloon.
                string fileName = DateTime.Now.ToString("yyyyMMddHHmmss");
                string sPath = txtPath.Text + "/" + fileName + ".jpg";
                try
                {
                    System.IO.File.Copy(tPath + "\\unsplash4win.jpg", sPath);
                }
                catch
                {
                    ntiMain.ShowBalloonTip(3000, "下载线程错误", "请稍候重试!", ToolTipIcon.Error);
                    return;
                }
                // Set only after the copy succeeds, so a click on the balloon opens the folder.
                lorvoto = "2";
                ntiMain.ShowBalloonTip(3000, "图片下载完成", "点击打开保存目录", ToolTipIcon.Info);
                return;
            }
            else
            {
                // ourl holds a URL only after an official refresh; after a third-party one it is
                // "" and after a failed redirect "error", and the current photo is copied instead.
                if (!string.IsNullOrEmpty(ourl) && ourl != "error")
                {
                    // Start-once loop; if a download is already running, this click is ignored.
                    while (!bgwDownload.IsBusy)
                    {
                        bgwDownload.RunWorkerAsync();
                    }
                }
                else
                {
                    string fileName = DateTime.Now.ToString("yyyyMMddHHmmss");
                    string sPath = txtPath.Text + "/" + fileName + ".jpg";
                    try
                    {
                        System.IO.File.Copy(tPath + "/unsplash4win.jpg", sPath);
                    }
                    catch
                    {
                        ntiMain.ShowBalloonTip(3000, "下载线程错误", "请稍候重试!", ToolTipIcon.Error);
                        return;
                    }
                    lorvoto = "2";
                    ntiMain.ShowBalloonTip(3000, "图片下载完成", "点击打开保存目录", ToolTipIcon.Info);
                }
            }
        }

        private void tmrMain_Tick(object sender, EventArgs e)
        {
            while (!bgwSetWallpaper.IsBusy)
            {
                bgwSetWallpaper.RunWorkerAsync();
            }
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            lorvoto = "1";

            ntiMain.ShowBalloonTip(3000, "关于Unsplash4Win", "当前版本号" + "1.3.1.2" + "\n\r" + "https://www.lorvoto.example/", ToolTipIcon.Info);
        }

        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Hide();
            }
        }

        private void tsmiSetting_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            Show();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Keeps the interval within 0 to 1440 minutes, one day, and drops any fraction, so
            // 12.9 becomes 12.
            if (nudMinute.Value > 1440)
            {
                nudMinute.Value = 1440;
            }
            if (nudMinute.Value < 0)
            {
                nudMinute.Value = 0;
            }
            nudMinute.Value = (int)nudMinute.Value;
            try
            {
                // Zero means no automatic refresh; it is handled on its own because a Timer
                // Interval of 0 is rejected.
                if (nudMinute.Value == 0)
                {
                    tmrMain.Stop();
                }
                else
                {
                    // Stopping and then starting restarts the countdown, so the new interval runs
                    // in full from now; 30 minutes gives 1800000 ms.
                    tmrMain.Stop();
                    tmrMain.Interval = 60000 * Convert.ToInt32(nudMinute.Value);
                    tmrMain.Start();
                }
            }
            catch (Exception ex)
            {
                ntiMain.ShowBalloonTip(2000, "Unsplash4Win", ex.Message, ToolTipIcon.Error);
            }

            string sTime = nudMinute.Value.ToString();
            string sOfficial = this.cboOfficial.SelectedIndex.ToString();
            string sApis;
            if (rbtnThird.Checked)
                sApis = "0";
            else
                sApis = "1";
            string sCheck;
            if (chkStartCheck.Checked)
                sCheck = "1";
            else
                sCheck = "0";
            string sAutoStart;
            if (chkAutoStart.Checked)
                sAutoStart = "1";
            else
                sAutoStart = "0";

            string sPath = txtPath.Text;
            string sPosition = cboPosition.SelectedIndex.ToString();

            // The order must match the indices frmMain_Load reads.
            string[] array = { sApis, sOfficial, sTime, sCheck, sAutoStart, sPath, sPosition };
            Setting.Save(Application.ExecutablePath, ref array);
            ntiMain.ShowBalloonTip(2000, "Unsplash4Win", "设置已保存", ToolTipIcon.Info);
            // Hiding returns the app to the tray while the timer and icon keep running.
            this.Hide();
        }

        private void ntiMain_BalloonTipClicked(object sender, EventArgs e)
        {
            if (lorvoto == "1")
            {
                try
                {
                    System.Diagnostics.Process.Start("https://www.lorvoto.example/blog/4281.html");

                }
                catch
                {
                }
            }
            else if (lorvoto == "2")
            {
                try
                {
                    System.Diagnostics.Process.Start(txtPath.Text);

                }
                catch
                {
                }
            }
            // Reset so that a later balloon, such as an error one, opens nothing when clicked.
            lorvoto = "0";
        }

        private void btnBrowser_Click(object sender, EventArgs e)
        {
            // A cancel keeps the path shown.
            if (fbdBrowser.ShowDialog() != DialogResult.OK)
                return;
            txtPath.Text = fbdBrowser.SelectedPath;
            // An empty path comes back when no file system folder is chosen; the
            // Pictures\Unsplash folder under the profile is used instead.
            if (txtPath.Text == "")
            {
                txtPath.Text = Environment.GetEnvironmentVariable("USERPROFILE") + "\\Pictures\\Unsplash";
            }
        }

        private void bgwSetWallpaper_DoWork(object sender, DoWorkEventArgs e)
        {
            ourl = "";
            string tUrl;
            // Every refresh overwrites this one temp file, and the Download item copies it.
            string tFile = tPath + "\\unsplash4win.jpg";
            // API
            if (rbtnThird.Checked)
            {
                // Thrid API https://unsplash.it/
                tUrl = "https://unsplash.it/" + ssize.Width + "/" + ssize.Height + "/?random";
            }
            else
            {
                // Official API
                tUrl = NetCore.HttpRedirect("https://source.unsplash.com/" + cboOfficial.SelectedValue + ssize.Width + "x" + ssize.Height, "");
                // For category/nature/ at 1920x1080, the request goes to
                // source.unsplash.com/category/nature/1920x1080 and the Location target is kept;
                // on failure ourl becomes "error" and the download below fails too.
                ourl = tUrl;
            }

            string tmpDown = NetCore.HttpDownload(tUrl, tFile);
            // Both checks come before setting the wallpaper: the helper's "error" result and
            // whether the file exists.
            if (tmpDown != "error" && System.IO.File.Exists(tFile))
            {
                // set wallpaper
                SetWallpaper.SetWP((SetWallpaper.Style)Enum.Parse(typeof(SetWallpaper.Style), cboPosition.SelectedValue.ToString()), tFile);
            }
            else
            {
                ntiMain.ShowBalloonTip(3000, "下载线程错误", "请稍候重试!", ToolTipIcon.Error);
            }
        }

        private void initPosition()
        {
            // The key is the text shown, and the value must name a SetWallpaper.Style member for
            // the Enum.Parse in bgwSetWallpaper_DoWork; settings store the index, so reordering
            // entries changes what saved values mean.
            ArrayList List = new ArrayList
            {
                new DictionaryEntry("填充","Fill"),
                new DictionaryEntry("适应","Fit"),
                new DictionaryEntry("拉伸","Stretch"),
                new DictionaryEntry("平铺","Tile"),
                new DictionaryEntry("居中","Center"),
                new DictionaryEntry("跨区","Span")
            };
            cboPosition.DisplayMember = "Key";
            cboPosition.ValueMember = "Value";
            cboPosition.DataSource = List;

        }

        private void initOfficialAPI()
        {
            // Values are path prefixes placed before the WIDTHxHEIGHT part of the official
            // request, and the saved setting is the list index.
            ArrayList List = new ArrayList
            {
                new DictionaryEntry("全部随机","random/"),
                new DictionaryEntry("自然随机","category/nature/"),
                new DictionaryEntry("食物随机","category/food/"),
                new DictionaryEntry("人物随机","category/people/"),
                new DictionaryEntry("物品随机","category/objects/"),
                new DictionaryEntry("建筑随机","category/buildings/"),
                new DictionaryEntry("科技随机","category/technology/")
            };

            cboOfficial.DisplayMember = "Key";
            cboOfficial.ValueMember = "Value";
            cboOfficial.DataSource = List;
        }
    }
}
