// Stand-in for 2D Toolkit (tk2d): sprites, sprite collections, sprite animator, text mesh, camera.
// Not tk2d's code; written from the game's calls. The art is not part of the project, so a sprite is its name.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name;
}

// Sprite names to ids. A blank collection knows any name it is asked for: an unknown name is added.
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions;

	static tk2dSpriteCollectionData blank;

	// The collection of sprites that were given none: one blank collection kept across scenes.
	internal static tk2dSpriteCollectionData Blank
	{
		get
		{
			if (blank == null)
			{
				GameObject go = new GameObject("tk2dSpriteCollection (blank)");
				DontDestroyOnLoad(go);
				blank = go.AddComponent<tk2dSpriteCollectionData>();
			}
			return blank;
		}
	}

	public int Count { get { return spriteDefinitions == null ? 0 : spriteDefinitions.Length; } }

	public bool IsValidSpriteId(int id) { return id >= 0 && id < Count && spriteDefinitions[id] != null; }

	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < Count; i++)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		List<tk2dSpriteDefinition> defs = new List<tk2dSpriteDefinition>();
		if (spriteDefinitions != null) defs.AddRange(spriteDefinitions);
		defs.Add(new tk2dSpriteDefinition { name = name });
		spriteDefinitions = defs.ToArray();
		return defs.Count - 1;
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour, IHostShown
{
	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;

	// The sprite's collection; one that was given none uses the blank collection.
	public tk2dSpriteCollectionData Collection
	{
		get { if (collection == null) collection = tk2dSpriteCollectionData.Blank; return collection; }
		set { collection = value; }
	}

	public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collection != null && collection.IsValidSpriteId(_spriteId) ? collection.spriteDefinitions[_spriteId] : null; }
	}

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }

	// The name of the sprite shown ("" when none).
	public string GetTextureName()
	{
		tk2dSpriteDefinition d = CurrentSprite;
		return d == null ? "" : d.name;
	}

	public void SetSprite(int newSpriteId)
	{
		if (!Collection.IsValidSpriteId(newSpriteId)) Debug.LogError("tk2d: " + name + " has no sprite id " + newSpriteId);
		_spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		_spriteId = Collection.GetSpriteIdByName(spriteName);
		return true;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		if (newCollection != null) collection = newCollection;
		SetSprite(newSpriteId);
	}

	// What the screen shows: the sprite's name, nothing when hidden, see-through or never set.
	public virtual string HostShown()
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null && !r.enabled) return null;
		tk2dSpriteDefinition d = CurrentSprite;
		if (d == null || _color.a <= 0f) return null;
		return "sprite " + d.name;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}

// Plays clips on the sprite of its object. The frames of clip C are the sprites C1, C2, ... C<clipFrames>,
// as the game names its frames (a character's animation + "1" is its first frame).
public class tk2dSpriteAnimator : MonoBehaviour
{
	public int clipFrames = 4;

	string clip;
	float fps = 12f, clipTime;
	bool playing;
	int frame = -1;

	public tk2dBaseSprite Sprite
	{
		get
		{
			tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
			return s != null ? s : gameObject.AddComponent<tk2dSprite>();
		}
	}

	public float ClipFps { get { return fps; } set { fps = value; } }

	// Plays the current clip, else the clip the sprite shows a frame of.
	public void Play()
	{
		string c = !string.IsNullOrEmpty(clip) ? clip : ClipOf(Sprite.GetTextureName());
		Play(c);
	}

	public void Play(string name)
	{
		if (playing && clip == name) return;
		clip = name;
		clipTime = 0f;
		frame = -1;
		playing = true;
		ShowFrame();
	}

	public void Stop() { playing = false; }

	static string ClipOf(string spriteName)
	{
		return spriteName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
	}

	void Update()
	{
		if (!playing) return;
		clipTime += Time.deltaTime;
		ShowFrame();
	}

	void ShowFrame()
	{
		if (string.IsNullOrEmpty(clip)) return;
		int n = Math.Max(1, clipFrames);
		int f = (int)(clipTime * Math.Max(0f, fps)) % n;
		if (f == frame) return;
		frame = f;
		Sprite.SetSprite(clip + (f + 1));
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour, IHostShown
{
	public string text = "";
	public Color color = Color.white;

	public string HostShown()
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null && !r.enabled) return null;
		if (string.IsNullOrEmpty(text) || color.a <= 0f) return null;
		return text;
	}
}

// The 2D camera of the scenes; the game only keeps a reference to it.
public class tk2dCamera : MonoBehaviour
{
}
