/*
 * Persists the app's options under HKCU\SOFTWARE\Unsplash4Win and mirrors the auto-start choice as
 * an entry in the current user's Run key. Load and Save exchange a seven-element string array with
 * fixed positions: API, category, refresh interval, startup check, auto-start, picture folder and
 * picture position.
 */
using Microsoft.Win32;

namespace Unsplash4Win
{
    internal class Setting
    {
        public static void Load(out string[] config)
        {
            //获取注册表
            var reg = Registry.CurrentUser;
            // CreateSubKey opens the key or creates it, so on a first run every read below falls
            // back to its default.
            var main = reg.CreateSubKey(@"SOFTWARE\Unsplash4Win");
            var autoStart = reg.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            //获取API及类型
            var api = main.GetValue("API", "0").ToString();

            var category = main.GetValue("Category", "0").ToString();
            var interval = main.GetValue("RefreshInterval", "15").ToString();
            var check = main.GetValue("StartCheck", "1").ToString();
            // Auto-start is read from the Run entry itself: a missing entry yields "0", and any
            // stored value, such as a program path, yields "1".
            var autoStartState = autoStart.GetValue("Unsplash4Win", "0").ToString() == "0" ? "0" : "1";
            var picSavePath = main.GetValue("PicSavePath", System.Environment.GetEnvironmentVariable("USERPROFILE") + @"\Pictures\Unsplash").ToString();
            var picPosition = main.GetValue("PicPosition", "4").ToString();

            autoStart.Close();
            main.Close();
            reg.Close();

            config = new[] { api, category, interval, check, autoStartState, picSavePath, picPosition };
        }

        public static void Save(string path, ref string[] config)
        {
            var reg = Registry.CurrentUser;
            var main = reg.CreateSubKey(@"SOFTWARE\Unsplash4Win");
            var autoStart = reg.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");

            main.SetValue("API", config[0]);
            main.SetValue("Category", config[1]);
            main.SetValue("RefreshInterval", config[2]);
            main.SetValue("StartCheck", config[3]);
            // This value is stored, but Load takes the auto-start state from the Run entry
            // instead.
            main.SetValue("AutoStart", config[4]);
            main.SetValue("PicSavePath", config[5]);
            main.SetValue("PicPosition", config[6]);

            // Only "0" and "1" change the Run key, and any other value leaves it as it is. The
            // delete is guarded because DeleteValue throws when the name is absent.
            switch (config[4])
            {
                case "0":
                    if (autoStart.GetValue("Unsplash4Win") != null)
                        autoStart.DeleteValue("Unsplash4Win");
                    break;

                case "1":
                    autoStart.SetValue("Unsplash4Win", path);
                    break;
            }
            autoStart.Close();
            main.Close();
            reg.Close();
        }
    }
}
