// Part of the SimpleJSON stand-in: a JSON array.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < m_List.Count ? m_List[index] : new JSONNode(); }
            set { if (index >= 0 && index < m_List.Count) m_List[index] = value; else m_List.Add(value); }
        }

        public override int Count { get { return m_List.Count; } }

        public override void Add(string key, JSONNode item)
        {
            m_List.Add(item);
        }

        internal override void Write(StringBuilder text)
        {
            text.Append('[');
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0) text.Append(',');
                m_List[i].Write(text);
            }
            text.Append(']');
        }
    }
}
