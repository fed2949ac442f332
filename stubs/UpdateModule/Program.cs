// Stand-in for UpdateModule.exe, the updater that is not part of this code. MainWindowModel.Checkver
// starts it from the program's folder with the server (method and host), the product code and the
// update file; it prints what it was asked to fetch and exits.
using System;

namespace UpdateModule
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: UpdateModule <method> <host> <product> <update file>");
                return 1;
            }
            Console.WriteLine("UpdateModule stand-in: would fetch " + args[0] + args[1] + args[3] + " for " + args[2] + ".");
            return 0;
        }
    }
}
