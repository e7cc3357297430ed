/*
 * An ordered list of child JSONNodes inside a SimpleJSON tree. Reads out of range return a
 * JSONLazyCreator bound to this array instead of throwing. Writes out of range append. Arrays
 * ignore string keys: reading by key gives a lazy creator, and setting by key or calling Add
 * appends.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace SimpleJSON
{
public class JSONArray : JSONNode, IEnumerable
{
    private List<JSONNode> m_List = new List<JSONNode>();
	public JSONArray () 
	{
	}

    public override JSONNode this[int aIndex]
    {
        get
        {
            // Applies to negative indexes and indexes at or beyond Count.
            if (aIndex < 0 || aIndex >= m_List.Count)
                return new JSONLazyCreator(this);
            return m_List[aIndex];
        }
        set
        {
            // Example: setting index 5 on a two-element array appends the value at index 2.
            if (aIndex < 0 || aIndex >= m_List.Count)
                m_List.Add(value);
            else
                m_List[aIndex] = value;
        }
    }


    public override JSONNode this[string aKey]
    {
        // Arrays have no keys, so no key ever finds a stored child.
        get { return new JSONLazyCreator(this); }
        set { m_List.Add(value); }
    }

    public override int Count
    {
        get { return m_List.Count; }
    }

    public override void Add(string aKey, JSONNode aItem)
	{
		m_List.Add (aItem);
	}
	
    public override JSONNode Remove(int aIndex)
    {
        if (aIndex < 0 || aIndex >= m_List.Count)
            return null;
        JSONNode tmp = m_List[aIndex];
        m_List.RemoveAt(aIndex);
        return tmp;
    }

    public override JSONNode Remove(JSONNode aNode)
    {
        m_List.Remove(aNode);
        return aNode;
    }

    public override IEnumerable<JSONNode> Childs
    {
        get
        {
            foreach(JSONNode N in m_List)
                yield return N;
        }
    }
    public IEnumerator GetEnumerator()
    {
        foreach (JSONNode N in m_List)
            yield return N;
    }
    public override string ToString()
    {
        string tmp = "[ ";
        foreach (JSONNode N in m_List)
        {
            // "[ " has length 2, so a separator is added only before the second item and each item
            // after it.
            if (tmp.Length > 2)
                tmp += ", ";
            tmp += N.ToString();
        }
        tmp += " ]";
        return tmp;
    }
    public override string ToString(string aPrefix)
    {
        string tmp = "[ ";
        foreach (JSONNode N in m_List)
        {
            // After the first item the string is longer than 3, so later items are preceded by ",
            // ".
            if (tmp.Length > 3)
                tmp += ", ";
            tmp += "\n" + aPrefix + "   ";
            tmp += N.ToString(aPrefix + "   ");
        }
        tmp += "\n" + aPrefix + "]";
        return tmp;
    }
    public override void Serialize (System.IO.BinaryWriter aWriter)
	{
		// Binary layout: the Array tag byte, the child count as an int, then each child serialized
		// in order.
		aWriter.Write((byte)JSONBinaryTag.Array);
		aWriter.Write(m_List.Count);
		for(int i = 0; i < m_List.Count; i++)
		{
			m_List[i].Serialize(aWriter);
		}
	}
}
}
