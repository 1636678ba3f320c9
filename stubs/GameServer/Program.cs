// Stand-in for the game's server, as a console program: GameServer.exe <port> (0 or none: a free port).
// Listens on 127.0.0.1 only and prints one line per request: the method and the kind of reply.
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		var server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 0) { Log = Console.WriteLine };
		server.Start();
		Console.WriteLine("listening on " + server.Url);
		Thread.Sleep(Timeout.Infinite);
	}
}
