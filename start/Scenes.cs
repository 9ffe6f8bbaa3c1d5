// Scene builders: each creates the objects, components and field values a scene holds, as the editor would have saved them; art is blank.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Build order, as the game's build settings list them: the boot scene is index 0.</summary>
	public static void Register()
	{
		Engine.RegisterScene("Boot", Boot);
		Engine.RegisterScene("Main Menu", MainMenu);
		Engine.RegisterScene("Spring Board", Vault);
		Engine.RegisterScene("Trampoline", Trampoline);
		Engine.RegisterScene("Beam Balance", BeamBalance);
		Engine.RegisterScene("Floor", Floor);
		Engine.RegisterScene("Rhythmic", Rhythmic);
		Engine.RegisterScene("UnEven Bar", UnEvenBar);
		Engine.RegisterScene("Wall Celing", () => { });
	}

	static void Boot()
	{
		var global = Obj("GlobalObject");
		global.tag = "GlobalObject";
		Add<AudioSource>(global);
		Add<GlobalObject>(global);
		Add<TTCommon>(global);
		Add<NativeAlertManager>(global);
	}

	// ---------- helpers ----------
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A blank visible object, not tappable: a picture or a hint.</summary>
	public static GameObject Blank(string name, Transform parent, float x, float y)
	{
		var go = Obj(name, parent, x, y);
		Add<MeshRenderer>(go);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>A blank visible object with a renderer and a box collider, as a tappable quad.</summary>
	public static GameObject Quad(string name, Transform parent, float x, float y, float w = 1, float h = 1)
	{
		var go = Obj(name, parent, x, y);
		Add<MeshRenderer>(go);
		Add<BoxCollider>(go).size = new Vector3(w, h, 1);
		return go;
	}

	public static T Button<T>(string name, Transform parent, float x, float y, MonoBehaviour target, string method) where T : UIButton
	{
		var b = Add<T>(Quad(name, parent, x, y));
		b.scriptWithMethodToInvoke = target;
		b.methodToInvoke = method;
		return b;
	}
	public static UIButton Button(string name, Transform parent, float x, float y, MonoBehaviour target, string method)
	{
		return Button<UIButton>(name, parent, x, y, target, method);
	}

	public static TextMesh Text(string name, Transform parent, float x, float y, string text = "")
	{
		var go = Obj(name, parent, x, y);
		Add<MeshRenderer>(go);
		var t = Add<TextMesh>(go);
		t.text = text;
		return t;
	}

	public static PackedSprite Sprite(GameObject go, params SpriteAnimation[] clips)
	{
		if (go.GetComponent<Renderer>() == null) Add<MeshRenderer>(go);
		var s = Add<PackedSprite>(go);
		s.animations = clips;
		return s;
	}

	public static SpriteAnimation Clip(string name, int frames = 6, float fps = 12, int loopCycles = 0)
	{
		return new SpriteAnimation(name, frames, fps, loopCycles);
	}

	public static Camera Cam(string name, float x, float y, float size, string tag = "Untagged")
	{
		var go = Obj(name, null, x, y, -10);
		go.tag = tag;
		var cam = Add<Camera>(go);
		cam.orthographicSize = size;
		return cam;
	}

	/// <summary>Sets a serialized field the script keeps private, as the scene file would.</summary>
	public static void Set(object target, string field, object value)
	{
		var f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + field);
		f.SetValue(target, value);
	}

	public static Texture2D Tex(string name) { return new Texture2D { name = name }; }
	public static AudioSource Sound(GameObject go) { var a = Add<AudioSource>(go); a.clip = new AudioClip(); return a; }
}
