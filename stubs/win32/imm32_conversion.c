/* Stand-in for imm32.dll under Mono: a Windows without an input method, so no context has a conversion mode. */
#include "win32stub.h"

/* FALSE: there is no input context to read the conversion mode from. */
EXPORT BOOL ImmGetConversionStatus(HANDLE himc, DWORD *conversion, DWORD *sentence)
{
    (void)himc;
    if (conversion) *conversion = 0;
    if (sentence) *sentence = 0;
    return 0;
}
