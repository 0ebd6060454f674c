/*
 * Value kinds a JSON node holds, with numbers split into Int and Double.
 */
namespace Json
{
  public enum JsonType
  {
    Null,
    String,
    Int,
    Double,
    Boolean,
    Array,
    Object
  }
}
