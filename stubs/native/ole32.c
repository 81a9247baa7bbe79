/* Stand-in for ole32.dll (Windows COM runtime) under Mono: the class-object registration the
   viewer's out-of-process COM server does at start (ExeCOMServer). There is no COM runtime here,
   so registration hands out a cookie and succeeds; no client can reach the class object. */
#include <stdint.h>

#define S_OK 0

static uint32_t next_cookie = 0;

int CoRegisterClassObject(const void *rclsid, void *pUnk, uint32_t dwClsContext, uint32_t flags, uint32_t *lpdwRegister)
{
    if (lpdwRegister) *lpdwRegister = ++next_cookie;
    return S_OK;
}

int CoRevokeClassObject(uint32_t dwRegister)
{
    return S_OK;
}

int CoResumeClassObjects(void)
{
    return S_OK;
}
