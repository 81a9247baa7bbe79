/* Stand-in for user32.dll under Mono: the window queries the viewer's manager makes on its
   components' window handles (CNetManager SendEvent/SendAll/EnableTabbedToolbars). The windows
   are Mono's own, so a handle is taken as a live, enabled window when it is not 0; enabling
   changes nothing and reports the window as previously enabled. */
#include <stdint.h>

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
