/* Stand-in for imm32.dll under Mono: a Windows without an input method, whose input contexts convert nothing. */
#include "win32stub.h"

/* A context reads alphanumeric (IME_CMODE_ALPHANUMERIC, 0) with no sentence mode (IME_SMODE_NONE, 0); without a
   context there is nothing to read and the call fails. */
EXPORT BOOL ImmGetConversionStatus(HANDLE himc, DWORD *conversion, DWORD *sentence)
{
    if (conversion) *conversion = 0;
    if (sentence) *sentence = 0;
    return himc != NULL;
}
