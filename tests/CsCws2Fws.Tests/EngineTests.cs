/*
 * The engine's rules that both programs rest on.
 */
using CsCws2FwsLib;
using Xunit;

namespace CsCws2Fws.Tests {
	public class EngineTests : SwfFiles {
		[Fact]
		public void OutputDoesNotDependOnOverloadOrBufferSizes() {
			var engine = new CsCws2FwsEngine { inflate_buffer = 1, file_read_buffer = 3 };
			Assert.Equal(Fws, engine.Cws2Fws(Cws()));
			Assert.Equal(Fws, engine.Cws2Fws(Write("in.cws", Cws())));
		}

		[Fact]
		public void IsCwsMatchesTheSignatureExactly() {
			var engine = new CsCws2FwsEngine();
			Assert.True(engine.IsCws(Write("upper.cws", Cws())));
			Assert.False(engine.IsCws(Write("lower.cws", Cws("cws"))));
			Assert.Throws<ResourceNotCwsException>(() => engine.IsCws(new byte[] { 67, 87 }));
		}
	}
}
