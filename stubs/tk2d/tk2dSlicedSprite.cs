// Stand-in for tk2dSlicedSprite (2D Toolkit): a nine-sliced sprite drawn at set dimensions.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] private Vector2 _dimensions = new Vector2(64f, 64f);

	// Width and height of the drawn sprite at scale 1.
	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}

	protected override Vector2 UnscaledSize
	{
		get { return _dimensions; }
	}
}
