// Stand-in for the SimpleJSON parser: JSON.Parse into nodes read by key or index; a string node prints with its quotes.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly Dictionary<string, JSONNode> fields;
		readonly List<JSONNode> items;
		readonly string text;
		readonly bool quoted;

		internal JSONNode(Dictionary<string, JSONNode> f) { fields = f; }
		internal JSONNode(List<JSONNode> i) { items = i; }
		internal JSONNode(string t, bool q) { text = t; quoted = q; }

		/// <summary>A missing key or index reads as an empty node.</summary>
		public JSONNode this[string key] { get { JSONNode n; return fields != null && fields.TryGetValue(key, out n) ? n : new JSONNode("", false); } }
		public JSONNode this[int index] { get { return items != null && index >= 0 && index < items.Count ? items[index] : new JSONNode("", false); } }

		public override string ToString()
		{
			if (fields != null)
			{
				var parts = new List<string>();
				foreach (var kv in fields) parts.Add(Quote(kv.Key) + ":" + kv.Value);
				return "{" + string.Join(",", parts.ToArray()) + "}";
			}
			if (items != null) return "[" + string.Join(",", items.ConvertAll(i => i.ToString()).ToArray()) + "]";
			return quoted ? Quote(text) : text;
		}
		/// <summary>
		/// Only backslash and double quote are escaped, while SimpleJSON's own escaping also turns
		/// newline, tab and the other control characters into backslash sequences.
		/// </summary>
		static string Quote(string s) { return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }
	}

	public static class JSON
	{
		public static JSONNode Parse(string json) { int i = 0; return Value(json ?? "", ref i); }

		static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

		static JSONNode Value(string s, ref int i)
		{
			Skip(s, ref i);
			if (i >= s.Length) return new JSONNode("", false);
			if (s[i] == '{')
			{
				var f = new Dictionary<string, JSONNode>();
				i++;
				while (true)
				{
					Skip(s, ref i);
					if (i >= s.Length || s[i] == '}') { i++; break; }
					if (s[i] == ',') { i++; continue; }
					string key = Str(s, ref i);
					Skip(s, ref i);
					if (i < s.Length && s[i] == ':') i++;
					f[key] = Value(s, ref i);
				}
				return new JSONNode(f);
			}
			if (s[i] == '[')
			{
				var l = new List<JSONNode>();
				i++;
				while (true)
				{
					Skip(s, ref i);
					if (i >= s.Length || s[i] == ']') { i++; break; }
					if (s[i] == ',') { i++; continue; }
					l.Add(Value(s, ref i));
				}
				return new JSONNode(l);
			}
			if (s[i] == '"') return new JSONNode(Str(s, ref i), true);
			int start = i;
			while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0) i++;
			return new JSONNode(s.Substring(start, i - start), false);
		}

		static string Str(string s, ref int i)
		{
			var sb = new StringBuilder();
			i++;
			while (i < s.Length && s[i] != '"')
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					char c = s[i];
					if (c == 'n') sb.Append('\n');
					else if (c == 't') sb.Append('\t');
					else if (c == 'u' && i + 4 < s.Length) { sb.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber)); i += 4; }
					else sb.Append(c);
				}
				else sb.Append(s[i]);
				i++;
			}
			i++;
			return sb.ToString();
		}
	}
}
