// Stand-in for the Unity engine's AndroidJavaObject: a Java object of the Android device, which
// is not there: calls into it do nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void CallStatic(string methodName, params object[] args) { }
    }
}
