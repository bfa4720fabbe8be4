// The start: `web` as the first argument makes a web build, the second is the id.net app id. It opens the
// Garage, then reads one command a line from standard input and prints the screen after each.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Scene scene = Scene.build(args.Length > 0 && args[0] == "web", args.Length > 1 ? args[1] : "");
		Console.Write(scene.print());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			scene.run(line);
			Console.Write(scene.print());
		}
	}
}
