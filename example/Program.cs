using System;

// dotnet run --project example [-- SCENE]: launches at SCENE (default Loading), then runs the
// commands typed on standard input, one a line; prefs are kept in playerprefs.txt.
Host.Launch(args.Length > 0 ? args[0] : "Loading", "playerprefs.txt");
string line;
while ((line = Console.ReadLine()) != null)
{
    Host.Run(line);
}
Host.Quit();
