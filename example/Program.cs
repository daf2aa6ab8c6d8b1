// Starts the game as Unity would: opens "menu", then plays the commands typed on standard input (see README.md).
using System;

public static class Program {
	public static void Main() {
		Print(Commands.Begin());
		string line;
		while ((line = Console.ReadLine()) != null) {
			var output = Commands.Run(line);
			if (output == null) break;
			Print(output);
		}
	}

	static void Print(System.Collections.Generic.List<string> lines) {
		foreach (var l in lines) Console.WriteLine(l);
	}
}
