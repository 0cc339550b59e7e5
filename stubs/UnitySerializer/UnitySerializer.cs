// Stand-in for UnitySerializer: its JSON form, handed on to System.Text.Json with fields included.
using System.Text.Json;

namespace Serialization
{
    public static class UnitySerializer
    {
        public static string JSONSerialize(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
