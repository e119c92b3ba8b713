/*
 * xUnit tests for Lang lookups, ReplaceString, CharReplacer bindings and the CharArray WriteLoc
 * overloads. Lang.Translator is static and shared, so every test that depends on it assigns it
 * first.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace TorviNex.Lang.Tests {
	public class LangTests {
		/// <summary>
		/// Unlike the example's translator, this one ignores replacements and returns the stored
		/// text as is.
		/// </summary>
		class Translator : Dictionary<string, string>, ITranslator {
			public string Tran(string id, Dictionary<string, string> replacements, string fallback) {
				return TryGetValue(id, out var text) ? text : fallback;
			}

			public bool HasTran(string id) {
				return ContainsKey(id);
			}

			public IEnumerable<string> GetKeys() {
				return Keys;
			}
		}

		static readonly Dictionary<string, string> Name = new Dictionary<string, string> { { "name", "Ada" } };

		[Fact]
		public void TranUsesTranslatorElseReplacedFallback() {
			Lang.Translator = new Translator { { "hi", "Hallo" } };
			Assert.Equal("Hallo", Lang.Tran("hi", "Hi"));
			Lang.Translator = null;
			// With no translator, the fallback itself is expected to get the replacements.
			Assert.Equal("Hi Ada", Lang.Tran("hi", Name, "Hi [name]"));
		}

		[Fact]
		public void HasTranAsksTranslator() {
			Lang.Translator = new Translator { { "hi", "Hallo" } };
			Assert.True(Lang.HasTran("hi"));
			Assert.False(Lang.HasTran("bye"));
			Lang.Translator = null;
			Assert.False(Lang.HasTran("hi"));
		}

		[Fact]
		public void ReplaceStringLeavesUnknownKeys() {
			Assert.Equal("Ada [x]", Lang.ReplaceString("[name] [x]", Name));
		}

		[Fact]
		public void WriteLocAppendsTranslation() {
			// Forty characters exceed CharArray's initial 16-slot buffer, so this also exercises
			// growth.
			var longText = new string('a', 40);
			Lang.Translator = new Translator { { "hi", longText } };
			Assert.Equal("> " + longText, new CharArray().Write("> ").WriteLoc("hi", "Hi").ToString());
			Lang.Translator = null;
			// With no translator and no fallback, nothing is expected to be appended.
			Assert.Equal("> ", new CharArray().Write("> ").WriteLoc("hi").ToString());
		}

		[Fact]
		public void WriteLocWithReplacerBindsInts() {
			Lang.Translator = new Translator { { "score", "[n] of [m] [x]" } };
			// "[x]" has no binding, so it stays literal.
			Assert.Equal("2 of 3 [x]", new CharArray().WriteLoc("score", new CharReplacer().Bind("n", 2).Bind("m", 3)).ToString());
		}

		[Fact]
		public void WriteLocWithDictionaryReplaces() {
			Lang.Translator = new Translator { { "hi", "Hallo [name]" } };
			Assert.Equal("Hallo Ada", new CharArray().WriteLoc("hi", Name).ToString());
		}

		/// <summary>
		/// The expected strings drop zero parts. For example, 190800 s is 172800 s (2 days) plus
		/// 18000 s (5 hours), giving "2d 5h". 2530 s is 42m 10s, and the cutoff flag drops the
		/// seconds. A negative span yields the "-" placeholder.
		/// </summary>
		[Theory]
		[InlineData(190800, false, "2d 5h")]
		[InlineData(172800, false, "2d")]
		[InlineData(5400, false, "1h 30m")]
		[InlineData(14400, false, "4h")]
		[InlineData(2530, true, "42m")]
		[InlineData(187, false, "3m 7s")]
		[InlineData(7, false, "7s")]
		[InlineData(-1, false, "-")]
		public void WriteLocWritesDuration(int seconds, bool cutoffSeconds, string expected) {
			Lang.Translator = null;
			Assert.Equal(expected, new CharArray().WriteLoc(TimeSpan.FromSeconds(seconds), "-", cutoffSeconds).ToString());
		}

		[Fact]
		public void BindTimeSpanWritesDurationAndReusesAfterClear() {
			Lang.Translator = null;
			var replacer = new CharReplacer().Bind("t", TimeSpan.FromMinutes(65));
			Assert.Equal("in 1h 5m", new CharArray().WriteLoc("x", replacer, "in [t]").ToString());
			// Clear empties the active bindings, so only the newly bound 7 s value is found for
			// [t].
			replacer.Clear();
			replacer.Bind("t", TimeSpan.FromSeconds(7));
			Assert.Equal("in 7s", new CharArray().WriteLoc("x", replacer, "in [t]").ToString());
		}
	}
}
