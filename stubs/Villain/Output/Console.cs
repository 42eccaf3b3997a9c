// Stand-in for the maker's Villain framework: its console output, on System.Console.
using System;

namespace Villain.Output
{
	public static class Console
	{
		public static string Title
		{
			set { System.Console.Title = value; }
		}

		public static void WriteLine( string text, ConsoleColor color )
		{
			System.Console.ForegroundColor = color;
			System.Console.WriteLine( text );
			System.Console.ResetColor();
		}

		public static string ReadLine()
		{
			return System.Console.ReadLine();
		}
	}
}
