// Stand-in for MiniJSON (OurMiniJSON.Json): serialises lists, dictionaries and plain values to JSON text.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace OurMiniJSON
{
    public static class Json
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj, s_Options);
        }
    }
}
