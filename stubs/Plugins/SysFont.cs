// Stand-in for the SysFont plug-in (system-font text for NGUI): SysFont.Alignment, UISysFontLabel,
// SysFontText. Nothing is drawn; the components hold what is written to them.
using UnityEngine;

public static class SysFont
{
	// The values callers use, spelled as they write them.
	public enum Alignment { Left, CENTER }
}

public class UISysFontLabel : UIWidget
{
	public string Text = "";
	public string FontName = "";
	public string AppleFontName = "";
	public int FontSize;
	public bool IsBold;
	public bool IsMultiLine;
	public int MaxWidthPixels;
	public SysFont.Alignment Alignment = SysFont.Alignment.Left;
}

public class SysFontText : MonoBehaviour
{
	public enum PivotAlignment { TopLeft }

	public string Text = "";
	public string AppleFontName = "";
	public int FontSize;
	public bool IsBold;
	public Color FontColor = Color.white;
	public PivotAlignment Pivot = PivotAlignment.TopLeft;
	public int MaxWidthPixels;
	public int MaxHeightPixels;
}
