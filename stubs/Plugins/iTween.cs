// Stand-in for the iTween tweening plug-in (not its code): moves, turns and fades objects over
// time, and gives points on a smooth path. Each tween is an iTween component added to its target;
// it advances in Update with Time.deltaTime and removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine, spring, punch }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Rotate, Fade }

	Kind kind;
	Hashtable args;
	float duration, delay, elapsed, lastRealTime;
	EaseType ease;
	LoopType loop;
	bool begun, done, backwards;
	Vector3 from, to;
	Quaternion startRotation;
	float turn;
	Renderer[] renderers;
	float[] fromAlpha, toAlpha;

	// Moves go to "position", or only along the "x"/"y" given; "islocal" moves localPosition.
	public static void MoveTo(GameObject target, Hashtable args) {
		foreach (iTween other in target.GetComponentsInChildren<iTween>())
			if (other.gameObject == target && other.kind == Kind.Move)
				other.Finish();
		Add(target, Kind.Move, args);
	}

	// Turns by "z" whole turns about the Z axis; "looptype" loop keeps turning, pingPong swings back.
	public static void RotateBy(GameObject target, Hashtable args) {
		Add(target, Kind.Rotate, args).turn = Convert.ToSingle(args["z"]) * 360f;
	}

	// Sets the renderers' alpha to alpha now and fades back to what it was.
	public static void FadeFrom(GameObject target, float alpha, float time) {
		iTween tween = Fade(target, new Hashtable { { "time", time } });
		for (int i = 0; i < tween.renderers.Length; i++) {
			tween.fromAlpha[i] = alpha;
			tween.SetAlpha(tween.renderers[i], alpha);
		}
	}

	public static void FadeTo(GameObject target, float alpha, float time) {
		FadeTo(target, new Hashtable { { "alpha", alpha }, { "time", time } });
	}

	// Fades to "alpha" over "time"; with "ignoretimescale" in real time, so also while paused.
	public static void FadeTo(GameObject target, Hashtable args) {
		iTween tween = Fade(target, args);
		for (int i = 0; i < tween.renderers.Length; i++) {
			tween.fromAlpha[i] = tween.toAlpha[i];
			tween.toAlpha[i] = Convert.ToSingle(args["alpha"]);
		}
	}

	// The point at fraction t of a Catmull-Rom curve through the points (ends repeated).
	public static Vector3 PointOnPath(Transform[] path, float t) {
		int last = path.Length - 1;
		t = Mathf.Clamp01(t);
		int i = Mathf.Min((int)(t * last), last - 1);
		float u = t * last - i;
		Vector3 a = path[Mathf.Max(i - 1, 0)].position, b = path[i].position;
		Vector3 c = path[i + 1].position, d = path[Mathf.Min(i + 2, last)].position;
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (c - a) * u + 2f * b);
	}

	public static void PutOnPath(GameObject target, Transform[] path, float t) {
		target.transform.position = PointOnPath(path, t);
	}

	// An editor gizmo: nothing is drawn here.
	public static void DrawPath(Transform[] path, Color color) {
	}

	public static float Ease(EaseType type, float t) {
		switch (type) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return t * (2f - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
		case EaseType.easeInOutSine: return 0.5f * (1f - Mathf.Cos(t * Mathf.PI));
		default: return t;
		}
	}

	static iTween Add(GameObject target, Kind kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.ease = Pick(args["easetype"] ?? args["easeType"], EaseType.linear);
		tween.loop = Pick(args["looptype"], LoopType.none);
		tween.lastRealTime = Time.realtimeSinceStartup;
		return tween;
	}

	static iTween Fade(GameObject target, Hashtable args) {
		iTween tween = Add(target, Kind.Fade, args);
		tween.renderers = target.GetComponentsInChildren<Renderer>();
		tween.fromAlpha = new float[tween.renderers.Length];
		tween.toAlpha = new float[tween.renderers.Length];
		for (int i = 0; i < tween.renderers.Length; i++)
			tween.toAlpha[i] = tween.renderers[i].material.color.a;
		return tween;
	}

	// An enum value given as itself or by its name.
	static T Pick<T>(object value, T fallback) where T : struct {
		if (value is string)
			return (T)Enum.Parse(typeof(T), (string)value, true);
		return value == null ? fallback : (T)value;
	}

	void Begin() {
		if (kind == Kind.Move) {
			from = args["islocal"] is true ? transform.localPosition : transform.position;
			to = args.ContainsKey("position") ? (Vector3)args["position"] : from;
			if (args.ContainsKey("x"))
				to.x = Convert.ToSingle(args["x"]);
			if (args.ContainsKey("y"))
				to.y = Convert.ToSingle(args["y"]);
		}
		startRotation = transform.rotation;
	}

	void Update() {
		if (done)
			return;
		elapsed += args["ignoretimescale"] is true ? Time.realtimeSinceStartup - lastRealTime : Time.deltaTime;
		lastRealTime = Time.realtimeSinceStartup;
		if (elapsed < delay)
			return;
		if (!begun) {
			begun = true;
			Begin();
		}
		float p = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Apply(Ease(ease, backwards ? 1f - p : p));
		if (p < 1f)
			return;
		if (loop == LoopType.none) {
			string message = (string)(args["onComplete"] ?? args["oncomplete"]);
			Finish();
			if (message != null)
				gameObject.SendMessage(message);
			return;
		}
		elapsed -= duration;
		if (loop == LoopType.pingPong)
			backwards = !backwards;
		else if (kind == Kind.Rotate)
			startRotation = transform.rotation;
	}

	void Apply(float e) {
		if (kind == Kind.Move) {
			Vector3 v = from + (to - from) * e;
			if (args["islocal"] is true)
				transform.localPosition = v;
			else
				transform.position = v;
		} else if (kind == Kind.Rotate) {
			transform.rotation = startRotation * Quaternion.Euler(0f, 0f, turn * e);
		} else {
			for (int i = 0; i < renderers.Length; i++)
				SetAlpha(renderers[i], fromAlpha[i] + (toAlpha[i] - fromAlpha[i]) * e);
		}
	}

	void SetAlpha(Renderer r, float alpha) {
		Color c = r.material.color;
		c.a = alpha;
		r.material.color = c;
	}

	void Finish() {
		done = true;
		Destroy(this);
	}
}
