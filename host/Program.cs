using System;
using proBrain2048.Host;

// Starts the game as Unity would, then reads one typed command a line until the input ends.
GameHost host = new GameHost(Console.Out);
host.Build();
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    host.Run(line);
}
