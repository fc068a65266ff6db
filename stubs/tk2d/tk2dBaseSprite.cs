// Stand-in for tk2dBaseSprite (2D Toolkit): a sprite keeping its name, collection, tint, scale and a placeholder size.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	// Placeholder size of the sprite's art at scale 1 (there is no art), used by GetBounds.
	private static readonly Vector2 PlaceholderSize = new Vector2(64f, 64f);

	[SerializeField] private string _spriteName;
	[SerializeField] private tk2dSpriteCollectionData _collection;
	[SerializeField] private Color _color = new Color(1f, 1f, 1f, 1f);
	[SerializeField] private Vector3 _scale = new Vector3(1f, 1f, 1f);

	// The sprite's own scale; it does not touch the transform.
	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public tk2dSpriteCollectionData Collection
	{
		get { return _collection; }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition(_spriteName); }
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return CurrentSprite;
	}

	public bool SetSprite(string spriteName)
	{
		return SetSprite(_collection, spriteName);
	}

	// Switches to the named sprite of the collection; an empty name keeps the current sprite and returns false.
	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		if (string.IsNullOrEmpty(spriteName))
		{
			Debug.LogWarning("SetSprite - sprite not found: '" + spriteName + "' on " + name);
			return false;
		}
		_collection = newCollection;
		_spriteName = spriteName;
		return true;
	}

	// Size at scale 1; the sliced sprite uses its dimensions.
	protected virtual Vector2 UnscaledSize
	{
		get { return PlaceholderSize; }
	}

	// Local-space box centred on the object's origin: the size times the sprite scale (a flip does not turn it inside out).
	public Bounds GetBounds()
	{
		Vector2 s = UnscaledSize;
		return new Bounds(Vector3.zero, new Vector3(Mathf.Abs(s.x * _scale.x), Mathf.Abs(s.y * _scale.y), 0f));
	}
}
