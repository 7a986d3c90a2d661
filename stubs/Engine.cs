// Stand-in for the DataFlux engine (df_*) and its text-file API (np_fio_text_*), on plain files in
// a QKB folder: <qkb>/locales.txt (code, ISO name, description a line) and <qkb>/phonetx/<name>.phx
// (LOCALE, ISO name, description; then pattern, replacement, flags, count a rule), all tab-separated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NativeInterop;

namespace Stubs
{
	/// <summary>
	/// Holds all state in statics: a session or open file is an index into a list whose slot 0
	/// stays null, and a lock is a number from a counter. Each failing df_ call records its code
	/// and message through Fail and returns the code, which df_error_info_get reads back. An edit
	/// session reads a .phx file into Edit. Definitions made by df_phonetx_create collect rules and
	/// are written by df_phonetx_save to the path the lock recorded; df_phonetx_execute runs Apply
	/// on one only after df_phonetx_prepare.
	/// </summary>
	internal static unsafe class Engine
	{
		internal class Rule
		{
			public string Pattern, Replacement;
			public int Flags, Count;
		}

		internal class Library
		{
			public string Iso = "", Description = "";
			public uint Code;
			public List<Rule> Rules = new List<Rule>();
			public bool Prepared;
		}

		class Session
		{
			public string Qkb, Error = "";
			public int ErrorCode;
			public Library Edit;
			public readonly Dictionary<uint, Library> Definitions = new Dictionary<uint, Library>();
		}

		static readonly List<Session> sessions = new List<Session> { null };
		static readonly Dictionary<int, string> lockedBy = new Dictionary<int, string>();
		static readonly List<object> files = new List<object> { null };
		static int locks;

		static Session Of(df_session_info_* s) => sessions[(int)s];

		static int Fail(df_session_info_* s, int code, string message)
		{
			Of(s).ErrorCode = code;
			Of(s).Error = message;
			return code;
		}

		static string LibraryPath(Session session, string name) => Path.Combine(session.Qkb ?? "", "phonetx", name + ".phx");

		static string[][] Locales(Session session)
		{
			string path = Path.Combine(session.Qkb ?? "", "locales.txt");
			return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToArray() : new string[0][];
		}

		public static int df_init_edit_mode(df_session_info_** session, sbyte* options)
		{
			sessions.Add(new Session());
			*session = (df_session_info_*)(sessions.Count - 1);
			return 0;
		}

		public static int df_close(df_session_info_* s)
		{
			sessions[(int)s] = null;
			return 0;
		}

		public static int df_qkb_path_set(df_session_info_* s, sbyte* path)
		{
			string folder = Strings.Utf8(path);
			if (!Directory.Exists(folder)) return Fail(s, 101, $"The QKB folder '{folder}' does not exist.");
			Of(s).Qkb = folder;
			return 0;
		}

		public static int df_error_info_get(df_session_info_* s, int* code, sbyte* message)
		{
			*code = Of(s).ErrorCode;
			Strings.Utf8(message, Of(s).Error);
			return 0;
		}

		public static int df_lock_init(df_session_info_* s, df_lock** lockOut)
		{
			*lockOut = (df_lock*)++locks;
			return 0;
		}

		public static int df_lock_free(df_session_info_* s, df_lock* l)
		{
			lockedBy.Remove((int)l);
			return 0;
		}

		public static int df_phonetx_close(df_session_info_* s, df_lock* l) => df_lock_free(s, l);

		public static int df_phonetx_edit(df_session_info_* s, sbyte* name, df_lock* l)
		{
			string path = LibraryPath(Of(s), Strings.Utf8(name));
			if (!File.Exists(path)) return Fail(s, 201, $"The phonetics library '{Strings.Utf8(name)}' is not in the QKB.");
			if (lockedBy.ContainsValue(Path.GetFullPath(path))) return Fail(s, 202, $"The phonetics library '{Strings.Utf8(name)}' is locked by another editor.");
			string[] lines = File.ReadAllLines(path);
			string[] head = lines[0].Split('\t');
			var library = new Library { Iso = head[1], Description = head.Length > 2 ? head[2] : "" };
			foreach (string line in lines.Skip(1).Where(x => x.Length > 0))
			{
				string[] f = line.Split('\t');
				library.Rules.Add(new Rule { Pattern = f[0], Replacement = f[1], Flags = int.Parse(f[2]), Count = int.Parse(f[3]) });
			}
			lockedBy[(int)l] = Path.GetFullPath(path);
			Of(s).Edit = library;
			return 0;
		}

