/* Stand-in for user32.dll under Mono: the window queries the viewer's manager makes on its
   components' window handles (CNetManager SendEvent/SendAll/EnableTabbedToolbars). The windows
   are Mono's own, so a handle is taken as a live, enabled window when it is not 0; enabling
   changes nothing and reports the window as previously enabled; bringing one to the foreground
   (the waiting window hands the focus back on closing) changes nothing and succeeds. A message
   box has no screen here: its caption and text go to standard error and it answers with its
   default button. */
#include <stdint.h>
#include <stdio.h>

int IsWindow(void *hWnd)
{
    return hWnd != 0;
}

int IsWindowEnabled(void *hWnd)
{
    return hWnd != 0;
}

int EnableWindow(void *hWnd, int bEnable)
{
    return 0;
}

int SetForegroundWindow(void *hWnd)
{
    return hWnd != 0;
}

/* Writes a UTF-16 string as UTF-8. */
static void put_utf16(const uint16_t *s)
{
    for (; s && *s; s++)
    {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) fputc(c, stderr);
        else if (c < 0x800) fprintf(stderr, "%c%c", 0xC0 | c >> 6, 0x80 | (c & 0x3F));
        else if (c < 0x10000) fprintf(stderr, "%c%c%c", 0xE0 | c >> 12, 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
        else fprintf(stderr, "%c%c%c%c", 0xF0 | c >> 18, 0x80 | (c >> 12 & 0x3F), 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
    }
}

/* The buttons of each MB_* button set (type & 0xF) as Windows' IDOK, IDCANCEL, ... values; the
   default button is chosen by MB_DEFBUTTON2/3 (type bits 8-11). */
int MessageBoxW(void *hWnd, const uint16_t *text, const uint16_t *caption, uint32_t type)
{
    static const int buttons[7][3] = { {1, 1, 1}, {1, 2, 2}, {3, 4, 5}, {6, 7, 2}, {6, 7, 7}, {4, 2, 2}, {2, 10, 11} };
    uint32_t set = type & 0xF, def = (type >> 8) & 0xF;
    fputs("MessageBox: ", stderr);
    put_utf16(caption);
    fputs(": ", stderr);
    put_utf16(text);
    fputc('\n', stderr);
    fflush(stderr);
    return buttons[set < 7 ? set : 0][def < 3 ? def : 0];
}
