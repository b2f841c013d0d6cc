/*
 * Static JSON logging hooks whose empty bodies discard every message.
 */
namespace JSON
{
	internal static class JSONLogger
	{
		public static void Log( string str )
		{
		}

		public static void Error( string str )
		{
		}
	}
}
