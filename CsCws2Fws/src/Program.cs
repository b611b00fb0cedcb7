/*
 * Checks that an input and an output path were given and that the input exists, then passes both
 * to CsCws2FwsEngine, printing usage, a missing-file notice, a not-CWS notice or "Complete".
 */
using CsCws2FwsLib;
using System;
using System.IO;

namespace CsCws2Fws
{
    class Program
    {
        static void Main(string[] args)
        {
            // Arguments beyond the first two are ignored.
            if (args.Length < 2)
            {
                Console.WriteLine("CsCws2Fws C:\\\\path\\to\\in.cws C:\\\\path\\to\\out.swf");
                return;
            }

            string CWS_PATH = args[0];
            string FWS_PATH = args[1];

            if (!File.Exists(CWS_PATH))
            {
                Console.WriteLine("'{0}' does not exists.", CWS_PATH);
                return;
            }

            try
            {
                new CsCws2FwsEngine().Cws2Fws(CWS_PATH, FWS_PATH);
                Console.WriteLine("Complete");
            }
            catch(ResourceNotCwsException)
            {
                Console.WriteLine("'{0}' is not cws file.", CWS_PATH);
            }
        }
    }
}
