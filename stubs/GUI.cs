// Stand-in for Unity 4's GUI and GUIUtility: draws nothing, records each textured draw's screen rect.
using System.Collections.Generic;
namespace UnityEngine {
	public static class GUI {
		public struct Drawn { public string name; public Rect rect; }
		public static List<Drawn> drawn = new List<Drawn>();
		public static Color color = new Color(1, 1, 1, 1);
		internal static Vector2 s_offset;
		static Stack<Vector2> s_groups = new Stack<Vector2>();

		public static void DrawTexture(Rect _rect, Texture _tex) {
			if (_tex == null) return;
			drawn.Add(new Drawn { name = _tex.name, rect = new Rect(_rect.x + s_offset.x, _rect.y + s_offset.y, _rect.width, _rect.height) });
		}
		/// <summary>
		/// The texture coordinates are ignored; Unity draws only that region of the texture.
		/// </summary>
		public static void DrawTextureWithTexCoords(Rect _rect, Texture _tex, Rect _texCoords) { DrawTexture(_rect, _tex); }
		public static void BeginGroup(Rect _rect) { s_groups.Push(s_offset); s_offset += new Vector2(_rect.x, _rect.y); }
		public static void EndGroup() { s_offset = s_groups.Pop(); }
		internal static void Reset() { drawn.Clear(); color = new Color(1, 1, 1, 1); s_groups.Clear(); s_offset = Vector2.zero; }
	}

	public static class GUIUtility {
		public static Vector2 GUIToScreenPoint(Vector2 _guiPoint) { return _guiPoint + GUI.s_offset; }
	}
}
