using System;
using System.Reflection;

namespace Json
{
  /// <summary>
  /// Maps enum values to their JSON names and back by reflection.
  /// </summary>
  public class JsonSerializer
  {
    // An enum value is written as its name, or as the JsonName of its [JsonEnum] field
    public static string SerializeEnum(Type type, object value)
    {
      // An enum's members are its public static fields. When several share a value, the first one
      // listed is used.
      foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
      {
        if (field.GetValue(null).Equals(value))
        {
          return GetJsonName(field);
        }
      }

      // A value with no member of its own has no name and is rejected.
      throw new Exception(value + " is not a value of " + type);
    }

    // Reads back either form; the JsonName wins over another field's plain name
    public static object DeserializeEnum(Type type, string name)
    {
      FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);

      // This pass runs first, so a JsonName equal to another field's plain name resolves to the
      // field carrying that JsonName.
      foreach (FieldInfo field in fields)
      {
        if (field.Name != name && GetJsonName(field) == name)
        {
          return field.GetValue(null);
        }
      }

      foreach (FieldInfo field in fields)
      {
        if (field.Name == name)
        {
          return field.GetValue(null);
        }
      }

      throw new Exception("'" + name + "' is not a name of " + type);
    }

    static string GetJsonName(FieldInfo field)
    {
      // Without the attribute, or with a null JsonName, the plain field name is used.
      JsonEnumAttribute attribute = (JsonEnumAttribute)Attribute.GetCustomAttribute(field, typeof(JsonEnumAttribute));
      if (attribute != null && attribute.JsonName != null)
      {
        return attribute.JsonName;
      }

      return field.Name;
    }
  }
}
