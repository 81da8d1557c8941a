/* Stand-in for the Windows desktop's user32 (FindWindow, SetWindowPos): it holds the player's one
   window, titled Ixdevia3D, which starts topmost, and prints its topmost state when that changes. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define PLAYER_WINDOW ((intptr_t)1)
#define HWND_TOPMOST ((intptr_t)-1)
#define HWND_NOTOPMOST ((intptr_t)-2)

static int topmost = 1;

intptr_t FindWindow(const char *className, const char *windowName)
{
    (void)className;
    return windowName != NULL && strcmp(windowName, "Ixdevia3D") == 0 ? PLAYER_WINDOW : 0;
}

int SetWindowPos(intptr_t window, intptr_t insertAfter, int x, int y, int cx, int cy, unsigned flags)
{
    (void)x; (void)y; (void)cx; (void)cy; (void)flags;
    if (window != PLAYER_WINDOW)
        return 0;
    if ((insertAfter == HWND_TOPMOST || insertAfter == HWND_NOTOPMOST) && topmost != (insertAfter == HWND_TOPMOST))
    {
        topmost = insertAfter == HWND_TOPMOST;
        printf("window Ixdevia3D: topmost %s\n", topmost ? "on" : "off");
        fflush(stdout);
    }
    return 1;
}
