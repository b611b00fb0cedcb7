/*
 * Turns a compressed SWF byte image into an uncompressed one. The path-based overloads run
 * ReadCws, which loads the whole file through ReadFile and rejects it unless IsCws sees the "CWS"
 * signature. The byte overload then inflates everything after the header and restores that header,
 * and the two-path overload passes the result to WriteFile. The two buffer-size properties set the
 * chunk sizes of the inflate loop and the file-read loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ComponentAce.Compression.Libs.zlib;

namespace CsCws2FwsLib {
	/// <summary>
	/// This is Exception-Class on doing while CwsHeader not "CWS" assigned.
	/// </summary>
	public class ResourceNotCwsException : Exception {
		public ResourceNotCwsException() : base() { }
	}

	/// <summary>
	/// Converts a compressed SWF file("cws") to an uncompressed SWF file("fws").
	/// </summary>
	public class CsCws2FwsEngine {
		#region Constant

		/// <summary>
		/// 圧縮フォーマットのヘッダサイズ[既定値(8バイト)]
		/// </summary>
		private const int SIZE_CWS_HEADER = 8;

		#endregion

		/// <summary>
		/// Sets the length of the chunk array used while inflating. It changes only how many loop
		/// passes run, not the output.
		/// </summary>
		protected int _inflate_buffer = 255;
		public int inflate_buffer { get { return _inflate_buffer; } set { _inflate_buffer = value; } }

		protected int _file_read_buffer = 2048;
		public int file_read_buffer { get { return _file_read_buffer; } set { _file_read_buffer = value; } }

		public void Cws2Fws(string argInFilePath, string argOutFilePath) {
			WriteFile(
				Cws2Fws(argInFilePath),
				argOutFilePath
			);
		}

		public byte[] Cws2Fws(string argInFilePath) {
			return Cws2Fws(ReadCws(argInFilePath));
		}

		/// <summary>
		/// The signature is not checked here, only on the file path. Input shorter than eight bytes
		/// makes GetRange throw.
		/// </summary>
		public byte[] Cws2Fws(byte[] source) {
			var src = new List<byte>(source);
			var header = src.GetRange(0, SIZE_CWS_HEADER).ToArray();
			var body   = src.GetRange(SIZE_CWS_HEADER, src.Count - SIZE_CWS_HEADER).ToArray();
			var ms     = new MemoryStream(body);
			var zis    = new ZInputStream(ms);
			var buf    = new List<byte>();
			var b      = new byte[inflate_buffer];
			int zb     = 0;
			while (true) {
				// Inflate
				zb = zis.read(b, 0, b.Length);
				// A read count of zero or less means the inflated data is used up.
				if (zb <= 0) break;
				for (int i = 0; i < zb; ++i) {
					buf.Add(b[i]);
				}
			}
			// StreamDump
			body     = buf.ToArray();
			// Only the first byte changes, so "CWS" becomes "FWS". The other seven header bytes,
			// including the stored length, are copied unchanged.
			header[0] = Convert.ToByte('F');
			buf.Clear();
			buf.AddRange(header);
			buf.AddRange(body);
			return buf.ToArray();
		}

		/// <summary>
		/// Is the specified file(Cws)? (When is not CWS, ResourceNotCwsException)
		/// </summary>
		/// <param name="argInFilePath">Argument in file path.</param>
		protected byte[] ReadCws(string argInFilePath) {
			var buf = ReadFile(argInFilePath);
			if (!IsCws(buf)) throw new ResourceNotCwsException();
			return buf;
		}

		/// <summary>
		/// Reads the file.
		/// </summary>
		/// <param name="argInFilePath">Argument in file path.</param>
		protected byte[] ReadFile(string argInFilePath){
			return ReadFile(argInFilePath, 0);
		}
		
		/// <summary>
		/// Reads the file.
		/// </summary>
		/// <param name="argInFilePath">Argument in file path.</param>
		protected byte[] ReadFile(string argInFilePath, int argBegin){
			return ReadFile(argInFilePath, argBegin, 0);
		}
		
		/// <summary>
		/// Reads the file.
		/// </summary>
		/// <param name="argInFilePath">Argument in file path.</param>
		protected byte[] ReadFile(string argInFilePath, long argBegin, int argLength){
			var List = new List<byte>();
			
			// FileMode.Open throws if the file does not exist.
			using (var fs = File.Open(argInFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				if (argLength == 0) {
					// A length of zero means "to end of file". For example, a 100-byte file read
					// from offset 0 gives a length of 100.
					argLength = (int)(fs.Length - argBegin);
				}
				// The range must fit in the file. For example, begin 90 with length 20 on a
				// 100-byte file throws.
				if (argBegin < 0 || fs.Length < argBegin || fs.Length < argBegin+argLength)
					throw new ArgumentOutOfRangeException("argBegin, argLength", fs.Length, "File Size is Exception Parameter of \"actual value(type is long)\".");
					
				var buf = new byte[file_read_buffer];
				var rb = 0;
				var br = new BinaryReader(fs);
				fs.Seek(argBegin, SeekOrigin.Begin);
				
				try {
					while (true) {
						rb = br.Read(buf, 0, Math.Min(buf.Length, argLength - List.Count));
						if (rb <= 0) break;
						for (int i = 0; i < rb; ++i) {
							List.Add(buf[i]);
						}
					}
				}finally {
					br.Close();
				}
			}
			return List.ToArray();
		}

		/// <summary>
		/// Writes the file.
		/// </summary>
		/// <param name="argOutFilePath">Argument out file path.</param>
		protected void WriteFile(byte[] source, string argOutFilePath) {
			// FileMode.Create replaces any existing file at the output path.
			using (var fs = File.Open(argOutFilePath, FileMode.Create)) {
				var bw = new BinaryWriter(fs);
				try {
					bw.Write(source);
				}finally {
					bw.Close();
				}
			}
		}

		/// <summary>
		/// Is the specified file(Cws)?
		/// </summary>
		/// <param name="argInFilePath">Argument in file path.</param>
		public bool IsCws(string argInFilePath) {
			return IsCws(ReadFile(argInFilePath, 0, 3));
		}


		/// <summary>
		/// Is the specified data(Cws)? (When shorter than 3 bytes, ResourceNotCwsException)
		/// </summary>
		/// <param name="source">Source data.</param>
		public bool IsCws(byte[] source) {
			// Short input throws instead of returning false, so callers must handle the exception.
			if (source.Length < 3)
				throw new ResourceNotCwsException();

			var cws = new char[3];
			for (int i = 0; i < 3; ++i) {
				cws[i] = Convert.ToChar(source[i]);
			}

			// The comparison is case-sensitive, so "cws" returns false.
			return new string(cws) == "CWS";
		}
	}
}
