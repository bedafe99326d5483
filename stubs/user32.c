/* Stand-in for the Windows desktop (user32.dll and gdi32.dll) under Mono on X11: the screen
 * device context is the X display, and setting the wallpaper reports the path and flags on
 * stderr. Built by stubs/start; Unsplash4Win.exe.config maps both DLLs to it. */
#include <stdio.h>
#include <X11/Xlib.h>

void *GetDC(void *hwnd)
{
    return XOpenDisplay(NULL);
}

int ReleaseDC(void *hwnd, void *hdc)
{
    if (hdc)
        XCloseDisplay(hdc);
    return 1;
}

/* 118 and 117 are DESKTOPHORZRES and DESKTOPVERTRES: the screen's width and height. */
int GetDeviceCaps(void *hdc, int index)
{
    Display *display = hdc;
    if (!display)
        return 0;
    if (index == 118)
        return DisplayWidth(display, DefaultScreen(display));
    if (index == 117)
        return DisplayHeight(display, DefaultScreen(display));
    return 0;
}

int SystemParametersInfo(int action, int param, const char *value, int flags)
{
    if (action != 20) /* SPI_SETDESKWALLPAPER */
        return 0;
    fprintf(stderr, "SystemParametersInfo: wallpaper %s flags %d\n", value, flags);
    return 1;
}
