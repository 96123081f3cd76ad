// The start: the example host. It loads scene 0 and reads commands from standard input, one a line.
using System;

Host.Start();
Console.WriteLine(Host.Commands);
string line;
while ((line = Console.ReadLine()) != null)
{
	try
	{
		if (!Host.Do(line)) break;
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + e);
	}
}
