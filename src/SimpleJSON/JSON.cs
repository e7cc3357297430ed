/*
 * Implements the object node of the JSON tree: a JSONNode that keeps named children in a
 * dictionary. Children can be reached by key or by enumeration position, and the node writes
 * itself as compact text, indented text or a tagged binary record. The static JSON class is a
 * parsing entry point that hands the work to JSONNode.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SimpleJSON
{
	public class JSONClass : JSONNode, System.Collections.IEnumerable
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
		
		public JSONClass() {}
		#region common interface

		/// <summary>
		/// Reading a missing key adds nothing to the dictionary; it returns a JSONLazyCreator built
		/// from this object and the key. Setting a key overwrites it or adds it.
		/// </summary>
		public override JSONNode this[string aKey] {
			get {
				if (m_Dict.ContainsKey(aKey))
					return m_Dict[aKey];
				else
					return new JSONLazyCreator(this, aKey);
			}
			set {
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey, value);
			}
		}

		/// <summary>
		/// Positions follow the dictionary's enumeration order, and ElementAt walks the entries, so
		/// each call takes time that grows with Count. Reads out of range give null, and writes out
		/// of range are ignored.
		/// </summary>
		public override JSONNode this[int aIndex] {
			get {
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				return m_Dict.ElementAt(aIndex).Value;
			}
			set {
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value;
			}
		}

		public override int Count {
			get {
				return m_Dict.Count;
			}
		}
		
		/// <summary>
		/// A null or empty key is replaced by a new Guid string, so such items are added as new
		/// entries and never overwrite one.
		/// </summary>
		public override void Add(string aKey, JSONNode aItem){
			if (!string.IsNullOrEmpty(aKey))
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey, aItem);
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}
		
		public override JSONNode Remove(string aKey)
		{
			if (!m_Dict.ContainsKey(aKey))
				return null;
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;
		}
		
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		
		/// <summary>
		/// Removes the first entry whose value is == aNode. When none matches, First throws and the
		/// catch returns null.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode)
		{
			try
			{
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch
			{
				return null;
			}
		}

		public override IEnumerable<JSONNode> Childs {
			get {
				foreach(KeyValuePair<string,JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		#endregion common interface

		public System.Collections.IEnumerator GetEnumerator() { 
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}
		#region overrides

		public override string ToString()
		{
			string tmp = "{";
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// Once the opening brace and one entry are written, the string is longer than 2,
				// so a separator goes before every entry except the first.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\":" + N.Value.ToString();				
			}
			tmp += "}";
			return tmp;
		}
		
		public override string ToString(string aPrefix)
		{
			string tmp = "{ ";
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}
		#endregion
		/// <summary>
		/// Layout: the Class tag byte, then the entry count as an int, then for each entry its key
		/// string followed by the child's own serialization.
		/// </summary>
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Class);
			aWriter.Write(m_Dict.Count);
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
	}
	// End of JSONClass

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
