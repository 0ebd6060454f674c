/*
 * Holds one token from JsonReader: its kind and, for strings, numbers and booleans, the text that
 * JsonData's JsonItem constructor converts. ToString shows the text only for those three kinds.
 */
namespace Json
{
  public class JsonItem
  {
    public JsonItemType token;
    public string Value;

    public JsonItem(JsonItemType token, string value)
    {
      this.token = token;
      this.Value = value;
    }

    public override string ToString()
    {
      string s = this.token.ToString();
      if (this.token == JsonItemType.String ||
        this.token == JsonItemType.Boolean ||
        this.token == JsonItemType.Decimal)
        s += ": " + this.Value;
      return s;
    }
  }
}