		public static int df_phonetx_edit_new(df_session_info_* s, sbyte* name, sbyte* iso, df_lock* l)
		{
			string path = LibraryPath(Of(s), Strings.Utf8(name));
			if (File.Exists(path)) return Fail(s, 203, $"The phonetics library '{Strings.Utf8(name)}' is already in the QKB.");
			uint code;
			if (df_locale_code_get_by_iso_name(s, iso, &code) != 0) return Of(s).ErrorCode;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, "LOCALE\t" + Strings.Utf8(iso) + "\t\n");
			lockedBy[(int)l] = Path.GetFullPath(path);
			Of(s).Edit = new Library { Iso = Strings.Utf8(iso), Code = code };
			return 0;
		}

		public static int df_phonetx_edit_locale_info_get(df_session_info_* s, sbyte* iso, sbyte* description, uint* code)
		{
			Library edit = Of(s).Edit;
			Strings.Utf8(iso, edit.Iso);
			Strings.Utf8(description, edit.Description);
			*code = Locales(Of(s)).Where(f => f[1] == edit.Iso).Select(f => uint.Parse(f[0])).FirstOrDefault();
			return 0;
		}

		public static int df_phonetx_edit_rule_count_get(df_session_info_* s, uint* count)
		{
			*count = (uint)Of(s).Edit.Rules.Count;
			return 0;
		}

		public static int df_phonetx_edit_rule_get(df_session_info_* s, uint index, sbyte* pattern, sbyte* replacement, int* flags, int* count)
		{
			Rule rule = Of(s).Edit.Rules[(int)index];
			Strings.Utf8(pattern, rule.Pattern);
			Strings.Utf8(replacement, rule.Replacement);
			*flags = rule.Flags;
			*count = rule.Count;
			return 0;
		}

		public static int df_phonetx_edit_free(df_session_info_* s)
		{
			Of(s).Edit = null;
			return 0;
		}

		public static int df_phonetx_create(df_session_info_* s, sbyte* name, uint* id)
		{
			*id = (uint)Of(s).Definitions.Count + 1;
			while (Of(s).Definitions.ContainsKey(*id)) (*id)++;
			Of(s).Definitions[*id] = new Library();
			return 0;
		}

		public static int df_phonetx_locale_info_set(df_session_info_* s, uint id, sbyte* iso, sbyte* description, uint code)
		{
			Library library = Of(s).Definitions[id];
			library.Iso = Strings.Utf8(iso);
			library.Description = Strings.Utf8(description);
			library.Code = code;
			return 0;
		}

		public static int df_phonetx_rule_add(df_session_info_* s, uint id, sbyte* pattern, sbyte* replacement, int flags, int count, uint* index)
		{
			var rule = new Rule { Pattern = Strings.Utf8(pattern), Replacement = Strings.Utf8(replacement), Flags = flags, Count = count };
			if (rule.Pattern.Length == 0) return Fail(s, 301, "A rule needs a pattern.");
			if (flags < 1 || flags > 7) return Fail(s, 302, $"The rule '{rule.Pattern}' must match at the start, middle or end.");
			if (count < 1 || count > 100) return Fail(s, 303, $"The count of the rule '{rule.Pattern}' must be from 1 to 100.");
			List<Rule> rules = Of(s).Definitions[id].Rules;
			*index = (uint)rules.Count;
			rules.Add(rule);
			return 0;
		}

		public static int df_phonetx_save(df_session_info_* s, uint id, df_lock* l)
		{
			if (!lockedBy.TryGetValue((int)l, out string path)) return Fail(s, 401, "The lock holds no phonetics library: it is not in the QKB.");
			Library library = Of(s).Definitions[id];
			var text = new StringBuilder($"LOCALE\t{library.Iso}\t{library.Description}\n");
			foreach (Rule rule in library.Rules) text.Append($"{rule.Pattern}\t{rule.Replacement}\t{rule.Flags}\t{rule.Count}\n");
			File.WriteAllText(path, text.ToString());
			return 0;
		}

