/*
 * Runs CsCws2Fws and CsCws2Swf through their own entry points with the console captured.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace CsCws2Fws.Tests {
	public class ProgramTests : SwfFiles {
		/// <summary>
		/// Loads the named program's assembly, calls its entry point with args and returns what it
		/// printed, trimmed; the console is restored in finally so that a failing program does not
		/// leave it redirected for later tests.
		/// </summary>
		static string Run(string program, params string[] args) {
			var console = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try {
				Assembly.Load(program).EntryPoint.Invoke(null, new object[] { args });
			} finally {
				Console.SetOut(console);
			}
			return output.ToString().Trim();
		}

		[Fact]
		public void Cws2FwsWritesFwsAndSaysComplete() {
			var input = Write("in.cws", Cws());
			// The input is open in another reader, as in a program that shows it.
			using (File.Open(input, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				// Passes only if the program opens its input in a way that allows the read sharing
				// already granted here.
				Assert.Equal("Complete", Run("CsCws2Fws", input, Output));
			}
			Assert.Equal(Fws, File.ReadAllBytes(Output));
		}

		[Fact]
		public void Cws2FwsPrintsUsageAndNotices() {
			Assert.StartsWith("CsCws2Fws ", Run("CsCws2Fws", "in.cws"));
			var missing = Path.Combine(Folder, "missing.cws");
			Assert.Equal($"'{missing}' does not exists.", Run("CsCws2Fws", missing, Output));
			// An FWS file and a file too short for a header both get the same notice.
			foreach (var path in new[] { Write("in.swf", Fws), Write("short.cws", new byte[] { 67, 87 }) }) {
				Assert.Equal($"'{path}' is not cws file.", Run("CsCws2Fws", path, Output));
			}
			// None of these runs may create the output file.
			Assert.False(File.Exists(Output));
		}

		[Fact]
		public void Cws2SwfWritesFws() {
			Assert.StartsWith("CsCwf2Swf ", Run("CsCws2Swf", "in.cws"));
			// On success CsCws2Swf prints nothing, unlike CsCws2Fws.
			Assert.Equal("", Run("CsCws2Swf", Write("in.cws", Cws()), Output));
			Assert.Equal(Fws, File.ReadAllBytes(Output));
		}
	}
}
