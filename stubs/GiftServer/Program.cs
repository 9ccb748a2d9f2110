// Stand-in for the gift-code server: starts GiftCodeServer on 127.0.0.1 and runs until killed.
// Usage: dotnet run --project stubs/GiftServer -- <codes file> <port>
using System;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        int port;
        if (args.Length != 2 || !int.TryParse(args[1], out port) || port < 0 || port > 65535)
        {
            Console.Error.WriteLine("usage: GiftServer <codes file> <port>");
            return 2;
        }
        var server = new GiftCodeServer();
        server.Start(port, args[0]);
        Console.WriteLine("Gift-code server on http://127.0.0.1:" + server.Port + "/ (codes: " + args[0] + ")");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
