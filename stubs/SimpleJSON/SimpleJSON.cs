// Stands in for SimpleJSON, the small JSON library that the game compiles into its own assembly under
// namespace LitJson: a real parser and writer with the members the game's scripts call.
//
// ToString() of a string or number node gives its raw text, without quotes (both "1" and 1 give 1);
// a missing key or index, or a JSON null, gives "". An array or object gives its JSON text. The
// scripts rely on all three: they compare the text with raw strings (node["id"].ToString() ==
// "boss1"), build paths and split lists from it, test a missing key with string.IsNullOrEmpty, and
// parse an array's text again (GameData's distance rewards). Value gives the same text, and so does
// the implicit string conversion (which "text" + node also goes through), except that it gives null
// for a missing node: ExScript skips a missing pay code by testing the string for null.
//
// A missing key or index gives an empty node: it compares equal to null, its AsInt/AsFloat/AsBool
// are 0/0/false and its AsArray/AsObject are empty. The game only reads JSON, so nodes are never
// changed after parsing. Comments are not JSON: the game strips them (VTools.RemoveComment) first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LitJson
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			return JSONNode.Parse(text);
		}
	}

	// A bare JSONNode is the empty node: a missing key or index, or a JSON null.
	public class JSONNode
	{
		internal static readonly JSONNode Missing = new JSONNode();

		internal JSONNode()
		{
		}

		public virtual JSONNode this[string key]
		{
			get { return Missing; }
		}

		public virtual JSONNode this[int index]
		{
			get { return Missing; }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		public virtual string Value
		{
			get { return ""; }
		}

		public int AsInt
		{
			get
			{
				double d;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}

		public float AsFloat
		{
			get
			{
				float f;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
			}
		}

		// true or false, or a number that is not 0.
		public bool AsBool
		{
			get
			{
				bool b;
				if (bool.TryParse(Value, out b))
					return b;
				double d;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != 0;
			}
		}

		public JSONArray AsArray
		{
			get { return this as JSONArray ?? new JSONArray(); }
		}

		public JSONClass AsObject
		{
			get { return this as JSONClass ?? new JSONClass(); }
		}

		public override string ToString()
		{
			return Value;
		}

		internal virtual void Write(StringBuilder sb)
		{
			sb.Append("null");
		}

		// the node's JSON text: an array's or object's Value
		internal string Json()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		bool IsMissing
		{
			get { return GetType() == typeof(JSONNode); }
		}

		public static implicit operator string(JSONNode node)
		{
			return ReferenceEquals(node, null) || node.IsMissing ? null : node.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(b, null))
				return ReferenceEquals(a, null) || a.IsMissing;
			if (ReferenceEquals(a, null))
				return b is JSONNode && ((JSONNode)b).IsMissing;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		// Text with no value in it gives the empty node; text that is not JSON throws FormatException.
		public static JSONNode Parse(string text)
		{
			Reader r = new Reader(text);
			r.SkipSpace();
			if (r.pos == text.Length)
				return Missing;
			JSONNode node = r.ReadValue();
			r.SkipSpace();
			if (r.pos != text.Length)
				throw r.Error("end of text expected");
			return node;
		}

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					else
						sb.Append(c);
					break;
				}
			}
			sb.Append('"');
		}

		class Reader
		{
			readonly string text;
			public int pos;

			public Reader(string text)
			{
				this.text = text;
			}

			public FormatException Error(string what)
			{
				return new FormatException("JSON: " + what + " at " + pos);
			}

			public void SkipSpace()
			{
				while (pos < text.Length && (text[pos] == ' ' || text[pos] == '\t' || text[pos] == '\n' || text[pos] == '\r'))
					pos++;
			}

			char Next()
			{
				SkipSpace();
				if (pos == text.Length)
					throw Error("unexpected end");
				return text[pos];
			}

			void Expect(char c)
			{
				if (Next() != c)
					throw Error("'" + c + "' expected");
				pos++;
			}

			public JSONNode ReadValue()
			{
				char c = Next();
				if (c == '{')
					return ReadObject();
				if (c == '[')
					return ReadArray();
				if (c == '"')
					return new JSONData(ReadString(), true);
				int start = pos;
				while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '-' || text[pos] == '+' || text[pos] == '.'))
					pos++;
				string word = text.Substring(start, pos - start);
				double d;
				if (word == "null")
					return Missing;
				if (word == "true" || word == "false" || double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return new JSONData(word, false);
				pos = start;
				throw Error("value expected");
			}

			JSONClass ReadObject()
			{
				JSONClass obj = new JSONClass();
				pos++;
				if (Next() == '}')
				{
					pos++;
					return obj;
				}
				while (true)
				{
					if (Next() != '"')
						throw Error("key expected");
					string key = ReadString();
					Expect(':');
					obj.Set(key, ReadValue());
					if (Next() == '}')
					{
						pos++;
						return obj;
					}
					Expect(',');
				}
			}

			JSONArray ReadArray()
			{
				JSONArray array = new JSONArray();
				pos++;
				while (true)
				{
					// a comma before the closing bracket is let through, as NewMainTest's item list needs
					if (Next() == ']')
					{
						pos++;
						return array;
					}
					array.items.Add(ReadValue());
					if (Next() == ']')
					{
						pos++;
						return array;
					}
					Expect(',');
				}
			}

			string ReadString()
			{
				StringBuilder sb = new StringBuilder();
				pos++;
				while (true)
				{
					if (pos >= text.Length)
						throw Error("unterminated string");
					char c = text[pos++];
					if (c == '"')
						return sb.ToString();
					if (c != '\\')
					{
						sb.Append(c);
						continue;
					}
					if (pos >= text.Length)
						throw Error("unterminated string");
					c = text[pos++];
					switch (c)
					{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						int code;
						if (pos + 4 > text.Length || !int.TryParse(text.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
							throw Error("bad \\u escape");
						sb.Append((char)code);
						pos += 4;
						break;
					default: sb.Append(c); break;
					}
				}
			}
		}
	}

	// A string, number, true or false; numbers and the two words keep their text as written.
	public class JSONData : JSONNode
	{
		readonly string value;
		readonly bool quoted;

		internal JSONData(string value, bool quoted)
		{
			this.value = value;
			this.quoted = quoted;
		}

		public override string Value
		{
			get { return value; }
		}

		internal override void Write(StringBuilder sb)
		{
			if (quoted)
				WriteString(sb, value);
			else
				sb.Append(value);
		}
	}

	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		internal readonly List<JSONNode> items = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : Missing; }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public IEnumerator<JSONNode> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string Value
		{
			get { return Json(); }
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				items[i].Write(sb);
			}
			sb.Append(']');
		}
	}

	// Keys keep the order of the text; a repeated key keeps its first place and its last value.
	public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
	{
		readonly List<string> keys = new List<string>();
		readonly Dictionary<string, JSONNode> values = new Dictionary<string, JSONNode>();

		internal void Set(string key, JSONNode node)
		{
			if (!values.ContainsKey(key))
				keys.Add(key);
			values[key] = node;
		}

		public override JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				return values.TryGetValue(key, out node) ? node : Missing;
			}
		}

		public override int Count
		{
			get { return keys.Count; }
		}

		public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
		{
			foreach (string key in keys)
				yield return new KeyValuePair<string, JSONNode>(key, values[key]);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string Value
		{
			get { return Json(); }
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < keys.Count; i++)
			{
				if (i > 0)
					sb.Append(',');
				WriteString(sb, keys[i]);
				sb.Append(':');
				values[keys[i]].Write(sb);
			}
			sb.Append('}');
		}
	}
}
