/*
 * Test base: builds the CWS input and the FWS output it must give, and keeps the files that a test
 * writes in a folder of its own, removed after the test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace CsCws2Fws.Tests {
	public abstract class SwfFiles : IDisposable {
		protected static readonly byte[] Body = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7 % 251)).ToArray();
		protected static readonly byte[] Fws = Header("FWS").Concat(Body).ToArray();
		protected readonly string Folder = Directory.CreateTempSubdirectory().FullName;
		protected string Output { get { return Path.Combine(Folder, "out.swf"); } }

		// Signature, version 10 and the length of the uncompressed file.
		static byte[] Header(string signature) {
			return Encoding.ASCII.GetBytes(signature).Concat(new byte[] { 10 }).Concat(BitConverter.GetBytes(8 + Body.Length)).ToArray();
		}

		protected static byte[] Cws(string signature = "CWS") {
			var ms = new MemoryStream();
			using (var zs = new ZLibStream(ms, CompressionLevel.Optimal)) {
				zs.Write(Body);
			}
			return Header(signature).Concat(ms.ToArray()).ToArray();
		}

		protected string Write(string name, byte[] data) {
			var path = Path.Combine(Folder, name);
			File.WriteAllBytes(path, data);
			return path;
		}

		public void Dispose() {
			Directory.Delete(Folder, true);
		}
	}
}
