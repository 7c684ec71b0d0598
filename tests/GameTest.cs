/*
 * Base class for the game tests. The constructor points Console.Out at a StringWriter, so
 * everything the game prints is kept. Play restarts a scene and reseeds Random, Run returns only
 * the text its own commands add, and Dispose stops any bGames server that StartServer began and
 * gives the console back. Console.Out is process-wide, so the assembly attribute keeps tests from
 * running at once.
 */
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game through the start, as a player would, and keeps what it prints.
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    WebApplication server;

    protected GameTest() => Console.SetOut(output);

    protected string Output => output.ToString();

    protected string Play(string scene, params string[] commands)
    {
        Game.Start(scene);
        // The seed is set after Game.Start, so random draws made during the first frames of the
        // commands are the ones that repeat from run to run.
        UnityEngine.Random.InitState(1);
        return Run(commands);
    }

    protected string Run(params string[] commands)
    {
        // Everything printed earlier, including what Game.Start wrote, lies before this offset and
        // stays out of the returned text.
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Game.Run(command);
        return output.ToString().Substring(from);
    }

    protected void StartServer() => server = BGamesServer.Start();

    protected void StopServer()
    {
        server?.DisposeAsync().AsTask().GetAwaiter().GetResult();
        server = null;
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public void Dispose()
    {
        StopServer();
        Console.SetOut(console);
    }
}
