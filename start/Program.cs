// The program's start: Unity is the host and is not here, so this does the host's part and no more.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("start: no scene is built yet");
		return 0;
	}
}
