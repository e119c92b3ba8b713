/*
 * Holds keyed bindings and writes a template into a CharArray, swapping each [key] that has a
 * binding for that binding's text. Bindings are pooled: Clear resets each one and moves it to a
 * released list. GetBinding then reuses a released binding of the requested type before allocating
 * a new one.
 */
using System.Collections.Generic;

namespace TorviNex {
	public class CharReplacer {
		public interface IBinding {
			string Key { get; }
			void Reset();
			void WriteTo(CharArray charArray);
		}

		private sealed class IntBinding : IBinding {
			public string Key { get; set; }

			public void Reset() {
				Key = null;
				value = 0;
			}

			public void WriteTo(CharArray charArray) {
				// Formats using Lang.Lang.Culture rather than the thread's current culture.
				charArray.Write(value.ToString(Lang.Lang.Culture));
			}

			public int value;
		}

		readonly List<IBinding> _bindings = new List<IBinding>();
		readonly List<IBinding> _released = new List<IBinding>();

		public CharReplacer Bind(string key, int value) {
			var binding = GetBinding<IntBinding>();
			binding.Key = key;
			binding.value = value;
			AddBinding(binding);
			return this;
		}

		public T GetBinding<T>() where T : class, IBinding, new() {
			for (int i = 0; i < _released.Count; i++) {
				// Takes the first released binding of type T.
				if (_released[i] is T binding) {
					_released.RemoveAt(i);
					return binding;
				}
			}
			return new T();
		}

		public void AddBinding(IBinding binding) {
			_bindings.Add(binding);
		}

		public void Clear() {
			foreach (var binding in _bindings) {
				binding.Reset();
			}
			_released.AddRange(_bindings);
			_bindings.Clear();
		}

		public void WriteReplacedTo(CharArray str, string text) {
			int start = 0;
			int open;
			while ((open = text.IndexOf('[', start)) >= 0) {
				int close = text.IndexOf(']', open);
				if (close < 0) {
					// A '[' with no later ']' ends the scan, and the final Write copies the
					// remainder literally.
					break;
				}
				var key = text.Substring(open + 1, close - open - 1);
				// Find returns the earliest match, so if a key is bound twice, the first binding
				// wins.
				var binding = _bindings.Find(b => b.Key == key);
				if (binding != null) {
					str.Write(text.Substring(start, open - start));
					binding.WriteTo(str);
				} else {
					// An unbound key is written back with its brackets. For example, "a [x] b"
					// keeps "[x]".
					str.Write(text.Substring(start, close + 1 - start));
				}
				start = close + 1;
			}
			str.Write(text.Substring(start));
		}
	}
}
