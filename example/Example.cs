/*
 * Registers a dictionary-backed translator as the global one, then prints a greeting with a name
 * substituted, a duration, and a translated template filled from CharReplacer bindings.
 */
#:project ../src/TorviNex.Lang.csproj
using System;
using System.Collections.Generic;
using TorviNex;
using TorviNex.Lang;

Lang.Translator = new Translator { { "greeting", "Hello, [name]!" }, { "wait", "Wait [count] rounds, [time] in all" } };
Console.WriteLine(Lang.Tran("greeting", new Dictionary<string, string> { { "name", "Ada" } }));
Console.WriteLine(new CharArray().WriteLoc(new TimeSpan(2, 5, 0, 0)));
Console.WriteLine(new CharArray().WriteLoc("wait", new CharReplacer().Bind("count", 3).Bind("time", TimeSpan.FromSeconds(187))));

class Translator : Dictionary<string, string>, ITranslator {
	public string Tran(string id, Dictionary<string, string> replacements, string fallback) {
		// An unknown id falls back to the given text. Replacements then apply to whichever text
		// was chosen.
		var text = TryGetValue(id, out var found) ? found : fallback;
		return replacements != null ? Lang.ReplaceString(text, replacements) : text;
	}

	public bool HasTran(string id) {
		return ContainsKey(id);
	}

	public IEnumerable<string> GetKeys() {
		return Keys;
	}
}
