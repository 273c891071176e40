// The stand-in for the game's scores and events server: the console entry point.
using System;

namespace ScoresServer
{
	public static class Program
	{
		// Usage: ScoresServer [port] (default 0: a free one). Runs until stdin closes; each request is logged on stderr.
		public static void Main(string[] args)
		{
			Server server = new Server { Log = Console.Error };
			int port = server.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
			Console.WriteLine("listening on 127.0.0.1:" + port);
			while (Console.ReadLine() != null)
			{
			}
		}
	}
}
