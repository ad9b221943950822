// Stand-in for the Unity engine's WWWForm: the fields and files of a form that WWW posts, sent
// as multipart form data.
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly MultipartFormDataContent Content = new MultipartFormDataContent();

        public void AddField(string fieldName, string value)
        {
            Content.Add(new StringContent(value ?? string.Empty), fieldName);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            Content.Add(new ByteArrayContent(contents), fieldName, fileName);
        }
    }
}
