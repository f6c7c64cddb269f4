// Stand-in for the JsonFx library's two attributes that the shared data classes carry (NuGet here
// serves no JsonFx). They only mark the fields; the client and the server serialize with JsonFx.
using System;

namespace JsonFx.Json
{
    public class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string jsonName)
        {
        }
    }

    public class JsonIgnoreAttribute : Attribute
    {
    }
}
