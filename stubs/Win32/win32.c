/* Plain stand-in of the operating system: the user32 and gdi32 functions the plug-in imports for its drop
   highlight (LayeredWindow.cs, Win32.cs) and the comctl32 ones of its drag image (DragImageAPIHelper), which Mono on
   Linux lacks. Each does nothing and answers success or a
   null handle. Mapped to by Mono's dllmap in PlotterAdapter.dll.config. */
void *GetActiveWindow(void) { return 0; }
void *SetActiveWindow(void *hWnd) { return 0; }
void *GetDC(void *hWnd) { return 0; }
int ReleaseDC(void *hWnd, void *hDC) { return 1; }
void *CreateCompatibleDC(void *hDC) { return 0; }
int DeleteDC(void *hdc) { return 1; }
void *SelectObject(void *hDC, void *hObject) { return 0; }
int DeleteObject(void *hObject) { return 1; }
int UpdateLayeredWindow(void *hwnd, void *hdcDst, void *pptDst, void *psize, void *hdcSrc, void *pprSrc, int crKey,
    void *pblend, int dwFlags) { return 1; }
int ImageList_BeginDrag(void *himlTrack, int iTrack, int dxHotspot, int dyHotspot) { return 1; }
int ImageList_DragEnter(void *hwndLock, int x, int y) { return 1; }
int ImageList_DragMove(int x, int y) { return 1; }
int ImageList_DragLeave(void *hwndLock) { return 1; }
void ImageList_EndDrag(void) { }
