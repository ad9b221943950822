// Part of the SimpleJSON stand-in: a string, number, true, false or null value. Numbers and the
// literals keep their text and are written back without quotes.
using System.Text;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        readonly string m_Data;
        readonly bool m_Literal;

        internal JSONData(string data, bool literal)
        {
            m_Data = data ?? string.Empty;
            m_Literal = literal;
        }

        public override string Value { get { return m_Literal && m_Data == "null" ? string.Empty : m_Data; } }

        internal override void Write(StringBuilder text)
        {
            if (m_Literal) text.Append(m_Data);
            else Quote(text, m_Data);
        }
    }
}