		public static int df_phonetx_prepare(df_session_info_* s, uint id)
		{
			Of(s).Definitions[id].Prepared = true;
			return 0;
		}

		public static int df_phonetx_unload(df_session_info_* s, uint id)
		{
			Of(s).Definitions.Remove(id);
			return 0;
		}

		public static int df_phonetx_execute(df_session_info_* s, uint id, sbyte* input, sbyte* output, uint size)
		{
			if (!Of(s).Definitions.TryGetValue(id, out Library library) || !library.Prepared) return Fail(s, 501, "The phonetics definition is not prepared.");
			Strings.Utf8(output, Apply(library.Rules, Strings.Utf8(input)), (int)size);
			return 0;
		}

		// The rules in order; each replaces, left to right and without rescanning its own output, up to
		// Count occurrences that begin the value (flag 1), touch neither end (flag 2) or end it (flag 4).
		internal static string Apply(List<Rule> rules, string value)
		{
			foreach (Rule rule in rules)
			{
				var result = new StringBuilder();
				int i = 0, done = 0;
				while (i < value.Length)
				{
					bool match = done < rule.Count && value.Length - i >= rule.Pattern.Length && string.CompareOrdinal(value, i, rule.Pattern, 0, rule.Pattern.Length) == 0;
					bool begins = i == 0, ends = i + rule.Pattern.Length == value.Length;
					if (match && ((begins && (rule.Flags & 1) != 0) || (ends && (rule.Flags & 4) != 0) || (!begins && !ends && (rule.Flags & 2) != 0)))
					{
						result.Append(rule.Replacement);
						i += rule.Pattern.Length;
						done++;
					}
					else
						result.Append(value[i++]);
				}
				value = result.ToString();
			}
			return value;
		}

		public static int df_locale_code_get_by_iso_name(df_session_info_* s, sbyte* iso, uint* code)
		{
			string name = Strings.Utf8(iso);
			string[] locale = Locales(Of(s)).FirstOrDefault(f => f[1] == name);
			if (locale == null) return Fail(s, 601, $"The locale '{name}' is not in the QKB.");
			*code = uint.Parse(locale[0]);
			return 0;
		}

		public static int df_locale_iso_name_get_by_code(df_session_info_* s, uint code, sbyte* iso)
		{
			string[] locale = Locales(Of(s)).FirstOrDefault(f => f[0] == code.ToString());
			if (locale == null) return Fail(s, 602, $"No locale has the code {code}.");
			Strings.Utf8(iso, locale[1]);
			return 0;
		}

		public static int np_fio_text_open(sbyte* path, int mode, int p2, int p3, np_textfile** file)
		{
			try
			{
				files.Add(mode == 0 ? (object)new StreamReader(Strings.Utf8(path), Encoding.UTF8) : new StreamWriter(Strings.Utf8(path), false, new UTF8Encoding(false)));
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				return 1;
			}
			*file = (np_textfile*)(files.Count - 1);
			return 0;
		}

		public static int np_fio_text_readline(np_textfile* file, sbyte* buffer, int size, int* length)
		{
			string line = ((StreamReader)files[(int)file]).ReadLine();
			if (line == null) return 1;
			Strings.Utf8(buffer, line, size);
			*length = Strings.Length(buffer);
			return 0;
		}

		public static int np_fio_text_writeline(np_textfile* file, sbyte* text)
		{
			((StreamWriter)files[(int)file]).Write(Strings.Utf8(text) + "\n");
			return 0;
		}

		public static void np_fio_text_close(np_textfile* file)
		{
			((IDisposable)files[(int)file]).Dispose();
			files[(int)file] = null;
		}

		public static void FreeLicenses()
		{
		}

		public static void dfShutdownApp()
		{
		}

		public static BlueFusionSingleton* GetBlueFusionInstance(BlueFusionSingleton* p) => p;

		public static bool ReleaseAutoSingleton(DfbAutoSingleton* p)
		{
			Crt.delete(p);
			return true;
		}
	}
}
