// The stand-in for the game's scores and events server: the console entry point.
using System;
using System.Globalization;

namespace ScoresServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SCORES_SERVER_PORT");
			int port = 0;
			if (!string.IsNullOrEmpty(portText) && (!int.TryParse(portText, NumberStyles.Integer, CultureInfo.InvariantCulture, out port) || port < 0 || port > 65535))
			{
				Console.Error.WriteLine("bad port: " + portText);
				return 2;
			}

			Server server = new Server();
			server.Log = WriteLine;
			int bound;
			try
			{
				bound = server.Start(port);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + e.Message);
				return 1;
			}
			WriteLine("listening on 127.0.0.1:" + bound);

			// Runs until stdin closes (or the process is killed).
			try
			{
				while (Console.In.ReadLine() != null)
				{
				}
			}
			catch (Exception)
			{
			}
			server.Stop();
			return 0;
		}

		static readonly object outLock = new object();

		static void WriteLine(string line)
		{
			lock (outLock)
			{
				try
				{
					Console.Out.WriteLine(line);
					Console.Out.Flush();
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
