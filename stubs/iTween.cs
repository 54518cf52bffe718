// Small working replacement for the iTween animation library, not the library: Hash and ValueTo, as Text3D calls them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	float from, to, time, start;
	string onupdate, oncomplete;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// After the delay, sends onupdate each frame with a value going linearly from "from" to "to"
	// over "time" seconds, then oncomplete once.
	public static void ValueTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.start = Time.time + Convert.ToSingle(args["delay"]);
		tween.onupdate = (string)args["onupdate"];
		tween.oncomplete = (string)args["oncomplete"];
	}

	void Update() {
		float elapsed = Time.time - start;
		if (elapsed < 0) return;
		gameObject.SendMessage(onupdate, Mathf.Lerp(from, to, elapsed / time));
		if (elapsed >= time) {
			gameObject.SendMessage(oncomplete);
			Destroy(this);
		}
	}
}
