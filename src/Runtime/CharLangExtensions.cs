/*
 * Extension methods that look up localized text by id through Lang.Tran and write it into a
 * CharArray, either as is or with its bracketed placeholders filled from a CharReplacer or a
 * dictionary. When no translation or fallback is found, the CharArray is left unchanged. The
 * TimeSpan overload turns a duration into the two largest nonzero units, using a per-thread shared
 * replacer for the numbers. TimeSpanBinding lets a CharReplacer render a TimeSpan placeholder
 * through that same overload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TorviNex.Lang {
	public static class CharArrayLangExtensions {
		public static CharArray WriteLoc(this CharArray str, string id, string fallback = null) {
			var translated = Lang.Tran(id, fallback);
			if (translated != null) {
				str.Write(translated);
			}

			return str;
		}

		/// <summary>
		/// Nothing is written when the replacer is null, even if a translation exists.
		/// </summary>
		public static CharArray WriteLoc(this CharArray str, string id, CharReplacer replacements, string fallback = null) {
			var translated = Lang.Tran(id, fallback);
			if (translated != null && replacements != null) {
				replacements.WriteReplacedTo(str, translated);	
			}
			return str;
		}
		
		public static CharArray WriteLoc(this CharArray str, string id, Dictionary<string, string> replacements, string fallback = null) {
			var translated = Lang.Tran(id, fallback);
			if (translated != null) {
				str.WriteReplaced(translated, replacements);
			}
			return str;
		}
		
		public static CharArray WriteLoc(this CharArray str, TimeSpan timespan, string fallbackString = "", bool cutoffSeconds = false) {
			// A negative span writes only the fallback; passing a null fallback lets negative
			// component values be formatted instead.
			if(fallbackString != null && timespan.TotalMilliseconds < 0) {
				str.Write(fallbackString);
				return str;
			}
			
			var replacer = GetTempReplacer();

			int days = timespan.Days;
			int hours = timespan.Hours;
			
			// Days take precedence and minutes are dropped, so 1 day 3 hours 20 minutes writes "1d
			// 3h" with the default text.
			if (days > 0) {
				if (hours > 0) {
					replacer.Bind("day", days);
					replacer.Bind("hour", hours);
					str.WriteLoc("day-hour", replacer, "[day]d [hour]h");	
				} else {
					replacer.Bind("day", days);
					str.WriteLoc("day", replacer, "[day]d");	
				}

				replacer.Clear();
				return str;
			}
			
			// Hours here is the 0–23 component, so 90 minutes gives hours 1 and minutes 30,
			// written as "1h 30m".
			int minutes = timespan.Minutes;
			if (hours > 0) {
				if (minutes > 0) {
					replacer.Bind("hour", hours);
					replacer.Bind("minute", minutes);
					str.WriteLoc("hour-minute", replacer, "[hour]h [minute]m");		
				} else {
					replacer.Bind("hour", hours);
					str.WriteLoc("hour", replacer, "[hour]h");		
				}

				replacer.Clear();
				return str;
			}

			// With cutoffSeconds set, anything under an hour shows only minutes, so 45 seconds
			// writes "0m".
			if (cutoffSeconds) {
				replacer.Bind("minute", minutes);
				str.WriteLoc("minute", replacer, "[minute]m");	
				replacer.Clear();
				return str;
			}

			int seconds = timespan.Seconds;
			if (minutes > 0) {
				replacer.Bind("minute", minutes);
				replacer.Bind("second", seconds);
				str.WriteLoc("minute-second", replacer, "[minute]m [second]s");		
			} else {
				replacer.Bind("second", seconds);
				str.WriteLoc("second", replacer, "[second]s");		
			}

			replacer.Clear();
			return str;
		}
		
		/// <summary>
		/// ThreadStatic gives each thread its own replacer, so it is created lazily rather than by
		/// an initializer that would run on one thread only.
		/// </summary>
		[ThreadStatic] static CharReplacer _shared;
		
		static CharReplacer GetTempReplacer() {
			if (_shared == null) {
				_shared = new CharReplacer();
			} else {
				_shared.Clear();
			}
			return _shared;
		}
	}

	public static class CharReplacerLangExtensions {
		private sealed class TimeSpanBinding : CharReplacer.IBinding {
			public string Key { get; set; }

			/// <summary>
			/// Returns every field to its default, so a reused instance carries nothing over from
			/// an earlier bind.
			/// </summary>
			public void Reset() {
				Key = null;
				timeSpan = default(TimeSpan);
				fallbackString = null;
				cutoffSeconds = false;
			}

			public void WriteTo(CharArray charArray) {
				charArray.WriteLoc(timeSpan, fallbackString, cutoffSeconds);
			}
			
			public TimeSpan timeSpan;
			public string fallbackString;
			public bool cutoffSeconds;
		}
		
		/// <summary>
		/// Adds a placeholder named by key whose text is the span formatted by WriteLoc with the
		/// given fallback and cutoff options.
		/// </summary>
		public static CharReplacer Bind(this CharReplacer replacer, string key, TimeSpan timeSpan, string fallbackString = "", bool cutoffSeconds = false) {
			var binding = replacer.GetBinding<TimeSpanBinding>();
			binding.Key = key;
			binding.timeSpan = timeSpan;
			binding.fallbackString = fallbackString;
			binding.cutoffSeconds = cutoffSeconds;
			replacer.AddBinding(binding);
			return replacer;
		}
	}

}
