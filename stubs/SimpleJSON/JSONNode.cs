// Part of the SimpleJSON stand-in: a JSON value. A key or index that is not there gives an empty
// node, whose Value is "" and whose numbers are 0, so that a reader need not check each step.
using System.Text;

namespace SimpleJSON
{
    public class JSONNode
    {
        public virtual JSONNode this[string key]
        {
            get { return new JSONNode(); }
            set { }
        }

        public virtual JSONNode this[int index]
        {
            get { return new JSONNode(); }
            set { }
        }

        public virtual int Count { get { return 0; } }

        public virtual string Value { get { return string.Empty; } }

        public JSONArray AsArray { get { return this as JSONArray; } }

        public int AsInt
        {
            get
            {
                double.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double v);
                return (int)v;
            }
        }

        public virtual void Add(string key, JSONNode item) { }

        public override string ToString()
        {
            var text = new StringBuilder();
            Write(text);
            return text.ToString();
        }

        internal virtual void Write(StringBuilder text) { text.Append("null"); }

        internal static void Quote(StringBuilder text, string s)
        {
            text.Append(System.Text.Json.JsonSerializer.Serialize(s));
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s, false);
        }
    }
}
