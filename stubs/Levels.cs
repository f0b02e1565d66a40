// Stand-in for the game's .unity scene files (engine content): builds each level's objects.
using System;
using System.Collections.Generic;
namespace UnityEngine {
	internal static class Levels {
		static Dictionary<string, Action> s_levels = new Dictionary<string, Action> {
			{ "scnLoading", () => new GameObject("Loader").AddComponent("jsScnLoading") },
			{ "scnStation", () => Camera("jsScnStation") },
			{ "scnRecord", () => Camera("jsScnRecord") },
			{ "scnResult", () => Camera("jsScnResultSuccess") },
			{ "scnCredits", () => Camera("jsScnCredits") },
			{ "scnStore", () => Camera("jsScnStore") },
			{ "scnRace00", () => { Camera("jsScnRace"); XOX(); } },
			{ "scnByre", () => {
				Camera("jsScnByre");
				new GameObject("Plane").transform.localScale = Vector3.one;
				XOX().transform.parent = new GameObject("Turntable").transform;
			} },
		};

		internal static void Build(string _level) {
			// An unknown level throws here, while Unity only logs an error and loads nothing.
			if (!s_levels.TryGetValue(_level, out Action build)) throw new ArgumentException("unknown level " + _level);
			build();
		}

		static void Camera(string _script) {
			GameObject go = new GameObject("Main Camera");
			AudioSource bgm = (AudioSource)go.AddComponent(typeof(AudioSource));
			bgm.clip = Resources.Load("Sounds/bgm") as AudioClip;
			bgm.loop = true;
			go.AddComponent(_script);
		}

		// the prefab pfXOX: the bull and its four parts
		static GameObject XOX() {
			GameObject go = new GameObject("pfXOX");
			go.AddComponent("jsXOX");
			go.AddComponent(typeof(Collider));
			foreach (string part in new[] { "Suit", "Horn", "Tail", "Hoof" }) {
				GameObject child = new GameObject(part);
				child.AddComponent(typeof(Renderer));
				child.transform.parent = go.transform;
			}
			return go;
		}
	}
}
