/* Stand-in for kernel32's GetShortPathName on Linux, where no short names exist: like Windows on a
   volume without them, it gives back the long path unchanged. App.config maps kernel32.dll here. */
#include <string.h>

unsigned int GetShortPathName(const char *longPath, char *shortPath, unsigned int size)
{
    unsigned int length = strlen(longPath);
    if (length >= size)
        return length + 1;
    memcpy(shortPath, longPath, length + 1);
    return length;
}
