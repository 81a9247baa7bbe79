/* Stand-in for the Windows Simple MAPI library (mapi32.dll) that the error-report tool sends its
 * zip through. There is no mail system here: every send is answered MAPI_E_FAILURE, so the
 * tool takes its own fallback and shows the zip in the folder instead. */
#define MAPI_E_FAILURE 2

int MAPISendMail(void *session, void *hwnd, void *message, int flags, int reserved)
{
    (void)session; (void)hwnd; (void)message; (void)flags; (void)reserved;
    return MAPI_E_FAILURE;
}
