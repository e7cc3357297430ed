using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// Base of every node. The base members hold nothing: indexers return null, Count is 0, Value
	/// is empty, and writes are ignored. JSONClass, JSONArray, JSONData and JSONLazyCreator override
	/// what applies to them.
	/// </summary>
	public class JSONNode
	{
		#region common interface

		public virtual JSONNode this[string aKey] {
			get { return null; }
			set { }
		}

		public virtual JSONNode this[int aIndex] {
			get { return null; }
			set { }
		}

		public virtual string Value {
			get { return ""; }
			set { }
		}

		public virtual int Count {
			get { return 0; }
		}

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}

		public virtual JSONNode Remove(string aKey)
		{
			return null;
		}

		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}

		public virtual JSONNode Remove(JSONNode aNode)
		{
			return null;
		}

		public virtual IEnumerable<JSONNode> Childs {
			get { yield break; }
		}

		public override string ToString()
		{
			return "";
		}

		public virtual string ToString(string aPrefix)
		{
			return ToString();
		}

		public virtual void Serialize(System.IO.BinaryWriter aWriter)
		{
		}
		#endregion common interface

		#region typed access

		/// <summary>
		/// 0 when Value is not a plain integer, so "1.5", "" and "true" all read as 0.
		/// </summary>
		public virtual int AsInt {
			get {
				int v;
				if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
					return v;
				return 0;
			}
		}

		/// <summary>
		/// Parsed with the invariant culture, so "1.5" reads the same whatever the device language.
		/// </summary>
		public virtual double AsDouble {
			get {
				double v;
				if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
					return v;
				return 0.0;
			}
		}

		/// <summary>
		/// Null unless this node is an array; JSONLazyCreator returns an empty array instead.
		/// </summary>
		public virtual JSONArray AsArray {
			get { return this as JSONArray; }
		}
		#endregion typed access

		public static string Escape(string aText)
		{
			if (aText == null)
				return "";
			StringBuilder sb = new StringBuilder(aText.Length + 8);
			foreach (char c in aText)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\"': sb.Append("\\\""); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						// Other control characters are not allowed raw inside a JSON string.
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Objects become JSONClass, arrays JSONArray, and strings, numbers, true, false and null
		/// become JSONData holding their text (a number keeps its literal digits). Throws an
		/// Exception on malformed input, including unbalanced brackets and trailing text.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null)
				throw new Exception("JSON Parse: input is null");
			int pos = 0;
			SkipWhite(aJSON, ref pos);
			JSONNode result = ParseValue(aJSON, ref pos);
			SkipWhite(aJSON, ref pos);
			if (pos < aJSON.Length)
				throw Error("unexpected '" + aJSON[pos] + "' after the end of the value", pos);
			return result;
		}

		#region parser
		private static Exception Error(string aMessage, int aPos)
		{
			return new Exception("JSON Parse: " + aMessage + " at position " + aPos);
		}

		private static void SkipWhite(string s, ref int pos)
		{
			// '\uFEFF' covers a byte order mark left at the start of a text asset.
			while (pos < s.Length && (s[pos] == ' ' || s[pos] == '\t' || s[pos] == '\n' || s[pos] == '\r' || s[pos] == '\uFEFF'))
				pos++;
		}

		private static JSONNode ParseValue(string s, ref int pos)
		{
			if (pos >= s.Length)
				throw Error("unexpected end of input", pos);
			char c = s[pos];
			switch (c)
			{
				case '{':
					return ParseObject(s, ref pos);
				case '[':
					return ParseArray(s, ref pos);
				case '\"':
					return new JSONData(ParseString(s, ref pos));
				case 't':
					return ParseLiteral(s, ref pos, "true");
				case 'f':
					return ParseLiteral(s, ref pos, "false");
				case 'n':
					return ParseLiteral(s, ref pos, "null");
				default:
					if (c == '-' || (c >= '0' && c <= '9'))
						return ParseNumber(s, ref pos);
					throw Error("unexpected '" + c + "'", pos);
			}
		}

		private static JSONNode ParseObject(string s, ref int pos)
		{
			JSONClass obj = new JSONClass();
			pos++; // '{'
			SkipWhite(s, ref pos);
			if (pos < s.Length && s[pos] == '}')
			{
				pos++;
				return obj;
			}
			while (true)
			{
				SkipWhite(s, ref pos);
				if (pos >= s.Length || s[pos] != '\"')
					throw Error("expected a quoted key", pos);
				string key = ParseString(s, ref pos);
				SkipWhite(s, ref pos);
				if (pos >= s.Length || s[pos] != ':')
					throw Error("expected ':' after a key", pos);
				pos++;
				SkipWhite(s, ref pos);
				// The indexer keeps an empty key as "", where Add would replace it with a Guid.
				obj[key] = ParseValue(s, ref pos);
				SkipWhite(s, ref pos);
				if (pos >= s.Length)
					throw Error("unclosed object", pos);
				if (s[pos] == ',')
				{
					pos++;
					continue;
				}
				if (s[pos] == '}')
				{
					pos++;
					return obj;
				}
				throw Error("expected ',' or '}'", pos);
			}
		}

		private static JSONNode ParseArray(string s, ref int pos)
		{
			JSONArray arr = new JSONArray();
			pos++; // '['
			SkipWhite(s, ref pos);
			if (pos < s.Length && s[pos] == ']')
			{
				pos++;
				return arr;
			}
			while (true)
			{
				SkipWhite(s, ref pos);
				arr.Add("", ParseValue(s, ref pos));
				SkipWhite(s, ref pos);
				if (pos >= s.Length)
					throw Error("unclosed array", pos);
				if (s[pos] == ',')
				{
					pos++;
					continue;
				}
				if (s[pos] == ']')
				{
					pos++;
					return arr;
				}
				throw Error("expected ',' or ']'", pos);
			}
		}

		private static string ParseString(string s, ref int pos)
		{
			int start = pos;
			pos++; // opening quote
			StringBuilder sb = new StringBuilder();
			while (pos < s.Length)
			{
				char c = s[pos++];
				if (c == '\"')
					return sb.ToString();
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (pos >= s.Length)
					break;
				char e = s[pos++];
				switch (e)
				{
					case '\"': sb.Append('\"'); break;
					case '\\': sb.Append('\\'); break;
					case '/': sb.Append('/'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						int code;
						if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
							throw Error("bad \\u escape", pos - 2);
						sb.Append((char)code);
						pos += 4;
						break;
					default:
						throw Error("unknown escape '\\" + e + "'", pos - 2);
				}
			}
			throw Error("unterminated string", start);
		}

		private static JSONNode ParseNumber(string s, ref int pos)
		{
			int start = pos;
			if (s[pos] == '-')
				pos++;
			int digits = SkipDigits(s, ref pos);
			if (digits == 0)
				throw Error("bad number", start);
			if (pos < s.Length && s[pos] == '.')
			{
				pos++;
				if (SkipDigits(s, ref pos) == 0)
					throw Error("bad number", start);
			}
			if (pos < s.Length && (s[pos] == 'e' || s[pos] == 'E'))
			{
				pos++;
				if (pos < s.Length && (s[pos] == '+' || s[pos] == '-'))
					pos++;
				if (SkipDigits(s, ref pos) == 0)
					throw Error("bad number", start);
			}
			return new JSONData(s.Substring(start, pos - start));
		}

		private static int SkipDigits(string s, ref int pos)
		{
			int n = 0;
			while (pos < s.Length && s[pos] >= '0' && s[pos] <= '9')
			{
				pos++;
				n++;
			}
			return n;
		}

		private static JSONNode ParseLiteral(string s, ref int pos, string aWord)
		{
			if (string.CompareOrdinal(s, pos, aWord, 0, aWord.Length) != 0)
				throw Error("unexpected '" + s[pos] + "'", pos);
			pos += aWord.Length;
			return new JSONData(aWord);
		}
		#endregion parser
	}
	// End of JSONNode

	/// <summary>
	/// A leaf value. Strings, numbers and literals are all kept as text and written back quoted.
	/// </summary>
	public class JSONData : JSONNode
	{
		private string m_Data;

		public JSONData(string aData)
		{
			m_Data = aData ?? "";
		}

		public override string Value {
			get { return m_Data; }
		}

		public override string ToString()
		{
			return "\"" + Escape(m_Data) + "\"";
		}

		public override string ToString(string aPrefix)
		{
			return "\"" + Escape(m_Data) + "\"";
		}

		public override void Serialize(System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
	}
	// End of JSONData

	/// <summary>
	/// Stands in for a missing key or index: it reads as an empty node (Value "", AsInt 0, Count 0,
	/// AsArray an empty array that is not attached), and so does any key or index read from it.
	/// </summary>
	public class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private string m_Key;

		public JSONLazyCreator(JSONNode aNode)
		{
			m_Node = aNode;
		}

		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
			m_Node = aNode;
			m_Key = aKey;
		}

		public override JSONNode this[string aKey] {
			get { return new JSONLazyCreator(this, aKey); }
		}

		public override JSONNode this[int aIndex] {
			get { return new JSONLazyCreator(this); }
		}

		public override JSONArray AsArray {
			get { return new JSONArray(); }
		}
	}
	// End of JSONLazyCreator
}
