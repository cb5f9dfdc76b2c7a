/* Stand-in (not the real thing) for the few Win32 imports the program
 * reaches from winmm.dll and user32.dll, for running under Mono on Linux.
 * Mono maps those DLL names to libwin32stub.so by dllmap.
 * Build: gcc -shared -fPIC -o libwin32stub.so win32stub.c */
#include <stdint.h>

/* Wave-out volume as a device keeps it: last value set, initially full. */
static uint32_t wave_volume = 0xFFFFFFFFu;

int waveOutGetVolume(void *hwo, uint32_t *dwVolume)
{
    (void)hwo;
    if (dwVolume)
        *dwVolume = wave_volume;
    return 0; /* MMSYSERR_NOERROR */
}

int waveOutSetVolume(void *hwo, uint32_t dwVolume)
{
    (void)hwo;
    wave_volume = dwVolume;
    return 0; /* MMSYSERR_NOERROR */
}

/* Window dragging: nothing to do here. The last argument is pointer-sized
 * so one function serves both the IntPtr and int lParam declarations. */
int SendMessage(void *hWnd, int Msg, int wParam, intptr_t lParam)
{
    (void)hWnd; (void)Msg; (void)wParam; (void)lParam;
    return 0;
}

int ReleaseCapture(void)
{
    return 1;
}
