// Part of the plain Firebase stand-in: a named value sent with an analytics event.
namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string name, string value) { }

        public Parameter(string name, long value) { }

        public Parameter(string name, double value) { }
    }
}
