/*
 * The entry that CsCws2Swf calls: converts the CWS file at inFile to an FWS file at outFile
 * through CsCws2FwsEngine.
 */
namespace CsCws2SwfLib {
	public class SimpleSample {
		public static void test(string inFile, string outFile) {
			new CsCws2FwsLib.CsCws2FwsEngine().Cws2Fws(inFile, outFile);
		}
	}
}
