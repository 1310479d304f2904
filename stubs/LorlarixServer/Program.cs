// Stands in for the Lorlarix platform's server: starts LorlarixServer on a prefix until Enter or end of input.
using System;

namespace Lorlarix.Stub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            String prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8089/";
            using(LorlarixServer server = new LorlarixServer(AppDomain.CurrentDomain.BaseDirectory))
            {
                server.Start(prefix);
                Console.WriteLine("Lorlarix platform stand-in listening on " + prefix);
                if(Console.ReadLine() == null)
                {
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }
        }
    }
}
