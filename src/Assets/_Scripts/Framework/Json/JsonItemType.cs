/*
 * Token kinds for JSON reading: literal values and structural markers.
 */
namespace Json
{
  public enum JsonItemType
  {
    Null,
    String,
    Decimal,
    Boolean,
    ArrayStart,
    ArrayObjectNext,
    ArrayEnd,
    ObjectStart,
    ObjectEnd,
    KeyValueSeparator
  }
}
