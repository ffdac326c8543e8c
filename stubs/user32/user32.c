/*
 * Stand-in for the Win32 user32.dll functions that DevTool's SafeNativeMethods imports. Built on
 * Linux into the program's output folder as libuser32.so and reached through the dllmap in
 * DevTool.exe.config (non-Windows only). Mono's Windows Forms draws its own windows, so there is
 * no native window behind these handles: each call answers what lets the caller go on, changing
 * nothing.
 */
#include <stdint.h>

#define API __attribute__((visibility("default")))

/* Every SendMessage overload: the message is not handled, so 0 comes back and any struct passed
 * by reference is left as the caller filled it. */
API intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }

/* The placement is left as passed in (flags 0: restore to a normal window). */
API int GetWindowPlacement(intptr_t hwnd, void *placement) { return 1; }

API int LockWindowUpdate(intptr_t hwnd) { return 1; }

API int HideCaret(intptr_t hwnd) { return 1; }

API int GetScrollPos(intptr_t hwnd, int bar) { return 0; }

/* Returns the previous position, which is never kept. */
API int SetScrollPos(intptr_t hwnd, int bar, int pos, int redraw) { return 0; }

API int ShowScrollBar(intptr_t hwnd, int bar, int show) { return 1; }
