/*
 * Parses JSON text into a JsonData tree by recursive descent. Parse wraps the text in a reader,
 * and ReadValue pulls one token at a time from Read. Scalar tokens become JsonData, and the method
 * recurses for array elements and object members. Peek looks at the next structural character
 * without consuming it, so an empty [] or {} can be detected before a value is read. Only the
 * first value is read, and any text after it stays unread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Json
{
  public class JsonReader
  {
    StringReader reader;
    char[] stringTerminators = new char[] { '\"' };
    char[] numericOrValueTerminators = new char[] { ',', ']', '}' };
    
    public JsonReader(string json)
    {
      reader = new StringReader(json);
    }

    static CultureInfo cultureInfo = CultureInfo.GetCultureInfo("en-US");

    public JsonItem Peek()
    {
      // Whitespace is consumed while peeking. At end of input Peek returns -1, whose cast matches
      // no case below, so null comes back.
      char c = (char)reader.Peek();
      while (c == ' ' || c == '\t' || c == '\n' || c == '\r')
      {
        reader.Read();
        c = (char)reader.Peek();
      }

      if (c == '[')
      {
        return new JsonItem(JsonItemType.ArrayStart, null);
      }
      if (c == ',')
      {
        return new JsonItem(JsonItemType.ArrayObjectNext, null);
      }
      if (c == ']')
      {
        return new JsonItem(JsonItemType.ArrayEnd, null);
      }
      if (c == '{')
      {
        return new JsonItem(JsonItemType.ObjectStart, null);
      }
      if (c == '}')
      {
        return new JsonItem(JsonItemType.ObjectEnd, null);
      }
      if (c == ':')
      {
        return new JsonItem(JsonItemType.KeyValueSeparator, null);
      }

      return null;
    }

    JsonItem Read()
    {
      bool parsing = false;
      while (!parsing)
      {
        // At end of input Read returns -1; its cast matches no case below and reaches the
        // Unexpected character exception.
        char c = (char)reader.Read();
        if (c == ' ')
          continue;
        if (c == '\r')
          continue;
        if (c == '\n')
          continue;
        if (c == '\t')
          continue;

        if (c == '[')
        {
          return new JsonItem(JsonItemType.ArrayStart, null);
        }
        if (c == ',')
        {
          return new JsonItem(JsonItemType.ArrayObjectNext, null);
        }
        if (c == ']')
        {
          return new JsonItem(JsonItemType.ArrayEnd, null);
        }
        if (c == '{')
        {
          return new JsonItem(JsonItemType.ObjectStart, null);
        }
        if (c == '}')
        {
          return new JsonItem(JsonItemType.ObjectEnd, null);
        }
        if (c == ':')
        {
          return new JsonItem(JsonItemType.KeyValueSeparator, null);
        }
        if (c == '"')
        {
          return new JsonItem(JsonItemType.String, ReadString());
        }
        if (char.IsDigit(c) || c == '-')
        {
          return new JsonItem(JsonItemType.Decimal, ReadDecimal(c));
        }
        // Any n starts a null check, which throws unless the word is null in some letter case.
        if (char.ToLower(c) == 'n' && CheckNull(c))
        {
          return new JsonItem(JsonItemType.Null, null);
        }
        if (char.ToLower(c) == 't' || char.ToLower(c) == 'f')
        {
          // Booleans keep their text; ReadBoolean validates it with bool.Parse.
          return new JsonItem(JsonItemType.Boolean, ReadBoolean(c));
        }

        throw new Exception("Unexpected character " + c);
      }
      return null;
    }

    string ReadString()
    {
      return ReadString(stringTerminators, true);
    }

    string ReadDecimal(char firstCharacter)
    {
      // Reads up to the next ',', ']' or '}' without consuming it, so Read returns that character
      // as the following token. Numbers, booleans and null must therefore be followed by one of
      // these, since end of input makes ReadString throw.
      string val = firstCharacter.ToString() + ReadString(numericOrValueTerminators, false);
      // Used only for validation: decimal.Parse throws FormatException for text such as -1x.
      // Trailing whitespace is allowed here and trimmed below, so "-12.5 " becomes "-12.5".
      decimal.Parse(val, NumberStyles.Number | NumberStyles.AllowExponent, cultureInfo);
      return val.Trim();
    }

    bool CheckNull(char firstCharacter)
    {
      string val = firstCharacter.ToString() + ReadString(numericOrValueTerminators, false);
      if (val.ToLower().Trim() != "null")
      {
        throw new Exception("Wrong");
      }
      return true;
    }

    string ReadBoolean(char firstCharacter)
    {
      string val = firstCharacter.ToString() + ReadString(numericOrValueTerminators, false);
      bool.Parse(val);
      return val.Trim();
    }

    /// <summary>
    /// With eatTerminator each character is read and the closing quote is consumed. Otherwise
    /// characters are peeked and consumed only after being appended, so the terminator stays in the
    /// stream.
    /// </summary>
    string ReadString(char[] terminators, bool eatTerminator)
    {
      StringBuilder builder = new StringBuilder();
      while (true)
      {
        int val;
        if (eatTerminator)
          val = reader.Read();
        else
          val = reader.Peek();
        
        if (val == -1)
        {
          throw new Exception("Unexpected ending");
        }

        char ch = (char)val;
        if (Array.IndexOf(terminators, ch) != -1)
          return builder.ToString();

        if (ch == '\\')
        {
          val = reader.Read();
          if (val == -1)
          {
            throw new Exception("Unexpected ending");
          }

          // In a quoted string, n, t, r, b and f map to control characters and u reads four hex
          // digits. Any other escaped character, such as a quote, backslash or slash, is kept as
          // itself.
          ch = (char)val;
          if (ch == 'n')
          {
            ch = '\n';
          }
          else if(ch == 't')
          {
            ch = '\t';
          }
          else if(ch == 'r')
          {
            ch = '\r';
          }
          else if(ch == 'b')
          {
            ch = '\b';
          }
          else if(ch == 'f')
          {
            ch = '\f';
          }
          else if (ch == 'u')
          {
            uint value = HexCharToInt((char)reader.Read());
            value = (value << 4) + HexCharToInt((char)reader.Read());
            value = (value << 4) + HexCharToInt((char)reader.Read());
            value = (value << 4) + HexCharToInt((char)reader.Read());
            ch = (char)value;
          }
        }

        builder.Append(ch);
        if (!eatTerminator) reader.Read();
      }
    }

    uint HexCharToInt(char ch)
    {
      // Accepts both letter cases; any other character, including the cast of end of input,
      // throws.
      ch = char.ToLowerInvariant(ch);
      if (ch == '0') return 0;
      if (ch == '1') return 1;
      if (ch == '2') return 2;
      if (ch == '3') return 3;
      if (ch == '4') return 4;
      if (ch == '5') return 5;
      if (ch == '6') return 6;
      if (ch == '7') return 7;
      if (ch == '8') return 8;
      if (ch == '9') return 9;
      if (ch == 'a') return 10;
      if (ch == 'b') return 11;
      if (ch == 'c') return 12;
      if (ch == 'd') return 13;
      if (ch == 'e') return 14;
      if (ch == 'f') return 15;
      throw new Exception("Invalid hex char " + ch);
    }

    public static JsonData Parse(string json)
    {
      return ReadValue(new JsonReader(json));
    }

    static JsonData ReadValue(JsonReader reader)
    {
      JsonItem item = reader.Read();
      switch (item.token)
      {
        case JsonItemType.String:
        case JsonItemType.Decimal:
        case JsonItemType.Boolean:
        case JsonItemType.Null:
          return new JsonData(item);
        case JsonItemType.ArrayStart:
          JsonData arr = JsonData.CreateArray();
          while(true)
          {
            // Checking for ] before reading a value lets an empty array close. The check also runs
            // after each comma, so [1,] is accepted.
            var nextItem = reader.Peek();
            if (nextItem != null && nextItem.token == JsonItemType.ArrayEnd)
            {
              reader.Read();
              break;
            }

            JsonData value = ReadValue(reader);
            arr.Array.Add(value);

            JsonItem separator = reader.Read();

            if (separator.token == JsonItemType.ArrayEnd)
            {
              break;
            }
            if (separator.token != JsonItemType.ArrayObjectNext)
            {
              throw new Exception("Wrong array separator.");
            }
          }
          return arr;
        case JsonItemType.ObjectStart:
          JsonData obj = JsonData.CreateObject();
          while (true)
          {
            var nextItem = reader.Peek();
            if (nextItem != null && nextItem.token == JsonItemType.ObjectEnd)
            {
              reader.Read();
              break;
            }

            // Keys are read as full values and must be quoted strings; a number key becomes Int
            // and is rejected.
            JsonData key = ReadValue(reader);
            if (!key.IsString)
            {
              throw new Exception("Property name should be a string.");
            }
            JsonItem nameSeparator = reader.Read();
            if (nameSeparator.token != JsonItemType.KeyValueSeparator)
            {
              throw new Exception("Wrong key/value separator.");
            }
            JsonData value = ReadValue(reader);
            // Dictionary.Add throws ArgumentException on a repeated key.
            obj.Object.Add(key.GetString(), value);

            JsonItem separator = reader.Read();
            if (separator.token == JsonItemType.ObjectEnd)
            {
              break;
            }
            if (separator.token != JsonItemType.ArrayObjectNext)
            {
              throw new Exception("Wrong object separator.");
            }
          }
          return obj;
        default:
          throw new Exception("Wrong Json Format.");
      }
    }
  }
}
