// Stands in for the bGames server: runs it on localhost:3010, :3001 and :3002 until Ctrl+C.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

public static class BGamesProgram
{
    public static void Main(string[] args)
    {
        WebApplication app = BGamesServer.Start(args.Length > 0 ? args[0] : null);
        Console.WriteLine("bGames server listening on " + string.Join(", ", BGamesServer.Urls) + " (Ctrl+C stops it)");
        app.WaitForShutdown();
    }
}
