/*
 * Turns a tab-separated text asset into tip records. Load splits the text into lines, skips the
 * first, and fills one DatabaseTips per remaining line by matching each column's position to
 * ETipsDataType. Columns that a row lacks keep the constructor defaults.
 */
using UnityEngine;
using System;

public class DatabaseTips {

	public enum ETipsType {
		eTYPE_NONE = -1,

		eTYPE_TEXTONLY = 0,
		eTYPE_TEXTIMAGE,

		eTYPE_NUM,
	}

	/// <summary>
	/// Each member's value is the zero-based tab column it reads, so reordering members changes
	/// which column fills which field.
	/// </summary>
	private enum ETipsDataType {
		eTYPE_QUEST_ID = 0,
		eTYPE_RETIRE,
		eTYPE_CAPTION_ID,
		eTYPE_TEXT_ID,
		eTYPE_IMAGE_ID,
		eTYPE_TYPE,
		eTYPE_MIN_LEVEL,
		eTYPE_MAX_LEVEL,
		eTYPE_NUM
	}

	private int m_QuestId;
	private bool m_Retire;
	private int m_CaptionId;
	private int m_TextId;
	private int m_ImageId;
	private ETipsType m_Type;
	private int m_MinLevel;
	private int m_MaxLevel;

	/// <summary>
	/// Defaults kept for columns missing from a row: image 1, level range 0 to 999, and the
	/// text-only type.
	/// </summary>
	public DatabaseTips() {
		m_QuestId	= 0;
		m_Retire	= false;
		m_CaptionId	= 0;
		m_TextId	= 0;
		m_ImageId	= 1;
		m_Type		= ETipsType.eTYPE_TEXTONLY;
		m_MinLevel	= 0;
		m_MaxLevel	= 999;
	}

	public int questId {
		set { m_QuestId		= value; }
		get { return m_QuestId; }
	}

	public bool retire {
		set { m_Retire		= value; }
		get { return m_Retire; }
	}

	public int captionId {
		set { m_CaptionId	= value; }
		get { return m_CaptionId; }
	}

	public int textId {
		set { m_TextId		= value; }
		get { return m_TextId; }
	}

	public int imageId {
		set { m_ImageId		= value; }
		get { return m_ImageId; }
	}

	public ETipsType type {
		set { m_Type		= value; }
		get { return m_Type; }
	}

	public int minLevel {
		set { m_MinLevel	= value; }
		get { return m_MinLevel; }
	}

	public int maxLevel {
		set { m_MaxLevel	= value; }
		get { return m_MaxLevel; }
	}

	public static DatabaseTips[] Load(string path) {
		TextAsset textAsset	= LoadAssetBundle.Load(path) as TextAsset;
		string[] values		= textAsset.text.Split('\n');

		// Minus 2 drops the first line, which is skipped through the i + 1 offset, and the last
		// split piece, which is empty when the text ends with a newline. Fewer than two pieces
		// gives a negative size, and the allocation throws.
		DatabaseTips[] tips	= new DatabaseTips[values.Length - 2];
		for(int i = 0; i < (values.Length - 2); i++) {
			tips[i]			= new DatabaseTips();
			string[] dataStr= values[i + 1].Split('\t');
			for(int j = 0; j < dataStr.Length; j++) {
				int tmp		= 0;
				// Columns past eTYPE_MAX_LEVEL match no case and are ignored. An unparsable field
				// is stored as 0, since TryParse sets tmp to 0 when it fails.
				switch((ETipsDataType)j) {
				case ETipsDataType.eTYPE_QUEST_ID:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					tips[i].m_QuestId	= tmp;
					break;
				case ETipsDataType.eTYPE_RETIRE:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					// Only 1 marks a tip retired; 0, 2 or an unparsable value all give false.
					tips[i].m_Retire	= (tmp == 1);
					break;
				case ETipsDataType.eTYPE_CAPTION_ID:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					tips[i].m_CaptionId	= tmp;
					break;
				case ETipsDataType.eTYPE_TEXT_ID:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					tips[i].m_TextId	= tmp;
					break;
				case ETipsDataType.eTYPE_IMAGE_ID:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					tips[i].m_ImageId	= tmp;
					break;
				case ETipsDataType.eTYPE_TYPE:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					// The cast does not check range, so a value such as 5 is stored as an
					// ETipsType with no named member.
					tips[i].m_Type		= (ETipsType)tmp;
					break;
				case ETipsDataType.eTYPE_MIN_LEVEL:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					tips[i].m_MinLevel	= tmp;
					break;
				case ETipsDataType.eTYPE_MAX_LEVEL:
					if(int.TryParse(dataStr[j], out tmp) == false) {
						DebugCommon.Assert(false);
					}
					tips[i].m_MaxLevel	= tmp;
					break;
				}
			}
		}

		return tips;
	}
}
