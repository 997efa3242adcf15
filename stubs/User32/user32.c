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
