/* Stand-in for the Windows User32.dll window calls that CYNEVIK.Libacad.AutoCADController makes before it sends
   -INSERT to AutoCAD. There is no Windows desktop here: both calls report success and do nothing. */
int SetForegroundWindow(void *hWnd) { return 1; }
int ShowWindowAsync(void *hWnd, int cmdShow) { return 1; }
