// The start: reads the player's input a line at a time and prints what the player would see and hear.
using System;
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var level = new Level();
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		level.Play(line);
	}
	catch (FormatException)
	{
		Console.WriteLine($"not understood: {line}");
		continue;
	}
	level.Print(Console.Out);
}
