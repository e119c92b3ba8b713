/*
 * Static front door for translation that forwards lookups to a pluggable ITranslator. When no
 * translator is set, the fallback text is returned with any [key] placeholders filled from the
 * dictionary. The id is then ignored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TorviNex.Lang {
	public interface ITranslator {
		string Tran(string id, Dictionary<string, string> replacements, string fallback);
		bool HasTran(string id);
		IEnumerable<string> GetKeys();
	}
	
	public static class Lang {
		public static bool HasTran(string id) {
			// Reports false whenever no translator is set.
			return Translator != null && Translator.HasTran(id);
		}

		public static string Tran(string id, string fallback = null) {
			return Tran(id, null, fallback);
		}
		
		public static string Tran(string id, Dictionary<string, string> replacements, string fallback = null) {
			if (Translator == null) {
				return replacements != null ? ReplaceString(fallback, replacements) : fallback;
			}

			return Translator.Tran(id, replacements, fallback);
		}
		
		/// <summary>
		/// Each "[key]" is replaced by its value in dictionary order, so "[n] items" with n = 3
		/// gives "3 items"; replacements must not be null.
		/// </summary>
		public static string ReplaceString(string text, Dictionary<string, string> replacements) {
			if (text == null) {
				return null;
			}
			string result = text;
			foreach (var pair in replacements) {
				result = result.Replace("[" + pair.Key + "]", pair.Value);
			}
			return result;
		}

		public static ITranslator Translator;
		/// <summary>
		/// Captured once when the class is first used, not re-read from the current thread.
		/// </summary>
		public static CultureInfo Culture = System.Globalization.CultureInfo.CurrentCulture;
	}
}
