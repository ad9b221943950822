// Part of the SimpleJSON stand-in: a JSON object, whose keys keep their order.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> m_Items = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNode this[string key]
        {
            get
            {
                int i = m_Items.FindIndex(p => p.Key == key);
                return i >= 0 ? m_Items[i].Value : new JSONNode();
            }
            set
            {
                int i = m_Items.FindIndex(p => p.Key == key);
                if (i >= 0) m_Items[i] = new KeyValuePair<string, JSONNode>(key, value);
                else m_Items.Add(new KeyValuePair<string, JSONNode>(key, value));
            }
        }

        public override int Count { get { return m_Items.Count; } }

        public override void Add(string key, JSONNode item)
        {
            this[key] = item;
        }

        internal override void Write(StringBuilder text)
        {
            text.Append('{');
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (i > 0) text.Append(',');
                Quote(text, m_Items[i].Key);
                text.Append(':');
                m_Items[i].Value.Write(text);
            }
            text.Append('}');
        }
    }
}
