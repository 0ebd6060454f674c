/*
 * Represents one JSON value as a tagged union. The type field selects which storage field is live:
 * a list for arrays, a string-keyed dictionary for objects, or the scalar's text in value for
 * strings, numbers and booleans. Values are built from CLR primitives through the constructors and
 * the Create/From helpers, or from tokens read by JsonReader through the JsonItem constructor.
 * Typed getters check the tag and parse the stored text back, throwing InvalidCastException on a
 * mismatch. ToJsonString walks the tree to produce compact JSON text, and Equals and Clone recurse
 * through arrays and objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Json
{
  public class JsonData : IEquatable<JsonData>
  {
    List<JsonData> valueArray;
    Dictionary<string, JsonData> valueObject;
    /// <summary>
    /// Scalar payload kept as text: numbers in the form they were written or formatted, booleans as
    /// their literal, strings unescaped. The getters parse it again on every call.
    /// </summary>
    string value;
    JsonType type;
    
    public JsonData(string obj)
    {
      this.type = JsonType.String;
      this.value = obj;
    }

    public JsonData(byte obj)
    {
      this.type = JsonType.Int;
      this.value = obj.ToString();
    }

    public JsonData(sbyte obj)
    {
      this.type = JsonType.Int;
      this.value = obj.ToString();
    }

    public JsonData(short obj)
    {
      this.type = JsonType.Int;
      this.value = obj.ToString();
    }

    public JsonData(ushort obj)
    {
      this.type = JsonType.Int;
      this.value = obj.ToString();
    }

    public JsonData(int obj)
    {
      this.type = JsonType.Int;
      this.value = obj.ToString();
    }

    public JsonData(uint obj)
    {
      this.type = JsonType.Int;
      this.value = obj.ToString();
    }

    public JsonData(long obj)
    {
      this.type = JsonType.Int;
      this.value = obj.ToString();
    }

    public JsonData(ulong obj)
    {
      this.type = JsonType.Int;
      this.value = obj.ToString();
    }

    public JsonData(float obj)
    {
      this.type = JsonType.Double;
      // The en-US culture keeps '.' as the decimal separator whatever the device culture is, so
      // 1.5f is stored as "1.5" and parses back in GetDouble.
      this.value = obj.ToString(cultureInfo);
    }

    public JsonData(double obj)
    {
      this.type = JsonType.Double;
      this.value = obj.ToString(cultureInfo);
    }

    public JsonData(bool obj)
    {
      this.type = JsonType.Boolean;
      // bool.ToString gives "True" or "False"; lowercasing yields the JSON literals true and
      // false.
      this.value = obj.ToString().ToLower();
    }

    public JsonData(List<JsonData> arr)
    {
      this.type = JsonType.Array;
      // The list is stored by reference, so later changes to arr show in this value.
      this.valueArray = arr;
    }

    public JsonData(Dictionary<string, JsonData> obj)
    {
      this.type = JsonType.Object;
      this.valueObject = obj;
    }

    /// <summary>
    /// Converts a scalar token from JsonReader; structural tokens reach the default branch and
    /// throw.
    /// </summary>
    public JsonData(JsonItem item)
    {
      switch (item.token)
      {
        case JsonItemType.Null:
          this.type = JsonType.Null;
          this.value = null;
          break;
        case JsonItemType.String:
          this.type = JsonType.String;
          this.value = item.Value;
          break;
        case JsonItemType.Decimal:
          double result = 0.0;
          // The text must first parse as a double. It is then tagged Int if it also parses as long
          // or ulong, and Double otherwise. For example, "42" is Int, "18446744073709551615" fails
          // long but fits ulong so is Int, and "1.5" and "1e3" fail both integer parses and become
          // Double. The original text is stored in every case.
          if (Double.TryParse(item.Value, NumberStyles.Float, cultureInfo, out result))
          {
            long l;
            ulong ul;
            if (long.TryParse(item.Value, out l))
            {
              this.type = JsonType.Int;
            }
            else if (ulong.TryParse(item.Value, out ul))
            {
              this.type = JsonType.Int;
            }
            else
            {
              this.type = JsonType.Double;
            }
          }
          else
          {
            throw new Exception("Numeric value expected.");
          }
          
          this.value = item.Value;
          break;
        case JsonItemType.Boolean:
          bool b = true;
          // Boolean.TryParse ignores case, so the text is kept as read; ToJsonString lowercases it
          // on output.
          if (!Boolean.TryParse(item.Value, out b))
          {
            throw new Exception("Boolean value expected.");
          }
          else
          {
            this.type = JsonType.Boolean;
            this.value = item.Value;
          }
          break;
        default:
          throw new Exception(typeof(JsonItemType).ToString() + item.token + " is not supported.");
      }
    }

    /// <summary>
    /// Builds a default value for each tag: an empty list or dictionary, "0" for numbers, "true"
    /// for booleans. String and Null leave value null, and a String with null text is written as
    /// null.
    /// </summary>
    public JsonData(JsonType type)
    {
      this.type = type;
      switch (type)
      {
        case JsonType.Array:
          this.valueArray = new List<JsonData>();
          break;
        case JsonType.Object:
          this.valueObject = new Dictionary<string, JsonData>();
          break;
        case JsonType.Int:
        case JsonType.Double:
          this.value = 0.ToString();
          break;
        case JsonType.Boolean:
          this.value = true.ToString().ToLower();
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Shared by the float and double constructors and by GetDouble, so numbers round-trip with a
    /// '.' separator.
    /// </summary>
    static CultureInfo cultureInfo = CultureInfo.GetCultureInfo("en-US");

    public static JsonData CreateArray()
    {
      return new JsonData(JsonType.Array);
    }

    public static JsonData CreateObject()
    {
      return new JsonData(JsonType.Object);
    }

    /// <summary>
    /// Creates a new Null instance on every access, so test with IsNull rather than by comparing
    /// references.
    /// </summary>
    public static JsonData Null
    {
      get
      {
        return new JsonData(JsonType.Null);
      }
    }

    public static JsonData FromObject<T>(T obj) where T : IJsonSerializer
    {
      // Starts from an empty object and lets the serializer add its fields to it.
      JsonData json = JsonData.CreateObject();
      obj.ToJsonData(json);
      return json;
    }

    public static JsonData FromBytes(byte[] obj)
    {
      // Byte arrays are stored as a Base64 string; GetBytes reverses this.
      return new JsonData(Convert.ToBase64String(obj));
    }

    public static JsonData FromDict<TKey, TValue>(Dictionary<TKey, TValue> dict, Func<TKey, JsonData> keyFun, Func<TValue, JsonData> valueFun)
    {
      Dictionary<string, JsonData> result = new Dictionary<string, JsonData>();
      foreach (var kv in dict)
      {
        // Each key is converted with keyFun and read back with GetString, so keyFun must yield a
        // String or Int value (an int key 5 becomes "5"). Two keys that map to the same text make
        // Dictionary.Add throw.
        result.Add(keyFun(kv.Key).GetString(), valueFun(kv.Value));
      }

      return new JsonData(result);
    }

    public static JsonData FromList<TValue>(List<TValue> list, Func<TValue, JsonData> fun)
    {
      // ConvertAll builds a new list and keeps the element order.
      return new JsonData(list.ConvertAll(el => fun(el)));
    }

    public static JsonData FromEnum(object obj)
    {
      return new JsonData(JsonSerializer.SerializeEnum(obj.GetType(), obj));
    }

    public static JsonData FromOptional<TValue>(TValue obj, Func<TValue, JsonData> fun) where TValue : class
    {
      // A null reference becomes a JSON null instead of being passed to fun.
      if (obj != null)
      {
        return fun(obj);
      }
      else
      {
        return JsonData.Null;
      }
    }

    public static JsonData FromNullable<TValue>(Nullable<TValue> obj, Func<TValue, JsonData> fun) where TValue : struct
    {
      if (obj.HasValue)
      {
        return fun(obj.Value);
      }
      else
      {
        return JsonData.Null;
      }
    }

    public static JsonData Create(bool obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(byte obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(sbyte obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(short obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(ushort obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(int obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(uint obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(long obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(ulong obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(float obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(double obj)
    {
      return new JsonData(obj);
    }

    public static JsonData Create(string obj)
    {
      return new JsonData(obj);
    }

    public bool GetBoolean()
    {
      // Only the Boolean tag is accepted; Boolean.Parse handles either letter case of the stored
      // text.
      if (type != JsonType.Boolean)
        throw new InvalidCastException("Instance of JsonData doesn't hold a boolean. It holds " + type);

      return Boolean.Parse(this.value);
    }

    public float GetFloat()
    {
      // Narrows the double; values beyond float range become infinity.
      return (float)GetDouble();
    }

    public double GetDouble()
    {
      // Int values are accepted too, since integer text also parses as a double.
      if (type != JsonType.Int && type != JsonType.Double)
        throw new InvalidCastException("Instance of JsonData doesn't hold a double. It holds " + type);

      return Double.Parse(this.value, cultureInfo);
    }

    public sbyte GetSByte()
    {
      // CheckInt also lets String values through, so a quoted number such as "12" parses.
      // Non-numeric text or a value outside the target range makes Parse throw.
      CheckInt();
      return sbyte.Parse(value);
    }

    public byte GetByte()
    {
      CheckInt();
      return byte.Parse(value);
    }

    public Int16 GetInt16()
    {
      CheckInt();
      return Int16.Parse(value);
    }

    public UInt16 GetUInt16()
    {
      CheckInt();
      return UInt16.Parse(value);
    }

    public Int32 GetInt32()
    {
      CheckInt();
      return Int32.Parse(value);
    }

    public UInt32 GetUInt32()
    {
      CheckInt();
      return UInt32.Parse(value);
    }

    public Int64 GetInt64()
    {
      CheckInt();
      return Int64.Parse(value);
    }

    public UInt64 GetUInt64()
    {
      CheckInt();
      return UInt64.Parse(value);
    }
    
    public String GetString()
    {
      // Int values pass too and return their digits as text; this is what lets FromDict take
      // integer keys.
      if (type != JsonType.String && type != JsonType.Int)
        throw new InvalidCastException("Instance of JsonData doesn't hold a string. It holds " + type);

      return this.value;
    }

    public List<JsonData> Array
    {
      get
      {
        // Every tag other than Array throws, including a value created as Null.
        if (this.type == JsonType.Array)
          return this.valueArray;
        throw new InvalidCastException("The JsonData instance has to be initialized first.");
      }
    }

    public Dictionary<string, JsonData> Object
    {
      get
      {
        if (this.type == JsonType.Object)
          return this.valueObject;
        throw new InvalidCastException("Instance of JsonData is not an object. " + this.ToJsonString());
      }
    }

    public byte[] GetBytes()
    {
      if (this.type != JsonType.String)
      {
        throw new InvalidCastException("Instance of JsonData doesn't hold a string");
      }
      // Convert throws FormatException if the text is not valid Base64.
      return Convert.FromBase64String(GetString());
    }

    public T GetEnum<T>()
    {
      return (T)JsonSerializer.DeserializeEnum(typeof(T), GetString());
    }

    public Nullable<T> GetNullable<T>(Func<JsonData, T> fun) where T : struct
    {
      // Null maps to an empty Nullable; any other tag goes to fun, which must do its own type
      // checks.
      if (this.IsNull)
      {
        return null;
      }
      else
      {
        return fun(this);
      }
    }

    public T GetOptional<T>(Func<JsonData, T> fun) where T : class
    {
      if (this.IsNull)
      {
        return null;
      }
      else
      {
        return fun(this);
      }
    }

    public List<T> GetList<T>(Func<JsonData, T> fun)
    {
      // Throws if this is not an array; otherwise converts the elements in order.
      return this.Array.ConvertAll(el => fun(el));
    }

    public Dictionary<TKey, TValue> GetDict<TKey, TValue>(Func<JsonData, TKey> keyFun, Func<JsonData, TValue> valueFun)
    {
      Dictionary<TKey, TValue> res = new Dictionary<TKey, TValue>();
      foreach (var kv in this.Object)
      {
        // Keys are wrapped as String values, so keyFun can use GetString or an integer getter,
        // since IsInt accepts String. For key "7", GetInt32 yields 7. Converted keys that repeat
        // make Add throw.
        res.Add(keyFun(new JsonData(kv.Key)), valueFun(kv.Value));
      }

      return res;
    }

    public T GetObject<T>() where T:IJsonDeserializer, new()
    {
      // Needs a parameterless constructor; the new instance then fills itself from this value.
      T obj = new T();
      obj.FromJsonData(this);
      return obj;
    }

    public T GetObject<T>(Func<JsonData, T> factoryFun) where T:IJsonDeserializer
    {
      // The factory sees the data first, so it can choose which concrete instance to create before
      // FromJsonData fills it.
      T obj = factoryFun(this);
      obj.FromJsonData(this);
      return obj;
    }

    void CheckInt()
    {
      if (!IsInt)
      {
        throw new InvalidCastException("Instance of JsonData doesn't hold an integer. It holds " + this.type);
      }
    }

    public bool CheckField(string fieldName)
    {
      JsonData field;
      // Object throws if this is not an object; a field that holds JSON null counts as absent.
      if (Object.TryGetValue(fieldName, out field))
        return field.IsNull == false;
      return false;
    }

    public bool IsNull
    {
      get
      {
        return this.type == JsonType.Null;
      }
    }

    public bool IsArray
    {
      get
      {
        return this.type == JsonType.Array;
      }
    }

    public bool IsBoolean
    {
      get
      {
        return this.type == JsonType.Boolean;
      }
    }

    public bool IsDouble
    {
      get
      {
        // Int counts as double because GetDouble can read integer text.
        return this.type == JsonType.Double || this.type == JsonType.Int;
      }
    }

    public bool IsInt
    {
      get
      {
        // String counts as int so the integer getters can parse numeric text, which GetDict relies
        // on for keys.
        return this.type == JsonType.Int || this.type == JsonType.String;
      }
    }

    public bool IsObject
    {
      get
      {
        return this.type == JsonType.Object;
      }
    }

    public bool IsString
    {
      get
      {
        return this.type == JsonType.String;
      }
    }

    public bool Equals(JsonData x)
    {
      if (x == null) return false;
      // Values with different tags are never equal, so Int 1 and Double 1.0 differ, as do "1" and
      // 1.
      if (x.type != this.type) return false;
      switch (this.type)
      {
        case JsonType.Null:
          return true;
        case JsonType.Object:
          return CompareObjects(this.valueObject, x.valueObject);
        case JsonType.Array:
          return CompareArrays(this.valueArray, x.valueArray);
        case JsonType.String:
        case JsonType.Int:
        case JsonType.Double:
        case JsonType.Boolean:
          // Scalars compare by their stored text, so Double values written as 1.0 and 1.00 are not
          // equal.
          return string.Equals(this.value, x.value);
        default:
          return false;
      }
    }

    static bool CompareObjects(Dictionary<string, JsonData> first, Dictionary<string, JsonData> second)
    {
      if (first == second)
        return true;

      if (first == null || second == null)
      {
        return false;
      }

      // Equal counts, plus every key of first being found in second, mean both hold the same key
      // set; key order does not matter.
      if (first.Count != second.Count)
        return false;

      foreach (var kv in first)
      {
        JsonData secondVal;
        if (!second.TryGetValue(kv.Key, out secondVal))
        {
          return false;
        }

        if (!kv.Value.Equals(secondVal))
        {
          return false;
        }
      }

      return true;
    }

    static bool CompareArrays(List<JsonData> first, List<JsonData> second)
    {
      if (first == second)
        return true;

      if (first == null || second == null)
      {
        return false;
      }

      if (first.Count != second.Count)
        return false;

      // Arrays compare element by element in order, recursing through Equals.
      for (var i = 0; i < first.Count; ++i)
      {
        if (!first[i].Equals(second[i]))
          return false;
      }

      return true;
    }

    public JsonData Clone()
    {
      // Makes a deep copy: objects and arrays clone each child, so the copy shares no containers
      // with this value.
      switch (this.type)
      {
        case JsonType.Object:
          JsonData obj = JsonData.CreateObject();
          foreach (var kv in valueObject)
          {
            obj.Object[kv.Key] = kv.Value.Clone();
          }
          return obj;
        case JsonType.Array:
          return new JsonData(this.valueArray.ConvertAll(j => j.Clone()));
        case JsonType.String:
          return new JsonData(this.GetString());
        case JsonType.Int:
        case JsonType.Double:
          // Number instances hold only immutable string text, so a shallow copy is enough.
          return (JsonData)this.MemberwiseClone();
        case JsonType.Boolean:
          return new JsonData(this.GetBoolean());
        default:
          // Null lands here and yields a new Null instance.
          return JsonData.Null;
      }
    }

    string ReplaceQuotes(string str)
    {
      // Backslashes are doubled first, so the backslashes added by the later replacements are not
      // doubled again; a"b becomes a\"b.
      return str.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\b", "\\b").Replace("\f", "\\f");
    }

    public string ToJsonString()
    {
      switch (this.type)
      {
        case JsonType.Null:
          return "null";
        case JsonType.Boolean:
          return this.value.ToLower();
        case JsonType.Int:
        case JsonType.Double:
          return this.value;
        case JsonType.String:
          // A String created through JsonData(JsonType.String) has no text and is written as null.
          return this.value == null ? "null" : "\"" + ReplaceQuotes(this.value) + "\"";
        case JsonType.Array:
          StringBuilder arrBuilder = new StringBuilder();
          arrBuilder.Append("[");
          foreach (var jsonData in valueArray)
            arrBuilder.Append(jsonData.ToString() + ",\n");

          if (valueArray.Count > 0)
            arrBuilder.Remove(arrBuilder.Length - 2, 1);
          arrBuilder.Append("]");
          return arrBuilder.ToString();
        case JsonType.Object:
          StringBuilder objBuilder = new StringBuilder();
          objBuilder.Append("{");
          foreach (var key in valueObject.Keys)
            objBuilder.Append("\"" + ReplaceQuotes(key) + "\":" + valueObject[key].ToString() + ",");
          if (valueObject.Count > 0)
            objBuilder.Remove(objBuilder.Length - 1, 1);
          objBuilder.Append("}");
          return objBuilder.ToString();
        default:
          throw new System.Exception("Wrong JsonType");
      }
    }

    public override string ToString()
    {
      // Returns the JSON text; the container branches above rely on this when they call ToString
      // for each child.
      return this.ToJsonString();
    }
  }
}
