using System;
using UnityEngine;

/// <summary>
/// Makes the objects a Unity scene or prefab would hold: named objects under a parent, their
/// components, texts, sprites and buttons. Art and sound are blank placeholders carrying a name.
/// </summary>
internal static class Build
{
	/// <summary>An object under parent (a detached root or scene object), at a local position.</summary>
	internal static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A root kept out of the scene: a prefab, or a scene being built.</summary>
	internal static GameObject Root(string name)
	{
		return Engine.NewPrefab(name);
	}

	internal static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	internal static tk2dTextMesh Text(GameObject parent, string name, string text = "", float x = 0, float y = 0)
	{
		tk2dTextMesh mesh = Add<tk2dTextMesh>(Obj(name, parent, x, y));
		mesh.text = text;
		return mesh;
	}

	/// <summary>A sprite object at a local position (z orders it: lower is nearer).</summary>
	internal static tk2dSprite Sprite(GameObject parent, string name, string spriteName, float x = 0, float y = 0, float z = 0)
	{
		tk2dSprite sprite = Add<tk2dSprite>(Obj(name, parent, x, y, z));
		sprite.SetSprite(spriteName);
		return sprite;
	}

	/// <summary>A sprite with an animator playing the given clips; the sprite shows firstSprite (or the first clip's first frame).</summary>
	internal static tk2dSpriteAnimator Animator(GameObject go, string firstSprite, params tk2dSpriteAnimationClip[] clips)
	{
		tk2dSprite sprite = Add<tk2dSprite>(go);
		sprite.SetSprite(firstSprite ?? clips[0].frames[0].spriteName);
		tk2dSpriteAnimator animator = Add<tk2dSpriteAnimator>(go);
		animator.clips = clips;
		return animator;
	}

	/// <summary>A clip of frames named after it: Name_01, Name_02, ...</summary>
	internal static tk2dSpriteAnimationClip Clip(string name, float fps, tk2dSpriteAnimationClip.WrapMode wrap, int frames)
	{
		string[] names = new string[frames];
		for (int i = 0; i < frames; i++)
			names[i] = name + "_" + (i + 1).ToString("00");
		return new tk2dSpriteAnimationClip(name, fps, wrap, names);
	}

	/// <summary>A pressable item; onClick is what the scene wires to it, as a Unity scene does.</summary>
	internal static tk2dUIItem Button(GameObject parent, string name, Action onClick = null, float x = 0, float y = 0)
	{
		tk2dUIItem item = Add<tk2dUIItem>(Obj(name, parent, x, y));
		if (onClick != null)
			item.OnClick += onClick;
		return item;
	}

	/// <summary>A blank asset (texture, sound) that only carries its name.</summary>
	internal static T Asset<T>(string name) where T : UnityEngine.Object, new()
	{
		T asset = new T();
		asset.name = name;
		return asset;
	}

	/// <summary>A box collider of the given size, as a trigger when asked.</summary>
	internal static BoxCollider Box(GameObject go, float width, float height, bool trigger = false)
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.size = new Vector3(width, height, 10);
		box.isTrigger = trigger;
		return box;
	}
}
