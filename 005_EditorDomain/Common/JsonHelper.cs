using Newtonsoft.Json;

namespace Editor.Domain.Common
{
    /// <summary> JSON text of the values the rows and settings keep as text (lists, settings). </summary>
    public static class JsonHelper
    {
        public static string SerializeObject(object aValue)
        {
            return JsonConvert.SerializeObject(aValue);
        }

        /// <summary> The value the text holds; null for an empty text. </summary>
        public static T Deserialize<T>(string aJson)
        {
            return JsonConvert.DeserializeObject<T>(aJson);
        }
    }
}
