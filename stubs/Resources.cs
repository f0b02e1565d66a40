// Stand-in for Unity 4's Resources: Resources/<path>.png as a Texture2D, .wav as an AudioClip.
using System;
using System.Collections.Generic;
using System.IO;
using static System.Buffers.Binary.BinaryPrimitives;
namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static Object Load(string _path) { return Load(_path, typeof(Object)); }
		public static Object Load(string _path, Type _type) {
			if (!s_cache.TryGetValue(_path, out Object o)) {
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path), name = Path.GetFileName(_path);
				if (File.Exists(file + ".png")) {
					byte[] b = File.ReadAllBytes(file + ".png");
					// Only the size is read from the PNG header here; Unity decodes the pixels.
					o = new Texture2D { name = name, width = ReadInt32BigEndian(b.AsSpan(16)), height = ReadInt32BigEndian(b.AsSpan(20)) };
				} else if (File.Exists(file + ".wav")) o = new AudioClip { name = name, length = WavLength(File.ReadAllBytes(file + ".wav")) };
				if (o != null) s_cache[_path] = o;
			}
			return _type.IsInstanceOfType(o) ? o : null;
		}
		// the data chunk's size / the fmt chunk's byte rate
		static float WavLength(byte[] _b) {
			int rate = 0, data = 0;
			for (int at = 12, size; at + 8 <= _b.Length; at += 8 + size + (size & 1)) {
				size = ReadInt32LittleEndian(_b.AsSpan(at + 4));
				string id = System.Text.Encoding.ASCII.GetString(_b, at, 4);
				if (id == "fmt ") rate = ReadInt32LittleEndian(_b.AsSpan(at + 16));
				else if (id == "data") data = size;
			}
			return rate > 0 ? data / (float)rate : 0;
		}
	}
}
