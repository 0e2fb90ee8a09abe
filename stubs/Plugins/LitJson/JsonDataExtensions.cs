// Bridges LitJson.JsonData.hasKey, which the game's LitJson copy had and the LitJson 0.19.0 package
// lacks, onto the package's ContainsKey.
namespace LitJson
{
    public static class JsonDataExtensions
    {
        public static bool hasKey(this JsonData data, string key)
        {
            return data.IsObject && data.ContainsKey(key);
        }
    }
}
