// Stand-in for the game that the installer downloads and starts: it only says that it started, and from where.
// stubs/serve builds it with mcs into the served folder.
using System;

internal static class PrilafenGame
{
    private static void Main()
    {
        Console.WriteLine("PrilafenGame started from " + typeof(PrilafenGame).Assembly.Location);
    }
}
