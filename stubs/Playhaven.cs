// Stand-in for the Playhaven SDK, an ad service: a plain replacement that prints its start.
using System;

public static class Playhaven
{
    public static void init(string token, string secret) => Console.WriteLine("Playhaven: started with " + token);
}
