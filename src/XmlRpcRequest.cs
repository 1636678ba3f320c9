/*
 * Builds an XML-RPC methodCall body as plain strings. CreateHeader opens methodCall and params,
 * and the parameter builders produce param or bare value fragments. CreateFooter closes both, and
 * the caller joins the pieces in that order. CreateValueArray and CreateValueMixed reuse
 * CreateValue with isArray true to nest scalars inside array data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Specialized;

/// <summary>
/// XmlRpcリクエスト
/// </summary>
public class XmlRpcRequest
{
    /// <summary>
    /// 送信パラメータの追加
    /// </summary>
    /// <param name="parentField">親パラメータ</param>
    /// <param name="childField">子パラメータ</param>
    /// <returns>親パラメータ</returns>
    public static OrderedDictionary[] AddValueTable(OrderedDictionary[] parentField, OrderedDictionary childField)
    {
        // Array.Resize allocates a new array and copies the elements into it, so the caller's
        // array is left as it was and the returned one must be kept. Each call copies the whole
        // array, and a null parentField throws at Length.
        int _idx = parentField.Length;
        System.Array.Resize(ref parentField, _idx + 1);
        parentField[_idx] = childField;

        return parentField;
    }

    /// <summary>
    /// アレイのリクエストパラメータを生成
    /// </summary>
    /// <param name="array">リクエストパラメータ本体</param>
    /// <returns>リクエストパラメータ</returns>
    public static string ConvertArray(string[] array)
    {
        string fieldToken = string.Empty;

        // Produces one complete <param> holding a single array.
        fieldToken += "<param>\n<value>\n<array>\n<data>\n";
        for (int cnt=0;cnt<array.Length;cnt++)
        {
            // Elements are appended as given, with no separator or wrapping, so each must already
            // be a complete <value> fragment.
            fieldToken += array[cnt];
        }
        fieldToken += "</data>\n</array>\n</value>\n</param>\n";

        return fieldToken;
    }

    /// <summary>
    /// 数値 と 文字列 のリクエストパラメータを生成
    /// </summary>
    /// <param name="field">数値 と 文字列 パラメータ</param>
    /// <param name="fieldArray">配列パラメータ</param>
    /// <returns>リクエストパラメータ</returns>
    public static string CreateValueMixed(OrderedDictionary field, OrderedDictionary[] fieldArray)
    {
        string fieldToken = string.Empty;

        // Produces a single array value whose data holds the field's scalars first and the nested
        // array from CreateValueArray after them. There is no <param> wrapper, so the caller adds
        // one.
        fieldToken += "<value>\n<array>\n<data>\n";
        fieldToken += CreateValue(field, true);
        fieldToken += CreateValueArray(fieldArray);
        fieldToken += "</data>\n</array>\n</value>\n";

        return fieldToken;
    }

    /// <summary>
    /// 配列のリクエストパラメータを生成
    /// </summary>
    /// <param name="fieldArray">配列のパラメータ</param>
    /// <returns>リクエストパラメータ</returns>
    public static string CreateValueArray(OrderedDictionary[] fieldArray)
    {
        string fieldToken = string.Empty;

        // Example: the dictionaries {a:1} and {b:"x"} yield an array of two arrays, the first
        // holding <value><int>1</int></value> and the second <value><string>x</string></value>.
        // Dictionary keys are never written.
        fieldToken += "<value>\n<array>\n<data>\n";
        for (int cnt = 0; cnt < fieldArray.Length; cnt++)
        {
            fieldToken += "<value>\n<array>\n<data>\n";
            fieldToken += CreateValue(fieldArray[cnt], true);
            fieldToken += "</data>\n</array>\n</value>\n";
        }
        fieldToken += "</data>\n</array>\n</value>\n";

        return fieldToken;
    }

    /// <summary>
    /// 数値 と 文字列 のリクエストパラメータを生成
    /// </summary>
    /// <param name="field">数値 と 文字列 パラメータ</param>
    /// <param name="isArray">配列化のフラグ(デフォルトfalse)</param>
    /// <returns>リクエストパラメータ</returns>
    public static string CreateValue(OrderedDictionary field, bool isArray=false)
    {
        string fieldToken = string.Empty;

        // 送信パラメータ配列で設定してくる本数分取得
        foreach (System.Collections.DictionaryEntry itr in field)
        {
            // 型情報の文字と送信する値を初期化
            string fieldType = "int";
            // A null value throws here. Only the values and their order are sent, never the keys.
            System.Type valueType = itr.Value.GetType();
            string value = itr.Value.ToString();

            // 型情報ごとの処理
            if (valueType == typeof(string))
            {
                fieldType = "string";
                // Only strings pass through Utility.EntityEncode, while numbers are written as
                // ToString gives them.
                value = Utility.EntityEncode(value);
            }
            // Types other than string and float keep the default int tag with their ToString text.
            if (valueType == typeof(float))
            {
                fieldType = "float";
            }
            if (valueType == typeof(int))
            {
                fieldType = "int";
            }

            // 配列である場合も文字列を生成
            if (isArray == false)
            {
                // With isArray true the value stays bare so it can sit inside an array's data.
                // Otherwise each entry becomes its own <param>.
                fieldToken += "<param>\n";
            }
            fieldToken += "<value>\n<" + fieldType + ">" + value + "</" + fieldType + ">\n</value>\n";
            if (isArray == false)
            {
                fieldToken += "</param>\n";
            }
        }

        return fieldToken;
    }

    /// <summary>
    /// リクエスト ヘッダー情報の生成
    /// </summary>
    /// <param name="methodName">呼び出すメソッド名</param>
    /// <returns>リクエスト パラメータ</returns>
    public static string CreateHeader(string methodName)
    {
        string sendStr  = string.Empty;
        // methodName is inserted as given. The header leaves <params> open for the parameter
        // strings, and CreateFooter closes it.
        sendStr = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n"
            + "<methodCall>\n"
            + "<methodName>" + methodName + "</methodName>\n"
            + "<params>\n";

        return sendStr;
    }

    /// <summary>
    /// リクエスト フッター情報の生成
    /// </summary>
    /// <returns>リクエスト パラメータ</returns>
    public static string CreateFooter()
    {
        string sendStr = string.Empty;

        sendStr = "</params>\n</methodCall>";

        return sendStr;
    }
}
