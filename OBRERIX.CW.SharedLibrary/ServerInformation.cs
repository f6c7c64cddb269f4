/*
 * Carries a server id and its URL for connecting, serialized under the JSON keys "a" and "b".
 */
using JsonFx.Json;
using System.ComponentModel;

namespace OBRERIX.CW.SharedLibrary
{
    /// <summary>
    /// 伺服器連線資訊
    /// </summary>
    public class ServerInformation
    {
        [DefaultValue(0)]
        [JsonName("a")]
        public int ServerId;

        [DefaultValue(null)]
        [JsonName("b")]
        public string Url;
    }
}
