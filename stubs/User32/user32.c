/*
 * Stand-in for Windows' user32.dll (see shared/DESIGN.md, 'Windows itself').
 * Mono finds no user32.dll on Linux; it probes for libuser32.so beside the calling assembly, which is
 * this library, built with gcc during the build (stubs/WinFormsCompat/WinFormsCompat.csproj).
 * Each function does plainly what it can here, so that the callers run as written.
 */
#include <stdint.h>
#include <stddef.h>

/* MB_GetString: the message-box button texts, indexed from 0 (OK) to 10 (Continue).
 * Mono marshals CharSet.Auto strings as UTF-8 on Linux, so the texts are plain C strings. */
static const char *const mb_strings[] = {
    "OK", "Cancel", "&Abort", "&Retry", "&Ignore", "&Yes", "&No", "&Close", "&Help", "&Try Again", "&Continue"
};

const char *MB_GetString(int32_t id)
{
    if (id < 0 || (size_t)id >= sizeof(mb_strings) / sizeof(mb_strings[0]))
        return NULL;
    return mb_strings[id];
}

/* SendMessage: there is no native control here to receive the message (Mono's WinForms controls are
 * managed). Queries get nothing back: a RECT that lParam points to is left as the caller filled it
 * (CustomTrackBarControl passes a zeroed one), and the result is 0. */
intptr_t SendMessage(void *hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

/* WindowFromPoint: the stand-in knows no native windows, so no window is under any point (NULL);
 * VideoViewMessageFilter then leaves the wheel message where it was sent. */
typedef struct { int32_t x, y; } POINT;

void *WindowFromPoint(POINT point)
{
    (void)point;
    return NULL;
}

/* SendMessageW: the wide-character entry point that the CsWin32 declarations (009's Windows/Win32) name;
 * it behaves as SendMessage above (GradientMapComboBox's CB_GETTOPINDEX query gets 0, the first item). */
intptr_t SendMessageW(void *hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    return SendMessage(hwnd, msg, wparam, lparam);
}

/* GetComboBoxInfo: Mono's combo boxes have no native list window, so the caller's COMBOBOXINFO is left
 * as it was filled (hwndList stays NULL, which GradientMapComboBox takes as "no list shown") and the call
 * reports failure. */
int32_t GetComboBoxInfo(void *hwnd, void *info)
{
    (void)hwnd; (void)info;
    return 0;
}

/* FlashWindowEx: there is no taskbar to flash here; it returns the window's earlier state, not active (0). */
int32_t FlashWindowEx(const void *info)
{
    (void)info;
    return 0;
}

/* IsIconic, ShowWindow, SetForegroundWindow: the stand-in knows no native windows of other programs, so
 * none is minimized (0), ShowWindow finds it was not visible (0) and bringing it forward is refused (0). */
int32_t IsIconic(void *hwnd)
{
    (void)hwnd;
    return 0;
}

int32_t ShowWindow(void *hwnd, int32_t cmd)
{
    (void)hwnd; (void)cmd;
    return 0;
}

int32_t SetForegroundWindow(void *hwnd)
{
    (void)hwnd;
    return 0;
}
