// The news service's part of the service stand-in: it comes with issue 8 (GetNews and its image).
static class News
{
	public static bool Handle(System.Net.HttpListenerContext ctx)
	{
		return false;
	}
}
