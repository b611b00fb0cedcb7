/*
 * Takes the first two command-line arguments as input and output paths and passes them, in that
 * order, to SimpleSample.test.
 */
using System;
 
namespace CsCws2Swf
{
    class Program
    {
        static void Main(string [] args)
        {
            // Any arguments after the second are ignored.
            if (args.Length < 2) {
                Console.WriteLine("CsCwf2Swf C:\\\\path\\to\\in.cwf C:\\\\path\\to\\out.swf");
                return;
            }
            String inFile = args[0];
            String outFile = args[1];
            CsCws2SwfLib.SimpleSample.test(inFile, outFile);
        }
    }
}
