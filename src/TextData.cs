/// <summary>
/// Stores text strings in TextPrefs as Base64 UTF-8 under per-id keys and reads them back, decoding
/// tags and entities. GetTextByID returns a placeholder showing the id when that id is not
/// recorded.
/// </summary>
public class TextData {
  public TextData() {
  }

  public static string GetTextByID( int id )
  {
    string text = "?????(TextID:" + id + ")";
    string textIdKey = "TextID" + id;
    string textStringKey = "TextString" + id;
    int readID = TextPrefs.GetInt( textIdKey, 0 );
    // An id saved as zero or negative also reads back as the placeholder.
    if ( readID <= 0 ) {
      return text;
    }
    string textString = TextPrefs.GetString( textStringKey, string.Empty );
    text = Utility.ConvertTagAuto( System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( textString ) ) );
    text = Utility.EntityDecode( text );
    return text;
  }

  public static void SaveAddText( int textID, string textString )
  {
    string textIdKey = "TextID" + textID;
    string textStringKey = "TextString" + textID;
    string encodedText = System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes( textString ) );
    TextPrefs.SetInt( textIdKey, textID );
    TextPrefs.SetString( textStringKey, encodedText );
  }
}
