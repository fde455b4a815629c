/* Stand-in for Windows CE's CoreDll: only the two calls that Game makes. */

#define LOGPIXELSX 88

/* A 96 dpi display. */
int GetDeviceCaps(void *hdc, int index)
{
	return index == LOGPIXELSX ? 96 : 0;
}

/* The desktop has no phone idle timer to hold off. */
void SystemIdleTimerReset(void)
{
}
