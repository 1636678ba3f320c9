/*
 * Turns a tab-separated text asset into records of id, name, font size, alignment and indent.
 * Lines and columns are handled as in the tips loader: the first line is skipped, the last split
 * piece is dropped, and each column position maps to a field through EVIPDataType.
 */
using System;
using UnityEngine;

public class DatabaseVIP {

	public enum EVIPAlignType {
		eTYPE_NONE = -1,

		eTYPE_LEFT = 0,
		eTYPE_CENTER,
		eTYPE_RIGHT,

		eTYPE_NUM
	}

	private enum EVIPDataType {
		eTYPE_ID = 0,
		eTYPE_NAME,
		eTYPE_FONT_SIZE,
		eTYPE_ALIGN,
		eTYPE_INDENT,
		eTYPE_NUM
	}

	private int m_Id;
	private string m_Name;
	private int m_FontSize;
	private EVIPAlignType m_Align;
	private int m_Indent;

	/// <summary>
	/// Leaves every field at its type default, so a row missing the align column gets eTYPE_LEFT,
	/// whose value is 0, and a missing name stays null.
	/// </summary>
	public DatabaseVIP() {
	}

	public int id {
		set { m_Id		= value; }
		get { return m_Id; }
	}

	public string name {
		set { m_Name	= value; }
		get { return m_Name; }
	}

	public int fontSize {
		set { m_FontSize= value; }
		get { return m_FontSize; }
	}

	public EVIPAlignType align {
		set { m_Align	= value; }
		get { return m_Align; }
	}

	public int indent {
		set { m_Indent	= value; }
		get { return m_Indent; }
	}

	public static DatabaseVIP[] Load(string path) {
		TextAsset textAsset	= LoadAssetBundle.Load(path) as TextAsset;
		string[] values		= textAsset.text.Split('\n');

		DatabaseVIP[] vip	= new DatabaseVIP[values.Length - 2];
		for(int i = 0; i < (values.Length - 2); i++) {
			vip[i]			= new DatabaseVIP();
			string[] dataStr= values[i + 1].Split('\t');
			for(int j = 0; j < dataStr.Length; j++) {
				int tmp		= 0;
				switch((EVIPDataType)j) {
				case EVIPDataType.eTYPE_ID:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					vip[i].id	= tmp;
					break;
				case EVIPDataType.eTYPE_NAME:
					// The name is kept as the raw column text, with no trimming or parsing.
					vip[i].name = dataStr[j];
					break;
				case EVIPDataType.eTYPE_FONT_SIZE:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					vip[i].fontSize = tmp;
					break;
				case EVIPDataType.eTYPE_ALIGN:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					// The cast is unchecked, so a value such as 7 is stored with no named member.
					vip[i].align = (EVIPAlignType)tmp;
					break;
				case EVIPDataType.eTYPE_INDENT:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					vip[i].indent = tmp;
					break;
				}
			}
		}

		return vip;
	}
}
