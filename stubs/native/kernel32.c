/* Stand-in for kernel32.dll under Mono: the thread id the viewer's COM server records at start
   (ExeCOMServer), and the file identity the licensing layer asks for (no such information here:
   the call fails, as Windows does for a handle it cannot query). */
#include <stdint.h>
#include <sys/syscall.h>
#include <unistd.h>

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}

int GetFileInformationByHandle(void *hFile, void *lpFileInformation)
{
    return 0;
}
