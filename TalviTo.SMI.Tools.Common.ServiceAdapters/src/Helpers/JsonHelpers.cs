/*
 * Converts objects to JSON text and HTTP content with System.Text.Json and reads HTTP responses
 * back with Newtonsoft.Json, so the two directions follow different serializer rules.
 */
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TalviTo.SMI.Tools.Common.ServiceAdapters.Helpers;

public class JsonHelpers
{
    public static string CreateJsonSerializedContent(object obj)
    {
        // Produces indented output that keeps null-valued properties, for readable text rather
        // than request bodies.
        var serializedData = System.Text.Json.JsonSerializer.Serialize(obj, new JsonSerializerOptions
        {
            WriteIndented = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.Never
        });
        return serializedData;            
    }
    
    public static StringContent Serialize(object obj)
    {
        return new StringContent(System.Text.Json.JsonSerializer.Serialize(obj), Encoding.UTF8, "application/json");
    }

    public static T DeserializeResponse<T>(HttpResponseMessage response)
    {
        // Waits synchronously for the response body, then deserializes it.
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result, new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include
        });
    }
}
