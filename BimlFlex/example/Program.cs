using System;
using System.Threading;
using Serilog;

/// <summary>
/// Does what Azure's host does with the worker role: OnStart, then Run on its own thread, then
/// OnStop when Enter is pressed. The role's endpoint "HttpEndpoint" is the setting
/// Endpoint.HttpEndpoint of App.config.
/// </summary>
internal static class Program
{
    private static void Main()
    {
        Log.Logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
        var role = new CT.WorkerRole();
        if (!role.OnStart())
            return;
        var run = new Thread(role.Run);
        run.Start();
        Console.ReadLine();
        role.OnStop();
        run.Join();
    }
}
