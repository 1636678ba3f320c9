/*
 * Pulls values out of XML-RPC response text by searching strings and splitting on '<', with no XML
 * parser. The array tag triplets are matched as exact strings with nothing between the tags, so
 * input must be in that compact form. GetArrayString cuts out one whole array, stepping over
 * earlier top-level arrays or nil values with IsNullArray, _GetNullTagPos and the depth counting
 * of _GetEndTagPos. The two value-table methods queue array start positions for _GetValueObjects,
 * which fills one table row per position. AnalyzeSimpleValue flattens every scalar into an
 * OrderedDictionary, and both routes share _IsIgnore and _GetValue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System;

/// <summary>
/// XMLRPC 解析系統.
/// </summary>
public class XmlRpcAnalyze
{
    /// <summary>
    /// 陣列開始タグの名前
    /// </summary>
    const string INDEX_START_NAME = "<value><array><data>";

    /// <summary>
    /// 陣列終了タグの名前
    /// </summary>
    const string INDEX_END_NAME = "</data></array></value>";

    /// <summary>
    /// 陣列null判定名前
    /// </summary>
    const string INDEX_ARRAY_NULL = "<value><nil/></value>";

    /// <summary>
    /// 陣列を含む結果の値配列取得
    /// </summary>
    /// <param name="resultXml">結果XML</param>
    /// <param name="nodeNum">値配列の要素数</param>
    /// <returns>結果から値を抜き出して入れ直す (int, string, date などは2次元配列にすべて入る)</returns>
    public static object[,] GetValueArrayFromArrayString(string resultXml, int nodeNum)
    {
        // 文字列がnullなら値の入れ直さず戻る
        if (resultXml == null)
        {
            return null;
        }

        // Adding 1 moves past the first array-open triplet, so it is never enqueued: the outermost
        // array acts as a wrapper and only arrays after it become rows. With no triplet at all,
        // IndexOf gives -1, the search starts at 0, finds nothing, and the table has zero rows.
        int startSearchPos = resultXml.IndexOf(INDEX_START_NAME) + 1;

        // index開始位置キュー
        Queue _indexQueue = new Queue();

        bool isSearchLoop = false;
        // Each hit is enqueued and the search resumes after it, so nested triplets are enqueued as
        // well, in text order. Example: triplets at 0, 20 and 80 give the queue [20, 80] and two
        // rows, since the triplet is 20 characters long.
        while (!isSearchLoop)
        {
            // index開始位置が無い場合終了
            int _idx = resultXml.IndexOf(INDEX_START_NAME, startSearchPos);
            if (_idx < 0)
            {
                isSearchLoop = true;
            }
            else
            {
                // index開始位置キュー追加
                _indexQueue.Enqueue(_idx);

                // 次の検索位置更新
                startSearchPos = _idx + INDEX_START_NAME.Length;
            }
        }

        // 値配列を取得しておく
        object[,] _valArray = _GetValueObjects(resultXml, _indexQueue, nodeNum);
        return _valArray;
    }

    /// <summary>
    /// 陣列を含む結果の値配列取得(1つの取得のみ、リストを取る場合は、ほかのGetValueArrayFromArrayString関数を使うこと)
    /// </summary>
    /// <param name="resultXml">結果XML</param>
    /// <param name="nodeNum">値配列の要素数</param>
    /// <returns>結果から値を抜き出して入れ直す (int, string, date などは2次元配列にすべて入る)</returns>
    public static object[,] GetValueFromArrayString(string resultXml, int nodeNum)
    {
        // 文字列がnullなら値の入れ直さず戻る
        if (resultXml == null)
        {
            return null;
        }
        
        Queue _indexQueue = new Queue();
        // Unlike GetValueArrayFromArrayString, this keeps the first triplet itself. With a wrapper
        // array, its values and those of any nested arrays up to the first closing triplet all
        // land in the single row.
        int _idx = resultXml.IndexOf(INDEX_START_NAME);
        if (_idx < 0)
        {
            // A missing array gives a table with zero rows and nodeNum columns, unlike the null
            // returned for null input.
            return new object[0, nodeNum];
        }
        _indexQueue.Enqueue(_idx);

        // 値配列を取得しておく
        object[,] _valArray = _GetValueObjects(resultXml, _indexQueue, nodeNum);
        return _valArray;
    }

    /// <summary>
    /// マルチの陣列を含む結果から, 文字列を分割して取得
    /// </summary>
    /// <param name="resultXml">結果XML</param>
    /// <param name="skipArrayNum">スキップ数</param>
    /// <returns>陣列文字列</returns>
    public static string GetArrayString(string resultXml, int skipArrayNum=0) {
        // 文字列がnullなら値の入れ直さず戻る
        if (resultXml == null) {
            return null;
        }

        // 陣列の検索開始位置
        int _arrayStartSearchPos = 1;
        int _arrayEndSearchPos = 0;

        // スキップ数分だけ陣列の検索開始位置を進める。
        if (skipArrayNum > 0) {
            // Each pass steps over one top-level element. A nil element moves the position to its
            // last character '>', which is the 21-character tag minus 1. An array moves it to the
            // index of its matching closing triplet, and the next search starts after that index.
            for (int i=0; i<skipArrayNum; ++i) {
                // nullだった場合は<nil>の文字列検索終了位置を次の検索開始位置にしておく
                if (IsNullArray(resultXml, _arrayStartSearchPos)) {
                    _arrayStartSearchPos = _GetNullTagPos(resultXml, _arrayStartSearchPos)+INDEX_ARRAY_NULL.Length-1;
                }
                // 陣列だった場合は陣列の終了位置(次のデータ開始位置)を確実に取得した後に, 次の検索開始位置にしておく
                else {
                    _arrayStartSearchPos = _GetEndTagPos(resultXml, _arrayStartSearchPos);
                }
            }
        }

        // 陣列開始位置の検索に失敗していたら打ち切り
        if (_arrayStartSearchPos < 0) {
            return null;
        }

        // 陣列がnullだったら処理を打ち切る(valueのみは一旦対象外とする)
        if (IsNullArray(resultXml, _arrayStartSearchPos)) {
            return null;
        }

        // 陣列開始タグの位置検索
        int _startPos =  resultXml.IndexOf(INDEX_START_NAME,_arrayStartSearchPos);
        // Depth counting from the current position gives the index where the matching closing
        // triplet begins, not where it ends.
        _arrayEndSearchPos = _GetEndTagPos(resultXml, _arrayStartSearchPos);

        // 陣列終了タグの位置検索に失敗していたら打ち切り
        if (_arrayEndSearchPos < 0) {
            return null;
        }

        // 陣列終了タグの位置検索
        int _endPos = resultXml.IndexOf(INDEX_END_NAME,_arrayEndSearchPos)+INDEX_END_NAME.Length;

        // 陣列文字列切り出し
        string _retArrayString = resultXml.Substring(_startPos, _endPos-_startPos);

        // 陣列文字列データを返す
        return _retArrayString;
    }

    /// <summary>
    /// Nullの陣列かチェック
    /// </summary>
    /// <param name="resultXml">結果XML</param>
    /// <param name="searchPos">ターゲット検索位置</param>
    /// <returns>Nullか(true=null, false=not null)</returns>
    public static bool IsNullArray(string resultXml, int searchPos) {

        // 文字列がnullなら検索終了
        if (resultXml == null) {
            // Null input counts as nil, which GetArrayString treats as no array.
            return true;
        }
        
        // The element counts as nil when a nil value occurs at or after searchPos and either no
        // array triplet follows or the nil comes before the next array-open. Example: from 0 in
        // <value><nil/></value><value><array><data>..., the nil at 0 precedes the array at 21, so
        // the result is true. A nil found only inside a later array gives false.
        int _nilValuePos = resultXml.IndexOf(INDEX_ARRAY_NULL,searchPos);
        int _arrayValuePos = resultXml.IndexOf(INDEX_START_NAME,searchPos);
        int _arrayEndPos = resultXml.IndexOf(INDEX_END_NAME,searchPos);

        if (_nilValuePos >= 0) {
            if (_arrayValuePos < 0 || _arrayEndPos < 0) {
                return true;
            }
            if (_nilValuePos < _arrayValuePos) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Nullの陣列のタグ位置取得
    /// </summary>
    /// <param name="resultXml">結果XML</param>
    /// <param name="searchPos">ターゲット検索位置</param>
    /// <returns>nullタグの位置(-1=nullではない)</returns>
    private static int _GetNullTagPos(string resultXml, int searchPos) {

        // 文字列がnullなら検索終了
        if (resultXml == null) {
            return -1;
        }
        
        // Uses the same test as IsNullArray but returns the nil tag's index, so GetArrayString can
        // step past it.
        int _nilValuePos = resultXml.IndexOf(INDEX_ARRAY_NULL,searchPos);
        int _arrayValuePos = resultXml.IndexOf(INDEX_START_NAME,searchPos);
        int _arrayEndPos = resultXml.IndexOf(INDEX_END_NAME,searchPos);

        if (_nilValuePos >= 0) {
            if (_arrayValuePos < 0 || _arrayEndPos < 0) {
                return _nilValuePos;
            }
            if (_nilValuePos < _arrayValuePos) {
                return _nilValuePos;
            }
        }
        
        return -1;
    }

    /// <summary>
    /// 子陣列も考慮に入れた陣列終了タグの位置検索
    /// </summary>
    /// <returns>-1=Error</returns>
    /// <param name="resultXml">検索対象の文字列.</param>
    /// <param name="searchPos">検索開始位置(カウントは起点に含まれる).</param>
    private static int _GetEndTagPos(string resultXml, int searchPos) {
        // The loop walks to whichever triplet comes next after searchPos. An open raises _startNum
        // and a close raises _endNum, and the loop stops when the two are equal, which is at the
        // close matching the first open. Trace: open A, open B, close B, close A gives counts 1/0,
        // 2/0, 2/1, 2/2 and returns the index of close A.
        int _startNum = 0;
        int _endNum = 0;

        // 開始タグが見つからずに文字列最後に到達してないかチェック
        if (searchPos < 0) {
            Debug.Log("Argument Is False!");
            return -1;
        }

        // 陣列の開始と終了が一致する陣列終了文字列位置を検索
        do {

            // 次の陣列開始文字列と陣列終了位置を検索
            int _nextStartPos = resultXml.IndexOf(INDEX_START_NAME, searchPos+1);
            int _nextEndPos = resultXml.IndexOf(INDEX_END_NAME, searchPos+1);

            // 開始タグと終了タグがどちらも見つかっていない場合
            if ((_nextStartPos < 0) && (_nextEndPos < 0)) {
                Debug.Log("Start Tag And End Tag Are Not Found!");
                // Neither triplet remains after searchPos, so no matching close exists.
                return -1;
            }
            
            // 開始タグが見つかり, かつ, 開始タグの位置が終了タグの位置より前の場合
            if ((_nextStartPos > 0) && (_nextStartPos) < (_nextEndPos)) {
                // 文字列検索位置を移動し, 陣列開始文字列をカウントした後, search位置、検索を陣列次の開始位置をずらして検索
                searchPos = _nextStartPos;
                _startNum++;
            }
            else {
                // 文字列検索位置を移動し, 陣列終了文字列をカウントした後, search位置、検索を陣列次の開始位置をずらして検索
                searchPos = _nextEndPos;
                // When no open triplet is left, the close is always the one taken.
                _endNum++;
            }
            
            // 陣列開始文字列数, 陣列終了文字列数が特定の数を超えていたら検索終了
            if (_startNum > 1000 || _endNum > 1000) {
                // The 1000 cap on either count makes runaway input end with -1.
                Debug.Log("Start Tag Or End Tag Is Over One Hundred!");
                return -1;
            }
            
        } while (_startNum != _endNum);    // 陣列開始文字列数が陣列終了文字列数と一致するまで終了タグ検索を繰り返す.
        
        // 該当する陣列の終了タグ位置(次データ開始位置)を返す.
        return searchPos;
    }

    /// <summary>
    /// 値を取得し値配列に入れ直す
    /// </summary>
    /// <param name="resultXml">結果XML</param>
    /// <param name="indexQueue">index開始位置キュー</param>
    /// <param name="arrayNodeNum">陣列の要素数</param>
    private static object[,] _GetValueObjects(string resultXml, Queue indexQueue, int arrayNodeNum)
    {
        // 文字列がnullなら値の入れ直さず戻る
        if (resultXml == null)
        {
            return null;
        }

        // 検索開始位置
        int _startPos = 0;

        // 検索終了位置
        int _endPos = 0;
        
        // 配列番号
        int _arrayIdx = 0;

        // 値配列を結果をindex開始位置キュー分作っておく
        object[,] _valArray = new object[indexQueue.Count, arrayNodeNum];

        // index開始位置キュー分ループ
        foreach (object _qVal in indexQueue)
        {
            // 検索開始位置
            _startPos = (int)_qVal;

            //　検索終了位置
            _endPos = resultXml.IndexOf(INDEX_END_NAME, _startPos);

            // 検索開始位置以降、検索終了位置以前の文字列を切り取り
            string _temResult = resultXml.Substring(_startPos, _endPos - _startPos);

            // 切り取った文字列を <で分割
            string[] _resultArray = _temResult.Split(new char[] { '<' });

            // 配列数を初期化しておく
            int _valIdx = 0;

            // 分割文字列の数分取得実行
            for (int i = 0; i < _resultArray.Length; i++)
            {
                // 配列数が渡された配列数より行ってたら無視して取得
                if (_valIdx >= arrayNodeNum)
                {
                    // Each row's text runs from its queued start to the first closing triplet
                    // after it, so a nested array cuts the row short. Fragments past arrayNodeNum
                    // columns are skipped for the rest of the row.
                    continue;
                }

                // '<'を再度付け加える
                string _textLine = "<" + _resultArray[i];
                
                // nil takes its column and stays null
                if (_textLine.CompareTo("<nil/>") == 0)
                {
                    // This check must come before _IsIgnore, which would discard <nil/> and shift
                    // every later value one column to the left.
                    _valIdx++;
                    continue;
                }

                // 読み込まない文字列ならパス
                if (_IsIgnore(_textLine))
                {
                    // Splitting <value><int>1</int></value> leaves only the fragment <int>1 after
                    // this filter.
                    continue;
                }
                
                // 値を対象の値配列に入れなおす
                object _val = _GetValue(_textLine);
                // Rows follow queue order and columns follow the order values appear. Example: the
                // fragment <int>1 stores the integer 1, while any other tag stores its text as a
                // string.
                _valArray[_arrayIdx, _valIdx] = _val;
                _valIdx++;
            }
            
            // 配列のインデックスを加算
            _arrayIdx++;
        }

        // 値配列を返す
        return _valArray;
    }
    
    /// <summary>
    /// 単一のValueを含んだ結果の文字列をToken解析して結果をOrderedDictionaryで返す
    /// </summary>
    /// <param name="resultXml">結果XML</param>
    /// <returns>結果</returns>
	public static OrderedDictionary AnalyzeSimpleValue(string resultXml){
		// Entries are keyed by the fragment's index in the split, not by a running count, so keys
		// have gaps. Example: in <?xml
		// ...?><methodResponse><params><param><value><string>ok</string>..., the fragment
		// string>ok is at index 6, which gives the entry 6 = "ok".
		OrderedDictionary _oDic = new OrderedDictionary ();
		
		// A null resultXml throws here.
		string[] _resultArray = resultXml.Split(new char[] { '<'});
		
		for(int i = 0; i < _resultArray.Length; i++){
			
			string _textLine = "<" + _resultArray[i];
			
			if(_IsIgnore(_textLine)){
				continue;
			}
			
			object _val = _GetValue (_textLine);
			
			// A null value comes only from a fragment with no '>'. Nil values were already dropped
			// by _IsIgnore, so they take no key.
			if (_val == null) {
				continue;
			}
			
			_oDic.Add(i, _val);
		}

		return _oDic;
	}

    /// <summary>
    /// 対象の結果行から値を取得
    /// </summary>
    /// <param name="line">対象行</param>
    /// <returns>値</returns>
	private static object _GetValue(string line){
		// Callers prepend '<', so startTag is 0 and tagInfo is the tag name. Example: <int>42
		// gives the integer 42, while <string>abc and <double>1.5 return the strings abc and 1.5.
		// <i4>7 stays the string 7, because only the exact name int is converted.
		int startTag = line.IndexOf('<');
		int endTag = line.IndexOf('>');
		if (endTag < 0) {
			return null;
		}
		string tagInfo = line.Substring(startTag + 1, endTag - startTag - 1);
		object val = line.Substring(endTag + 1);
		// int型の場合は数値に変換
		if (tagInfo.CompareTo ("int") == 0) {
			// Text that is not numeric, including empty text, throws FormatException, and a value
			// beyond the Int32 range throws OverflowException.
			val = System.Convert.ToInt32 (val);
		}
		return val;
	}
	
    /// <summary>
    /// 検索対象の行がコード解析に不要な文字列であった場合真を返す
    /// </summary>
    /// <param name="line">対象行</param>
    /// <returns>読み込まないかのフラグ</returns>
	private static bool _IsIgnore(string line){
		// A line of one character is the lone '<' built from the empty fragment before the first
		// '<'.
		if (line.Length <= 1) {
			return true;
		}
		// XML declarations and every closing tag are skipped.
		if (line.Length >= 2 && line.Substring(0,2) == "<?") {
			return true;
		}
        if (line.Length >= 2 && line.Substring(0, 2) == "</")
        {
            return true;
        }
		// Structural tags are matched exactly, so a tag followed by text, such as <name>key in a
		// struct member, is not ignored and its text is read as a value.
		if (line.CompareTo("<methodResponse>") == 0) {
			return true;
		}
		if (line.CompareTo("<params>") == 0) {
			return true;
		}
		if (line.CompareTo("<param>") == 0) {
			return true;
		}
		if (line.CompareTo("<value>") == 0) {
			return true;
		}
		if (line.CompareTo ("<array>") == 0) {
			return true;
		}
		if (line.CompareTo ("<data>") == 0) {
			return true;
		}
		if (line.CompareTo ("<nil/>") == 0) {
			return true;
		}
		if (line.CompareTo ("<struct>") == 0) {
			return true;
		}
		if (line.CompareTo ("<member>") == 0) {
			return true;
		}
		if (line.CompareTo ("<name>") == 0) {
			return true;
		}
		return false;
	}
}
