/*
 * Stand-in for user32.dll, which Linux doesn't have: the three calls the app makes.
 * Built into libuser32.so beside the exe, where Mono finds it for "user32.dll".
 * Dragging the header (ReleaseCapture, SendMessage) does nothing; SystemParametersInfo
 * writes the wallpaper path it is given on standard output, where a run can read it.
 */
#include <stdio.h>

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hWnd, int msg, int wParam, int lParam)
{
    return 0;
}

int SystemParametersInfo(int uAction, int uParam, const char *lpvParam, int fuWinIni)
{
    printf("SystemParametersInfo %d %s\n", uAction, lpvParam ? lpvParam : "");
    fflush(stdout);
    return 1;
}
