// Stand-in for tk2dSpriteCollectionData (2D Toolkit): a named set of sprites.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	// Names of the sprites in this collection; empty means any name is accepted.
	public string[] spriteNames = new string[0];

	// True when the name may be shown from this collection.
	public bool HasSprite(string spriteName)
	{
		if (spriteNames == null || spriteNames.Length == 0)
		{
			return true;
		}
		return Array.IndexOf(spriteNames, spriteName) >= 0;
	}
}
