/*
 * Drives frmMain end to end through reflection, reaching its private fields and handlers and the
 * static Setting and NetCore classes by name from the program's assembly. Most tests call Open,
 * which saves seven settings and shows a fresh form so that its Load runs. They then click menu
 * items or buttons and wait on the form's BackgroundWorkers by pumping the message loop. Results
 * are checked in the registry keys the program writes, the temp wallpaper file, the save folder
 * and a request log under HOME. TearDown disposes the tray icon and form after each test, and one
 * test starts the built program as its own process and quits it through the tray menu.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

[assembly: Apartment(ApartmentState.STA)]

namespace Unsplash4Win.Tests
{
    /// <summary>
    /// The jobs through frmMain as Program starts it, run under stubs/start: settings are saved with
    /// the program's own Setting.Save, the form is shown so that Load runs, and its menu items,
    /// button and workers are used as a user would.
    /// </summary>
    public class JobTests
    {
        static readonly string Home = Environment.GetEnvironmentVariable("HOME");
        /// <summary>
        /// The tests expect the program to write the current wallpaper to this path and set it as
        /// the desktop Wallpaper value.
        /// </summary>
        static readonly string TempFile = Environment.GetEnvironmentVariable("TEMP") + "\\unsplash4win.jpg";
        /// <summary>
        /// The screen size fixes the expected photo size and the x coordinate of the tray icon
        /// click.
        /// </summary>
        static readonly Size ScreenSize = Screen.PrimaryScreen.Bounds.Size;
        /// <summary>
        /// Each Open call replaces form and folder, and folder is a new unique path, so one test
        /// never sees another's saved photos.
        /// </summary>
        frmMain form;
        string folder;

        /// <summary>
        /// Finds a public static method on a type in the program's namespace by name and invokes
        /// it; out arguments come back through args, as Setting.Load's result does.
        /// </summary>
        static object CallStatic(string type, string method, params object[] args)
        {
            return typeof(frmMain).Assembly.GetType("Unsplash4Win." + type).GetMethod(method).Invoke(null, args);
        }

        /// <summary>
        /// Reads a private instance field of the current form; a misspelled name makes GetField
        /// return null, so GetValue throws NullReferenceException, and a wrong T makes the cast
        /// throw.
        /// </summary>
        T Get<T>(string field)
        {
            return (T)typeof(frmMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        void Click(string item)
        {
            // PerformClick raises the item's Click event as the menu would, so the form's handler
            // runs synchronously on this thread.
            Get<ToolStripMenuItem>(item).PerformClick();
        }

        /// <summary>
        /// Calls a private event handler directly with the form as sender, for events the tests
        /// can't raise otherwise, such as tray double clicks and balloon clicks.
        /// </summary>
        void Handle(string handler, EventArgs e)
        {
            typeof(frmMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, e });
        }

        /// <summary>
        /// Runs the message loop until the worker is done, and returns what it threw.
        /// </summary>
        Exception Wait(string worker)
        {
            var bgw = Get<BackgroundWorker>(worker);
            Exception error = null;
            // error stays null unless RunWorkerCompleted fires after this subscription.
            bgw.RunWorkerCompleted += (s, e) => error = e.Error;
            var end = DateTime.Now.AddSeconds(30);
            // DoEvents pumps the queue so that RunWorkerCompleted, which is posted to this UI
            // thread, can run; the 30 second cap keeps a hung worker from blocking the run.
            while (bgw.IsBusy && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // One more pump delivers a completion that was posted just as IsBusy turned false.
            Application.DoEvents();
            Assert.That(bgw.IsBusy, Is.False, worker + " did not finish");
            return error;
        }

        /// <summary>
        /// The defaults give the third-party source, category 0, no timer, no start check and
        /// position 4; the fifth value, AutoStart, is always "0", and the run entry path passed to
        /// Save is empty.
        /// </summary>
        void Open(string api = "0", string category = "0", string minutes = "0", string check = "0", string position = "4")
        {
            folder = Path.Combine(Home, "saved-" + Guid.NewGuid().ToString("N"));
            CallStatic("Setting", "Save", "", new[] { api, category, minutes, check, "0", folder, position });
            // Deleting the temp wallpaper first lets a test tell a new download from a leftover
            // one.
            File.Delete(TempFile);
            form = new frmMain();
            // Show followed by DoEvents lets the Load handler run, which applies the settings and
            // creates the folder.
            form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Mono's NotifyIcon does not join the form's container, so the form leaves it undisposed,
        /// and its finalizer would hang the test run at exit.
        /// </summary>
        [TearDown]
        public void CloseForm()
        {
            // Tests that never call Open leave form null.
            if (form == null)
                return;
            Get<NotifyIcon>("ntiMain").Dispose();
            form.Dispose();
            form = null;
        }

        static string Desktop(string name)
        {
            // Reads a value from the current user's desktop key, where the program's wallpaper
            // path and style are checked.
            using (var key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop"))
                return (string)key.GetValue(name);
        }

        static object RunEntry()
        {
            // Returns the program's start-at-login entry, or null when there is none.
            using (var key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                return key.GetValue("Unsplash4Win");
        }

        static Size ImageSize(string path)
        {
            // Loading from a copy in memory keeps the file from being held open while the program
            // may overwrite or delete it.
            using (var image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path))))
                return image.Size;
        }

        static string RequestLog()
        {
            // Tests look for lines of method, URL and status code in this log.
            return File.ReadAllText(Path.Combine(Home, "unsplash.log"));
        }

        static string Run(string file, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Reading all output before WaitForExit avoids a deadlock if the child fills the
                // redirected pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Test]
        public void Start_AppliesSavedSettings_StartsTimer_AndRefreshes()
        {
            // The arguments are the official source, category 3, 30 minutes, start check on and
            // position 1; with start check on, the test expects Load itself to have started
            // bgwSetWallpaper.
            Open("1", "3", "30", "1", "1");

            Assert.That(Get<RadioButton>("rbtnOfficial").Checked, Is.True);
            Assert.That(Get<ComboBox>("cboOfficial").SelectedIndex, Is.EqualTo(3));
            Assert.That(Get<NumericUpDown>("nudMinute").Value, Is.EqualTo(30));
            Assert.That(Get<CheckBox>("chkStartCheck").Checked, Is.True);
            Assert.That(Get<TextBox>("txtPath").Text, Is.EqualTo(folder));
            Assert.That(Get<ComboBox>("cboPosition").SelectedIndex, Is.EqualTo(1));
            Assert.That(Directory.Exists(folder), Is.True);
            var timer = Get<System.Windows.Forms.Timer>("tmrMain");
            Assert.That(timer.Enabled, Is.True);
            // The interval is in milliseconds, so 30 minutes times 60000 gives 1800000.
            Assert.That(timer.Interval, Is.EqualTo(30 * 60000));
            Assert.That(Wait("bgwSetWallpaper"), Is.Null);
            Assert.That(File.Exists(TempFile), Is.True);
        }

        [Test]
        public void Refresh_ThirdParty_SetsScreenSizedPhotoInTheChosenLayout()
        {
            Open(position: "3");
            Click("tsmiRefresh");
            Wait("bgwSetWallpaper");

            // The saved photo must match the primary screen size exactly.
            Assert.That(ImageSize(TempFile), Is.EqualTo(ScreenSize));
            Assert.That(Desktop("Wallpaper"), Is.EqualTo(TempFile));
            // The style and tile flag are joined into one string: position 3 gives style 0 with
            // tiling 1, and position 1 below gives style 6 without tiling.
            Assert.That(Desktop("WallpaperStyle") + Desktop("TileWallpaper"), Is.EqualTo("01"), "Tile");

            Get<ComboBox>("cboPosition").SelectedIndex = 1;
            // A left double click on the tray icon refreshes again and applies the newly chosen
            // position.
            Handle("ntiMain_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Wait("bgwSetWallpaper");
            Assert.That(Desktop("WallpaperStyle") + Desktop("TileWallpaper"), Is.EqualTo("60"), "Fit");
        }

        [Test]
        public void Refresh_Official_DownloadsTheCategoryRedirectTarget()
        {
            Open(api: "1", category: "5");
            Click("tsmiRefresh");
            Wait("bgwSetWallpaper");

            // ourl holds the URL the redirect resolved to, and the log must show that same URL
            // downloaded.
            string target = Get<string>("ourl");
            Assert.That(target, Does.StartWith("https://images.unsplash.com/photo-"));
            // Category 5 is expected to request the buildings category at screen width by height
            // and receive a 302.
            Assert.That(RequestLog(), Does.Contain(string.Format(
                "HEAD https://source.unsplash.com/category/buildings/{0}x{1} 302", ScreenSize.Width, ScreenSize.Height)));
            Assert.That(RequestLog(), Does.Contain("GET " + target + " 200"));
            Assert.That(ImageSize(TempFile), Is.EqualTo(ScreenSize));
        }

        [Test]
        public void Save_CopiesTheThirdPartyPhoto_AndDownloadsTheOfficialOne()
        {
            Open();
            Click("tsmiDownload");
            // Before any refresh there is no photo, so a save must create nothing.
            Assert.That(Directory.GetFiles(folder), Is.Empty, "no photo yet");
            Click("tsmiRefresh");
            Click("tsmiDownload");
            string copy = Directory.GetFiles(folder).Single();
            Assert.That(Path.GetFileName(copy), Does.Match(@"^\d{14}\.jpg$"));
            // The third-party save is a byte-identical copy of the temp wallpaper, not a new
            // download.
            Assert.That(File.ReadAllBytes(copy), Is.EqualTo(File.ReadAllBytes(TempFile)));
            Assert.That(Get<string>("lorvoto"), Is.EqualTo("2"), "the balloon click opens the save folder");

            // The official source chosen after a third-party refresh still saves the current photo.
            File.Delete(copy);
            Get<RadioButton>("rbtnOfficial").Checked = true;
            Click("tsmiDownload");
            Assert.That(File.ReadAllBytes(Directory.GetFiles(folder).Single()), Is.EqualTo(File.ReadAllBytes(TempFile)));

            // After an official refresh the save goes through bgwDownload instead, and the file is
            // named by the photo- part of ourl, for example photo-abc.jpg.
            Click("tsmiRefresh");
            Click("tsmiDownload");
            Assert.That(Wait("bgwDownload"), Is.Null);
            string name = Regex.Match(Get<string>("ourl"), @"photo-\w+").Value + ".jpg";
            Assert.That(ImageSize(Path.Combine(folder, name)).Width, Is.GreaterThan(0));
        }

        [Test]
        public void SettingsOk_SavesTheSevenValues_StartAtLogin_AndInterval()
        {
            Open();
            Click("tsmiSetting");
            Get<RadioButton>("rbtnOfficial").Checked = true;
            Get<ComboBox>("cboOfficial").SelectedIndex = 2;
            // 12.7 is stored as "12", and the timer interval also uses 12 minutes.
            Get<NumericUpDown>("nudMinute").Value = 12.7m;
            Get<CheckBox>("chkStartCheck").Checked = false;
            Get<CheckBox>("chkAutoStart").Checked = true;
            Get<ComboBox>("cboPosition").SelectedIndex = 5;
            // btnOK saves the seven values, sets or clears the run entry, restarts the timer and
            // hides the form.
            Get<Button>("btnOK").PerformClick();

            string[] names = { "API", "Category", "RefreshInterval", "StartCheck", "AutoStart", "PicSavePath", "PicPosition" };
            using (var main = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Unsplash4Win"))
                Assert.That(names.Select(n => main.GetValue(n)), Is.EqualTo(new[] { "1", "2", "12", "0", "1", folder, "5" }));
            Assert.That(RunEntry(), Is.EqualTo(Application.ExecutablePath));
            var timer = Get<System.Windows.Forms.Timer>("tmrMain");
            Assert.That(timer.Enabled, Is.True);
            Assert.That(timer.Interval, Is.EqualTo(12 * 60000));
            Assert.That(form.Visible, Is.False);

            Click("tsmiSetting");
            // A zero interval turns the timer off, and unchecking auto start removes the run
            // entry.
            Get<NumericUpDown>("nudMinute").Value = 0;
            Get<CheckBox>("chkAutoStart").Checked = false;
            Get<Button>("btnOK").PerformClick();
            Assert.That(timer.Enabled, Is.False);
            Assert.That(RunEntry(), Is.Null);
        }

        [Test]
        public void About_MakesTheBalloonClickOpenTheAboutPageOnce()
        {
            Open();
            Click("tsmiAbout");
            // About sets lorvoto to "1", and the balloon click then resets it to "0".
            Assert.That(Get<string>("lorvoto"), Is.EqualTo("1"));
            Handle("ntiMain_BalloonTipClicked", EventArgs.Empty);
            Assert.That(Get<string>("lorvoto"), Is.EqualTo("0"));
        }

        [Test]
        public void Browse_PutsTheChosenFolderInThePath_AndKeepsThePathWhenCancelled()
        {
            Open();
            Click("tsmiSetting");
            string chosen = Directory.CreateDirectory(Path.Combine(Home, "chosen")).FullName;
            bool accept = false;
            // The dialog is modal: the timer ticks inside its loop, chooses the folder in its tree
            // and accepts, or cancels.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            // The tick looks for any open form that hosts a TreeView, taken here as the folder
            // dialog; until one appears, the timer keeps ticking.
            timer.Tick += (s, e) =>
            {
                var tree = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<TreeView>()).FirstOrDefault();
                if (tree == null)
                    return;
                timer.Stop();
                var dialog = tree.FindForm();
                // SelectedPath is set through reflection on the tree's own type, since TreeView
                // has no such member.
                if (accept)
                    tree.GetType().GetProperty("SelectedPath").SetValue(tree, chosen);
                (accept ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
            };

            timer.Start();
            // PerformClick blocks in the modal dialog until the tick closes it, so the assert runs
            // after the choice.
            Get<Button>("btnBrowser").PerformClick();
            // Cancelling keeps the saved folder.
            Assert.That(Get<TextBox>("txtPath").Text, Is.EqualTo(folder));

            accept = true;
            timer.Start();
            Get<Button>("btnBrowser").PerformClick();
            Assert.That(Get<TextBox>("txtPath").Text, Is.EqualTo(chosen));
        }

        [Test]
        public void Exit_FromTheTrayMenu_EndsTheProgramWithCodeZero()
        {
            // The icons of the forms that the other tests closed stay in trayer's panel, 1 pixel wide.
            Func<string> icons = () => Regex.Match(Run("xwininfo", "-tree -name panel"), @"\d+ child").Value;
            // The child count of the panel is taken before start, so a new tray icon shows up as a
            // changed count.
            string before = icons();
            // The built executable runs as its own process, so Program.Main and Application.Run
            // are exercised as well.
            var program = Process.Start(new ProcessStartInfo("mono", "bin/Release/Unsplash4Win.exe") { UseShellExecute = false });
            try
            {
                var end = DateTime.Now.AddSeconds(20);
                while (icons() == before && DateTime.Now < end)
                    Thread.Sleep(100);
                // A right click on the icon opens the tray menu; Up and Return pick its last item.
                Run("xdotool", string.Format("mousemove {0} 16 click 3 sleep 1 key Up Return", ScreenSize.Width - 12));
                // Exit must end the program within five seconds with exit code zero.
                Assert.That(program.WaitForExit(5000), Is.True, "still running");
                Assert.That(program.ExitCode, Is.EqualTo(0));
            }
            finally
            {
                // Killing a process that failed to exit keeps it from outliving the test run.
                if (!program.HasExited)
                    program.Kill();
            }
        }

        [Test]
        public void Refresh_WhenTheSourceFails_EndsWithoutWallpaper()
        {
            Open(api: "1");
            // Wallpaper is set to a marker, so an unchanged value shows that nothing was applied.
            using (var key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop", true))
                key.SetValue("Wallpaper", "before");
            // DefaultWebProxy is process-wide, so it is restored in finally even if the wait
            // fails.
            var proxy = WebRequest.DefaultWebProxy;
            // Nothing listens on port 1, so the redirect fails.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            Exception error;
            try
            {
                Click("tsmiRefresh");
                error = Wait("bgwSetWallpaper");
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }

            // A failed redirect leaves ourl as "error", and the worker ends without an exception,
            // a temp file or a wallpaper change.
            Assert.That(Get<string>("ourl"), Is.EqualTo("error"));
            Assert.That(error, Is.Null);
            Assert.That(Desktop("Wallpaper"), Is.EqualTo("before"));
            Assert.That(File.Exists(TempFile), Is.False);
        }

        [Test]
        public void Redirect_WithoutLocation_ReturnsNull_AndFailed_ReturnsError()
        {
            // A redirect answer without a Location gives null, while a request that fails gives
            // "error".
            Assert.That(CallStatic("NetCore", "HttpRedirect", "https://unsplash.it/10/10/", "random"), Is.Null);
            Assert.That(CallStatic("NetCore", "HttpRedirect", "https://source.unsplash.com/nowhere", ""), Is.EqualTo("error"));
        }

        [Test]
        public void Settings_FirstLoadGivesDefaults_NextLoadReadsWhatSaveWrote()
        {
            // Deleting the settings key and run entry, without error if they are missing, makes
            // Load fall back to its defaults.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Unsplash4Win", false);
            using (var run = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
                run.DeleteValue("Unsplash4Win", false);
            var args = new object[] { null };
            CallStatic("Setting", "Load", args);
            // The defaults are third-party, category 0, 15 minutes, start check on, no auto start,
            // HOME\Pictures\Unsplash and position 4.
            Assert.That(args[0], Is.EqualTo(new[] { "0", "0", "15", "1", "0", Home + @"\Pictures\Unsplash", "4" }));

            string[] saved = { "1", "6", "45", "0", "1", Path.Combine(Home, "elsewhere"), "2" };
            // With AutoStart "1", the first argument to Save becomes the run entry.
            CallStatic("Setting", "Save", "/opt/u4w.exe", saved);
            CallStatic("Setting", "Load", args);
            Assert.That(args[0], Is.EqualTo(saved));
            Assert.That(RunEntry(), Is.EqualTo("/opt/u4w.exe"));
        }
    }
}
