// Stand-in for the date-and-time web service that the mystery box code asks
// (http://time.example/datetime.php and the like): run as `TimeServer PORT`, it answers on
// 127.0.0.1:PORT until it is killed.
using System;
using System.Threading;

internal static class Program
{
    static int Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port) || port < 0 || port > 65535)
        {
            Console.Error.WriteLine("usage: TimeServer PORT   (0 picks a free port)");
            return 2;
        }

        int listening = TimeServer.Start(port);
        Console.WriteLine("TimeServer listening on 127.0.0.1:" + listening);
        Console.Out.Flush();
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
