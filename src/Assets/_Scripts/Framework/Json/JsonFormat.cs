/*
 * Pretty-prints JSON text in one pass. Outside string literals it starts a new line after each
 * opening bracket and comma and before each closing bracket, indents four spaces per nesting
 * level, and adds a space after each colon. Characters inside quotes are copied unchanged, and
 * existing whitespace is kept.
 */
using System.Text;

namespace Json
{
  public class JsonFormat
  {
    const string INDENT_STRING = "    ";

    public static string Format(string str)
    {
      int indentation = 0;
      bool inQuotes = false;
      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < str.Length; i++)
      {
        char ch = str[i];
        switch (ch)
        {
          case '{':
          case '[':
            sb.Append(ch);
            if (!inQuotes)
            {
              indentation++;
              sb.AppendLine();
              for (int j = 0; j < indentation; j++) 
                sb.Append(INDENT_STRING);
            }
            break;
          case '}':
          case ']':
            if (!inQuotes)
            {
              indentation--;
              sb.AppendLine();
              for (int j = 0; j < indentation; j++) 
                sb.Append(INDENT_STRING);
            }
            sb.Append(ch);
            break;
          case '"':
            sb.Append(ch);
            bool escaped = false;    
            int index = i;
            // A quote is escaped only when an odd number of backslashes precede it. In \" one
            // backslash sets escaped, while in \\" two backslashes flip it back, so that quote
            // toggles the string state.
            while (index > 0 && str[--index] == '\\') 
              escaped = !escaped;
            if (!escaped)
							inQuotes = !inQuotes;
            break;
          case ',':
            sb.Append(ch);
						if (!inQuotes) 
            {
							sb.AppendLine();
							for (int j = 0; j < indentation; j++) 
                sb.Append(INDENT_STRING);
						}
            break;
          case ':':
						sb.Append(ch);
						if (!inQuotes)
							sb.Append(" ");
						break;
          default:
						sb.Append(ch);
						break;
        }
      }
			return sb.ToString();
		}
  }
}
