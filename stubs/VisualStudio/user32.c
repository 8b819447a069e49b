/* Part of the stand-in Visual Studio (not the real host): the few window calls of Windows'
   user32.dll that the add-in makes itself, for a system that has none. Each does nothing and
   answers as Windows does for a top-level window: no parent, no popup, success. */
void *GetParent(void *hwnd) { return 0; }
void *GetLastActivePopup(void *hwnd) { return hwnd; }
void *SetParent(void *child, void *parent) { return 0; }
void *SetForegroundWindow(void *hwnd) { return (void *)1; }
int ShowOwnedPopups(void *hwnd, int show) { return 1; }
int ShowWindowAsync(void *hwnd, int cmdShow) { return 1; }
