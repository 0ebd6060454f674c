/*
 * Contract for objects that fill themselves from a JsonData value.
 */
namespace Json
{
  public interface IJsonDeserializer
  {
    void FromJsonData(JsonData json);
  }
}
