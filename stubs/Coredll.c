/* Stand-in for Windows CE's Coredll (the phone's system library): only GetDeviceCaps, which
   answers the display's dots per inch from the X resource Xft.dpi, as Mono's drawing reads it. */
#include <stdlib.h>
#include <X11/Xlib.h>

#define LOGPIXELSX 88
#define LOGPIXELSY 90

int GetDeviceCaps(void *hdc, int index)
{
	Display *display;
	char *dpi;
	int answer = 96;

	if (index != LOGPIXELSX && index != LOGPIXELSY)
		return 0;
	display = XOpenDisplay(NULL);
	if (display == NULL)
		return answer;
	dpi = XGetDefault(display, "Xft", "dpi");
	if (dpi != NULL)
		answer = atoi(dpi);
	XCloseDisplay(display);
	return answer;
}
