/*
 * Stand-in for Windows' user32.dll: only PostThreadMessage, which CancelAutoplay calls. Nothing
 * here has a message queue, so it posts nothing and returns 0.
 */
int PostThreadMessage(int idThread, int msg, int wParam, int lParam)
{
	return 0;
}
