// Does Unity's part: opens a scene, reads one command a line, runs frames and prints what they log
// and what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

const string Commands = "commands: tap PATH | key escape | wait SECONDS | show [PATH] | quit";
Scenes.Register();
try
{
    // Host.Start throws ArgumentException for a scene name that was never registered, so an
    // unknown first argument prints the message and ends with exit code 1; with no argument the
    // player opens Home.
    Host.Start(args.Length > 0 ? args[0] : "Home");
}
catch (ArgumentException e)
{
    Console.WriteLine(e.Message);
    return 1;
}
// One frame runs before the first print so that each new behaviour's Start has run and the screen
// shows what Start set up.
Host.Frame();
PrintLog();
Console.Write(Host.Screen());
Console.WriteLine(Commands);

string line;
while ((line = Console.ReadLine()) != null)
{
    // The split makes at most two parts, so a path with spaces stays whole: "tap Canvas/World 2"
    // gives command "tap" and argument "Canvas/World 2".
    var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    var command = words.Length > 0 ? words[0] : "";
    var argument = words.Length > 1 ? words[1].Trim() : null;
    if (command == "quit") break;
    if (command == "tap" && argument != null)
    {
        // Tap gives null when nothing at that spot has a Button or a click handler, or when the
        // Button there is not interactable.
        if (Host.Tap(argument) is null) Console.WriteLine("tap " + argument + ": nothing took it");
    }
    else if (command == "key" && argument == "escape") Host.Press(KeyCode.Escape);
    else if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Host.Wait(seconds);
    else if (command == "show") Host.Frame();
    else
    {
        Console.WriteLine(Commands);
        // An unknown command runs no frame, so there is no new log to print.
        continue;
    }
    PrintLog();
    // Show with no path passes null, which prints every root.
    if (command == "show") Console.Write(Host.Screen(argument));
}
return 0;

static void PrintLog()
{
    foreach (var entry in Host.Log) Console.WriteLine("log: " + entry);
    // Clearing the log after printing means each entry is printed only once.
    Host.Log.Clear();
}
