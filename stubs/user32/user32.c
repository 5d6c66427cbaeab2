/*
 * Stand-in for the Windows API library user32.dll, which Linux lacks.
 * AmazonItemListView.IsCreateImage (AmazonCheck) and ThumbnailView (PictureViewer) P/Invoke
 * GetKeyboardState; Mono finds this library as libuser32.dll.so in the calling assembly's folder.
 * It answers as Windows does when no key is held down: all 256 key states are 0.
 */
#include <string.h>

int GetKeyboardState(unsigned char *keys)
{
    memset(keys, 0, 256);
    return 1;
}
