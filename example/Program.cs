// dotnet run --project example [-- --platform NAME --prefs FILE --seed N] < commands
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string platform = "WindowsPlayer", prefs = null;
		int seed = 0;
		// Arguments are read as name-value pairs; an unknown name skips its value, and a lone
		// trailing argument is ignored.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--platform") platform = args[i + 1];
			else if (args[i] == "--prefs") prefs = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		}
		Session session = new Session(platform, prefs, seed);
		Console.Write(session.Screen());
		string line;
		// Each input line is echoed, carried out, then followed by the new screen, until input
		// ends.
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			session.Do(line);
			Console.Write(session.Screen());
		}
		return 0;
	}
}
