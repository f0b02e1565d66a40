using UnityEngine;

/// <summary>
/// UIUtil
/// <para> Draws and buttons laid out in 960x640 ("4G") units, scaled to the screen's height. </para>
/// </summary>
public class UIUtil {
	public static float IPHONE_SCR_CX = 960;
	public static float SCR_CY = 640;
	// Screen width in 4G units: 960 on a 3:2 screen, more on a wider one.
	public static float SCR_CX { get { return Screen.width*SCR_CY/Screen.height; } }
	
	// Digit rows of isNumbers, by print style 1 to 5: top, digit width and height.
	static float[] NUM_Y = { 0, 0, 70, 130, 270, 314 };
	static float[] NUM_CX = { 0, 54, 40, 34, 30, 26 };
	static float[] NUM_CY = { 0, 70, 60, 46, 44, 36 };
	
	public static float Scale() { return Screen.height/SCR_CY; }
	
	public static Texture2D Tex(string _name) {
		return Resources.Load("Textures/UI/" + _name, typeof(Texture2D)) as Texture2D;
	}
	
	public static Rect ConvertAs4G(Rect _rc) {
		float s = Scale();
		return new Rect(_rc.x*s, _rc.y*s, _rc.width*s, _rc.height*s);
	}
	
	// _x is a position on the 960 layout; on a wider screen it keeps its place relative to the edges.
	public static float SafeXPos(float _x, float _offset) {
		return _x*SCR_CX/IPHONE_SCR_CX + _offset;
	}
	
	public static void DrawTexAs4G(float _x, float _y, string _name) {
		DrawTexAs4G(_x, _y, Tex(_name));
	}
	
	public static void DrawTexAs4G(float _x, float _y, Texture2D _tx) {
		GUI.DrawTexture(ConvertAs4G(new Rect(_x, _y, _tx.width, _tx.height)), _tx);
	}
	
	// Draws the source rect of an atlas at its pixel size.
	public static void DrawTexAs4G(float _x, float _y, Texture2D _tx, Rect _rcSrc) {
		DrawTexAs4G(_x, _y, _rcSrc.width, _rcSrc.height, _tx, _rcSrc);
	}
	
	// Draws the source rect of an atlas stretched to _cx, _cy (a negative _cx mirrors it).
	public static void DrawTexAs4G(float _x, float _y, float _cx, float _cy, Texture2D _tx, Rect _rcSrc) {
		Rect uv = new Rect(_rcSrc.x/_tx.width, 1-(_rcSrc.y+_rcSrc.height)/_tx.height, _rcSrc.width/_tx.width, _rcSrc.height/_tx.height);
		GUI.DrawTextureWithTexCoords(ConvertAs4G(new Rect(_x, _y, _cx, _cy)), _tx, uv);
	}
	
	public static void DrawTexAs4GAtCenterH(float _offset, float _y, Texture2D _tx, Rect _rcSrc) {
		DrawTexAs4G(SCR_CX/2 + _offset, _y, _tx, _rcSrc);
	}
	
	public static void DrawBGTexAs4G(string _name) {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Tex(_name));
	}
	
	// A 3-slice frame: the source's left and right thirds are the caps, the middle third is stretched.
	public static void DrawHorzFrameAs4G(float _x, float _y, float _cx, float _cy, Texture2D _tx, Rect _rcSrc) {
		DrawHorz3Slice(_x, _y, _cx, _cy, _tx, _rcSrc, _rcSrc.width/3);
	}
	
	// As DrawHorzFrameAs4G, with the caps scaled to the frame's height.
	public static void DrawHorzScalableFrameAs4G(float _x, float _y, float _cx, float _cy, Texture2D _tx, Rect _rcSrc) {
		DrawHorz3Slice(_x, _y, _cx, _cy, _tx, _rcSrc, _rcSrc.width/3*_cy/_rcSrc.height);
	}
	
	static void DrawHorz3Slice(float _x, float _y, float _cx, float _cy, Texture2D _tx, Rect _rcSrc, float _capCx) {
		float w = _rcSrc.width/3;
		float cap = Mathf.Min(_capCx, _cx/2);
		for (int i=0; i<3; i++) {
			float x = (i == 0) ? _x : (i == 1) ? _x+cap : _x+_cx-cap;
			DrawTexAs4G(x, _y, (i == 1) ? _cx-cap*2 : cap, _cy, _tx, new Rect(_rcSrc.x+w*i, _rcSrc.y, w, _rcSrc.height));
		}
	}
	
	// Draws the named texture at its size (the down one while a touch holds it); true when a touch is
	// released on it while enabled. Works inside a GUI group. _bGrayOut dims it while disabled.
	public static bool ButtonAs4G(float _x, float _y, string _name, string _downName, bool _enable = true, bool _bGrayOut = false) {
		Texture2D tx = Tex(_name);
		Vector2 origin = GUIUtility.GUIToScreenPoint(Vector2.zero);
		Rect rc = new Rect(_x + origin.x/Scale(), _y + origin.y/Scale(), tx.width, tx.height);
		bool bOn = _enable && (Toucher.IsTouching() || Toucher.IsUntouched()) && rc.Contains(Toucher.GetPos());
		if (bOn && _downName != string.Empty) tx = Tex(_downName);
		Color color = GUI.color;
		if (!_enable && _bGrayOut) GUI.color = new Color(color.r, color.g, color.b, color.a*0.5f);
		DrawTexAs4G(_x, _y, tx);
		GUI.color = color;
		return bOn && Toucher.IsUntouched();
	}
	
	// Prints _value with the digits of isNumbers in _style, zero padded to _digits; a negative _digits
	// only measures. Returns the width.
	public static int PrintInteger(int _x, int _y, int _value, int _style, int _digits = 0) {
		string s = _value.ToString("D" + Mathf.Max(_digits, 0));
		float cx = NUM_CX[_style];
		Texture2D tx = Tex("isNumbers");
		for (int i=0; i<s.Length && _digits >= 0; i++) {
			DrawTexAs4G(_x + i*cx, _y, tx, new Rect((s[i]-'0')*cx, NUM_Y[_style], cx, NUM_CY[_style]));
		}
		return (int)(s.Length*cx);
	}
}
