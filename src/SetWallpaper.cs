/*
 * Sets the desktop wallpaper by writing the style, tiling flag and image path under the current
 * user's Control Panel\Desktop key, then calling SystemParametersInfo so Windows applies the
 * image.
 */
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Unsplash4Win
{
    internal class SetWallpaper
    {
        public enum Style
        {
            /// <summary>
            /// Every value except Tile is written directly as WallpaperStyle; Tile is a marker that
            /// is handled separately.
            /// </summary>
            Tile = -1, Center = 0, Stretch = 2, Fill = 10, Fit = 6, Span = 22
        }

        private const int SPI_SETDESKWALLPAPER = 20;

        private const int SPIF_UPDATEINIFILE = 0x1;

        private const int SPIF_SENDWININICHANGE = 0x2;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SystemParametersInfo(
            int uAction,
            int uParam,
            string lpvParam,
            int fuWinIni
        );

        public static string SetWP(Style style, string path)
        {
            var key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop", true);
            // Tiling is expressed as WallpaperStyle 0 plus TileWallpaper 1, so the -1 value is
            // never written to the registry.
            if (style == Style.Tile)
            {
                key.SetValue(@"WallpaperStyle", 0.ToString());
                key.SetValue(@"TileWallpaper", 1.ToString());
            }
            else
            {
                key.SetValue(@"WallpaperStyle", ((int)style).ToString());
                key.SetValue(@"TileWallpaper", 0.ToString());
            }
            key.SetValue("Wallpaper", path);
            key.Close();
            // The update and broadcast flags persist the change and notify running windows.
            SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, path, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
            return path;
        }
    }
}
