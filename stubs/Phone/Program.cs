// The stand-in phone as a console program (host side): `dotnet run --project stubs/Phone --
// DATA_DIR` starts the app on a phone whose storage is DATA_DIR, then reads one command a line from
// standard input (see the README) until `quit` or the end of input. Standard output shows what the
// user sees outside the app; the app's own console log goes to standard error, as to logcat.
using System;
using System.IO;

namespace StandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Phone DATA_DIR");
                return 2;
            }
            var screen = Console.Out;
            Console.SetOut(Console.Error);
            var phone = Phone.Start(args[0], typeof(DalsaRio.App).Assembly, screen);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                phone.Execute(line);
            }
            phone.Quit();
            return 0;
        }
    }
}
