/*
 * Growable character buffer whose Write calls chain and whose ToString returns only the filled
 * part.
 */
using System;
using System.Collections.Generic;

namespace TorviNex {
	public class CharArray {
		char[] _chars = new char[16];
		int _length;

		public CharArray Write(string text) {
			if (_length + text.Length > _chars.Length) {
				// Grows to double the capacity, or to exactly the needed size if doubling is too
				// small. For example, 10 of 16 slots used plus 40 more gives max(32, 50), which is
				// 50.
				Array.Resize(ref _chars, Math.Max(_chars.Length * 2, _length + text.Length));
			}
			text.CopyTo(0, _chars, _length, text.Length);
			_length += text.Length;
			return this;
		}

		public CharArray WriteReplaced(string text, Dictionary<string, string> replacements) {
			// Null replacements write the text unchanged.
			return Write(replacements != null ? Lang.Lang.ReplaceString(text, replacements) : text);
		}

		public override string ToString() {
			return new string(_chars, 0, _length);
		}
	}
}
