/*
 * The engine's rules that both programs rest on.
 */
using CsCws2FwsLib;
using System.Linq;
using Xunit;

namespace CsCws2Fws.Tests {
	public class EngineTests : SwfFiles {
		/// <summary>
		/// Subclass that makes the engine's ReadFile callable from the tests.
		/// </summary>
		class Reader : CsCws2FwsEngine {
			public byte[] Read(string path, long begin, int length) { return ReadFile(path, begin, length); }
		}

		[Fact]
		public void OutputDoesNotDependOnOverloadOrBufferSizes() {
			// Buffers of 1 and 3 bytes force many read and inflate passes, yet both overloads must
			// still give the exact FWS bytes.
			var engine = new CsCws2FwsEngine { inflate_buffer = 1, file_read_buffer = 3 };
			Assert.Equal(Fws, engine.Cws2Fws(Cws()));
			Assert.Equal(Fws, engine.Cws2Fws(Write("in.cws", Cws())));
		}

		[Fact]
		public void IsCwsMatchesTheSignatureExactly() {
			var engine = new CsCws2FwsEngine();
			Assert.True(engine.IsCws(Write("upper.cws", Cws())));
			// The same file with a lowercase signature is rejected, so the match is
			// case-sensitive.
			Assert.False(engine.IsCws(Write("lower.cws", Cws("cws"))));
			// Input shorter than the signature throws instead of returning false.
			Assert.Throws<ResourceNotCwsException>(() => engine.IsCws(new byte[] { 67, 87 }));
		}

		[Fact]
		public void ReadFileReadsOnlyTheGivenRange() {
			var path = Write("in.cws", Cws());
			Assert.Equal(Cws().Skip(4).Take(3), new Reader().Read(path, 4, 3));
			// A length of 0 reads from begin to the end of the file.
			Assert.Equal(Cws().Skip(4), new Reader().Read(path, 4, 0));
		}
	}
}
