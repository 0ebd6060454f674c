/*
 * Contract for objects that write themselves into a JsonData value.
 */
namespace Json
{
  public interface IJsonSerializer
  {
    void ToJsonData(JsonData json);
  }
}
