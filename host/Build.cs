// Helpers with which the host builds its stand-in scenes: plain objects, texts, sounds, sprites,
// buttons, and blank placeholders for every reference a script uses and the scene leaves unset.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Build
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		// The position is set after parenting and as a local one, so x, y and z are relative to
		// the parent, or world coordinates when the parent is null.
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Makes a fresh object through Obj and returns only the added component; callers reach the
	/// object through its gameObject.
	/// </summary>
	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component =>
		Obj(name, parent, x, y, z).AddComponent<T>();

	public static TextMesh Text(string name, Transform parent, float x, float y, string text = "")
	{
		var t = Add<TextMesh>(name, parent, x, y);
		t.text = text;
		return t;
	}

	/// <summary>A blank sound of the given length.</summary>
	public static AudioSource Sound(string name, Transform parent = null, float seconds = 0.5f, bool loop = false)
	{
		var s = Add<AudioSource>(name, parent);
		// Mono, 1000 samples a second and seconds * 1000 samples, so the default 0.5 s gives 500
		// samples; the cast drops fractions, so 0.0004 s gives 0 samples.
		s.clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
		s.loop = loop;
		return s;
	}

	/// <summary>A blank sprite with the named clips, or with clips "0" to "11" when none are named.</summary>
	public static PackedSprite Sprite(string name, Transform parent, float x = 0, float y = 0, params string[] clips)
	{
		var s = Add<PackedSprite>(name, parent, x, y);
		// With no clip names given, Range(0, 12) supplies "0" to "11"; every clip is built alike,
		// and callers that need other frame counts or rates change them afterwards, as
		// SkaterPrefab does.
		if (clips.Length == 0) clips = Enumerable.Range(0, 12).Select(i => i.ToString()).ToArray();
		s.animations = clips.Select(c => new UVAnimation(c, 4, 15)).ToArray();
		return s;
	}

	public static BoxCollider Box(GameObject go, float width, float height, float depth = 0.2f)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		return box;
	}

	/// <summary>A control that calls `method` on `script` when tapped.</summary>
	public static T Button<T>(string name, Transform parent, float x, float y, MonoBehaviour script, string method, float width = 1.2f, float height = 0.5f) where T : UIControl
	{
		var b = Add<T>(name, parent, x, y);
		// The collider sets the tap area; the host's click and press commands only look at objects
		// that have a collider.
		Box(b.gameObject, width, height);
		b.scriptWithMethodToInvoke = script;
		// A null method is stored as an empty string.
		b.methodToInvoke = method ?? "";
		return b;
	}

	/// <summary>
	/// With no method given, the name without spaces plus ButtonClicked is used: "More Games" calls
	/// MoreGamesButtonClicked; passing "" keeps the empty name.
	/// </summary>
	public static UIButton Button(string name, Transform parent, float x, float y, MonoBehaviour script, string method = null, float width = 1.2f, float height = 0.5f) =>
		Button<UIButton>(name, parent, x, y, script, method ?? name.Replace(" ", "") + "ButtonClicked", width, height);

	public static Camera Camera(string name, Transform parent, float x, float y, float size, float depth)
	{
		// The camera sits at z = -10 under its parent, in front of content placed near z = 0.
		var cam = Add<Camera>(name, parent, x, y, -10);
		cam.orthographicSize = size;
		cam.depth = depth;
		return cam;
	}

	/// <summary>Fills each unset public or serialized reference of the script with a blank placeholder child named after the field.</summary>
	public static void Fill(MonoBehaviour script)
	{
		// Walks from the script's own type up to, but not including, MonoBehaviour; DeclaredOnly
		// stops fields from being seen twice and still reaches private fields of base classes.
		for (var t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Only fields Unity would serialize: public ones or those marked SerializeField.
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
				object value = f.GetValue(script);
				// A field counts as set when a Unity object reference tests true, an array has
				// elements, or any other value is non-null; empty arrays and references that test
				// false are refilled.
				if (value is UnityEngine.Object o ? o : value is Array a ? a.Length > 0 : value != null) continue;
				var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				Func<string, object> make = null;
				// Placeholders become children of the script's object, named after the field; a
				// PackedSprite gets an extra "Holder" parent.
				if (type == typeof(AudioSource)) make = n => Sound(n, script.transform);
				else if (type == typeof(TextMesh)) make = n => Text(n, script.transform, 0, 0);
				else if (type == typeof(PackedSprite)) make = n => Sprite(n, Obj(n + " Holder", script.transform).transform);
				else if (type == typeof(GameObject)) make = n => Obj(n, script.transform);
				else if (type == typeof(Transform)) make = n => Obj(n, script.transform).transform;
				else if (type == typeof(UISlider) || type == typeof(UIPanel) || type == typeof(ParticleEmitter))
					make = n => Obj(n, script.transform).AddComponent(type);
				// Field types not listed above stay unset.
				if (make == null) continue;
				if (!f.FieldType.IsArray) { f.SetValue(script, make(f.Name)); continue; }
				// An array field gets three elements, named after the field with " 0" to " 2"
				// appended.
				var array = Array.CreateInstance(type, 3);
				for (int i = 0; i < 3; i++) array.SetValue(make(f.Name + " " + i), i);
				f.SetValue(script, array);
			}
	}
}
