using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace FBKit
{
	/// <summary>
	/// A JSON value. Strings keep their text as written between the quotes (escapes such as "\/"
	/// are not decoded), and numbers keep their text in str too; print writes them back the same,
	/// so a print and a parse give back the same str. Malformed text parses to a NULL object.
	/// </summary>
	public class JSONObject
	{
		public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

		public Type type = Type.NULL;
		/// <summary>Items of an array, or values of an object (in the order of keys).</summary>
		public ArrayList list = new ArrayList();
		/// <summary>Names of an object's fields.</summary>
		public ArrayList keys = new ArrayList();
		public string str;
		public double n;
		public bool b;

		public JSONObject()
		{
		}

		public JSONObject(string text)
		{
			try
			{
				int i = 0;
				Read(text, ref i);
				SkipSpace(text, ref i);
				if (i != text.Length)
					throw new FormatException();
			}
			catch (Exception e)
			{
				if (!(e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException))
					throw;
				type = Type.NULL;
				list.Clear();
				keys.Clear();
				str = null;
			}
		}

		/// <summary>The field's value, or null when this is not an object or has no such field.</summary>
		public JSONObject GetField(string name)
		{
			if (type == Type.OBJECT)
			{
				for (int i = 0; i < keys.Count; i++)
				{
					if ((string)keys[i] == name)
						return (JSONObject)list[i];
				}
			}
			return null;
		}

		public bool HasField(string name)
		{
			return GetField(name) != null;
		}

		/// <summary>
		/// Adds a string field (a null value gives a JSON null). The text is stored escaped as
		/// JSON would write it: bare quotes, backslashes and control characters get escaped,
		/// escapes already written are kept, so text read from another JSONObject is not escaped twice.
		/// </summary>
		public void AddField(string name, string val)
		{
			JSONObject o = new JSONObject();
			if (val != null)
			{
				o.type = Type.STRING;
				o.str = Escape(val);
			}
			Add(name, o);
		}

		public void AddField(string name, int val)
		{
			JSONObject o = new JSONObject();
			o.type = Type.NUMBER;
			o.n = val;
			o.str = val.ToString(CultureInfo.InvariantCulture);
			Add(name, o);
		}

		public void AddField(string name, bool val)
		{
			JSONObject o = new JSONObject();
			o.type = Type.BOOL;
			o.b = val;
			Add(name, o);
		}

		/// <summary>Compact JSON text.</summary>
		public string print()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		void Add(string name, JSONObject o)
		{
			if (type == Type.NULL)
				type = Type.OBJECT;
			keys.Add(Escape(name));
			list.Add(o);
		}

		void Write(StringBuilder sb)
		{
			switch (type)
			{
				case Type.STRING:
					sb.Append('"').Append(str).Append('"');
					break;
				case Type.NUMBER:
					sb.Append(str ?? n.ToString("R", CultureInfo.InvariantCulture));
					break;
				case Type.BOOL:
					sb.Append(b ? "true" : "false");
					break;
				case Type.ARRAY:
				case Type.OBJECT:
					bool isObject = type == Type.OBJECT;
					sb.Append(isObject ? '{' : '[');
					for (int i = 0; i < list.Count; i++)
					{
						if (i > 0)
							sb.Append(',');
						if (isObject)
							sb.Append('"').Append(keys[i]).Append("\":");
						((JSONObject)list[i]).Write(sb);
					}
					sb.Append(isObject ? '}' : ']');
					break;
				default:
					sb.Append("null");
					break;
			}
		}

		static string Escape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length && "\"\\/bfnrtu".IndexOf(s[i + 1]) >= 0)
					sb.Append(c).Append(s[++i]);
				else if (c == '\\' || c == '"')
					sb.Append('\\').Append(c);
				else if (c < ' ')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		static void SkipSpace(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		static void Expect(string s, ref int i, char c)
		{
			SkipSpace(s, ref i);
			if (s[i] != c)
				throw new FormatException();
			i++;
		}

		/// <summary>The text between the quotes at i, escapes kept; i ends past the closing quote.</summary>
		static string ReadString(string s, ref int i)
		{
			Expect(s, ref i, '"');
			int start = i;
			while (s[i] != '"')
				i += s[i] == '\\' ? 2 : 1;
			return s.Substring(start, i++ - start);
		}

		/// <summary>Reads the value at i into this object.</summary>
		void Read(string s, ref int i)
		{
			SkipSpace(s, ref i);
			char c = s[i];
			if (c == '{' || c == '[')
			{
				bool isObject = c == '{';
				char end = isObject ? '}' : ']';
				type = isObject ? Type.OBJECT : Type.ARRAY;
				i++;
				SkipSpace(s, ref i);
				if (s[i] == end)
				{
					i++;
					return;
				}
				while (true)
				{
					if (isObject)
					{
						keys.Add(ReadString(s, ref i));
						Expect(s, ref i, ':');
					}
					JSONObject item = new JSONObject();
					item.Read(s, ref i);
					list.Add(item);
					SkipSpace(s, ref i);
					if (s[i] != ',')
						break;
					i++;
				}
				Expect(s, ref i, end);
			}
			else if (c == '"')
			{
				type = Type.STRING;
				str = ReadString(s, ref i);
			}
			else if (Word(s, ref i, "true") || Word(s, ref i, "false"))
			{
				type = Type.BOOL;
				b = c == 't';
			}
			else if (Word(s, ref i, "null"))
			{
				type = Type.NULL;
			}
			else
			{
				int start = i;
				while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0)
					i++;
				str = s.Substring(start, i - start);
				n = double.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture);
				type = Type.NUMBER;
			}
		}

		static bool Word(string s, ref int i, string w)
		{
			if (string.CompareOrdinal(s, i, w, 0, w.Length) != 0)
				return false;
			i += w.Length;
			return true;
		}
	}
}
