// Runs the host on the commands in the file named as the first argument, or on standard input,
// printing every line as it happens; stops at `quit` or when the game calls Application.Quit.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		Host host = new Host(null, Console.WriteLine);
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while (!host.Quit && (line = input.ReadLine()) != null) host.Do(line);
		return 0;
	}
}
