// Stand-in for iTween: tweens of position, scale, rotation, alpha, volume and plain values, run frame by frame.
using System;
using System.Collections;
using UnityEngine;

// Each tween is an iTween component on the tweened object, advanced by its Update (so it waits while the
// object is inactive) and removed when it ends. A tween that starts ends the running one of the same kind.
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInOutQuart, easeInOutExpo, easeOutElastic }

	Hashtable m_Args;
	string m_szProp;	// "position", "scale", "rotation", "alpha", "volume" or "value"
	string m_szHow;		// "to", "by" (relative), "punch" (relative, back to zero) or "look"
	string m_szKind;	// tweens of one kind replace each other
	float m_fTime, m_fDelay, m_fElapsed, m_fApplied;
	EaseType m_Ease;
	bool m_bLocal, m_bStarted, m_bDone, m_bFixedTo;
	Renderer[] m_Renderers;	// the faded ones; each has its own start alpha
	Vector3[] m_From, m_To;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "position", "to", false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "position", "to", true); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "position", "by", false); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, "position", "punch", false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to", false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", "to", true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotation", "to", false); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "rotation", "to", true); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotation", "by", false); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, "rotation", "look", false); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "alpha", "to", false); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, "alpha", "to", true); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, "volume", "to", false); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to", false); }

	// Ends every tween of the object, without callbacks.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.End();
	}

	// A *From tween jumps to the given value now and tweens back to the current one.
	static void Launch(GameObject target, Hashtable args, string prop, string how, bool from)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_Args = args;
		tween.m_szProp = prop;
		tween.m_szHow = how;
		tween.m_szKind = prop == "value" ? "value " + args["onupdate"] : how == "by" || how == "punch" ? prop + " " + how : prop;
		tween.m_fTime = tween.F("time");
		tween.m_fDelay = args.Contains("delay") ? tween.F("delay") : 0;
		object ease = args["easetype"];
		tween.m_Ease = ease == null ? EaseType.linear : (EaseType)ease;
		tween.m_bLocal = args.Contains("islocal") && (bool)args["islocal"];
		if (prop == "alpha")
			tween.m_Renderers = target.GetComponentsInChildren<Renderer>(true);
		if (from)
		{
			tween.m_To = tween.Read();
			Vector3[] given = new Vector3[tween.m_To.Length];
			for (int i = 0; i < given.Length; i++)
				given[i] = tween.Target(tween.m_To[i]);
			tween.Write(given);
			tween.m_bFixedTo = true;
		}
	}

	void Update()
	{
		if (m_bDone)
			return;
		// Times are compared within the rounding of the summed frame times.
		m_fElapsed += Time.deltaTime;
		if (m_fElapsed < m_fDelay - 0.0001f)
			return;
		if (!m_bStarted)
			Begin();
		float t = m_fElapsed - m_fDelay >= m_fTime - 0.0001f ? 1 : (m_fElapsed - m_fDelay) / m_fTime;
		Apply(t);
		if (t < 1)
			return;
		End();
		if (m_Args["oncomplete"] != null)
			((GameObject)(m_Args["oncompletetarget"] ?? gameObject)).SendMessage((string)m_Args["oncomplete"]);
	}

	// Start values are taken when the tween starts, after its delay.
	void Begin()
	{
		m_bStarted = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.m_bStarted && !other.m_bDone && other.m_szKind == m_szKind)
				other.End();
		if (m_szProp == "value")
		{
			m_From = new Vector3[] { new Vector3(F("from"), 0, 0) };
			m_To = new Vector3[] { new Vector3(F("to"), 0, 0) };
			return;
		}
		if (m_szHow == "by" || m_szHow == "punch")
		{
			m_To = new Vector3[] { Pick("amount", Vector3.zero) };
			return;
		}
		m_From = Read();
		if (!m_bFixedTo)
		{
			m_To = new Vector3[m_From.Length];
			for (int i = 0; i < m_To.Length; i++)
				m_To[i] = Target(m_From[i]);
		}
		if (m_szProp == "rotation")
			for (int i = 0; i < m_To.Length; i++)
				m_To[i] = m_From[i] + new Vector3(Mathf.DeltaAngle(m_From[i].x, m_To[i].x), Mathf.DeltaAngle(m_From[i].y, m_To[i].y), Mathf.DeltaAngle(m_From[i].z, m_To[i].z));
	}

	void Apply(float t)
	{
		if (m_szHow == "by" || m_szHow == "punch")
		{
			// Relative tweens add their progress since the last frame, so they combine with other tweens.
			float p = m_szHow == "punch" ? Mathf.Sin(t * 3 * Mathf.PI) * (1 - t) : Ease(m_Ease, t);
			Vector3[] now = Read();
			now[0] = now[0] + m_To[0] * (p - m_fApplied);
			m_fApplied = p;
			Write(now);
			return;
		}
		float e = Ease(m_Ease, t);
		Vector3[] values = new Vector3[m_From.Length];
		for (int i = 0; i < values.Length; i++)
			values[i] = m_From[i] + (m_To[i] - m_From[i]) * e;
		if (m_szProp == "value")
			gameObject.SendMessage((string)m_Args["onupdate"], values[0].x);
		else
			Write(values);
	}

	void End()
	{
		m_bDone = true;
		Destroy(this);
	}

	Vector3[] Read()
	{
		switch (m_szProp)
		{
			case "position": return new Vector3[] { m_bLocal ? transform.localPosition : transform.position };
			case "scale": return new Vector3[] { transform.localScale };
			case "rotation": return new Vector3[] { m_bLocal ? transform.localEulerAngles : transform.eulerAngles };
			case "volume": return new Vector3[] { new Vector3(GetComponent<AudioSource>().volume, 0, 0) };
		}
		Vector3[] alphas = new Vector3[m_Renderers.Length];
		for (int i = 0; i < alphas.Length; i++)
			alphas[i] = new Vector3(m_Renderers[i].material.color.a, 0, 0);
		return alphas;
	}

	void Write(Vector3[] values)
	{
		switch (m_szProp)
		{
			case "position":
				if (m_bLocal) transform.localPosition = values[0]; else transform.position = values[0];
				return;
			case "scale":
				transform.localScale = values[0];
				return;
			case "rotation":
				if (m_bLocal) transform.localEulerAngles = values[0]; else transform.eulerAngles = values[0];
				return;
			case "volume":
				GetComponent<AudioSource>().volume = values[0].x;
				return;
		}
		for (int i = 0; i < values.Length; i++)
		{
			Color c = m_Renderers[i].material.color;
			c.a = values[i].x;
			m_Renderers[i].material.color = c;
		}
	}

	// The end value of an absolute tween that starts from current.
	Vector3 Target(Vector3 current)
	{
		if (m_szProp == "alpha" || m_szProp == "volume")
			return new Vector3(F(m_szProp), 0, 0);
		if (m_szHow == "look")
		{
			Quaternion rotation = transform.rotation;
			transform.LookAt((Vector3)m_Args["looktarget"]);
			Vector3 look = transform.eulerAngles;
			transform.rotation = rotation;
			return look;
		}
		return Pick(m_szProp, current);
	}

	// The vector under key, else v with the axes given by "x", "y", "z".
	Vector3 Pick(string key, Vector3 v)
	{
		if (m_Args.Contains(key))
			return (Vector3)m_Args[key];
		if (m_Args.Contains("x")) v.x = F("x");
		if (m_Args.Contains("y")) v.y = F("y");
		if (m_Args.Contains("z")) v.z = F("z");
		return v;
	}

	float F(string key)
	{
		return Convert.ToSingle(m_Args[key]);
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2 - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case EaseType.easeInOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * Mathf.Pow(1 - t, 4);
			case EaseType.easeInOutExpo: return t <= 0 || t >= 1 ? t : t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : 1 - Mathf.Pow(2, 10 - 20 * t) / 2;
			case EaseType.easeOutElastic: return t <= 0 || t >= 1 ? t : 1 + Mathf.Pow(2, -10 * t) * Mathf.Sin((10 * t - 0.75f) * 2 * Mathf.PI / 3);
			default: return t;
		}
	}
}
