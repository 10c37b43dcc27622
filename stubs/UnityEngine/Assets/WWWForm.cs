// Stand-in for Unity's UnityEngine.WWWForm (not the engine): form fields sent URL-encoded
// (application/x-www-form-urlencoded) as the body of a WWW post.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Fields keep their order and duplicates; data rebuilds the body, like a=1&amp;b=2, each time
    /// it is read.
    /// </summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public byte[] data
        {
            get
            {
                StringBuilder body = new StringBuilder();
                foreach (KeyValuePair<string, string> field in fields)
                {
                    if (body.Length > 0) body.Append('&');
                    body.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value));
                }
                return Encoding.UTF8.GetBytes(body.ToString());
            }
        }
    }
}
