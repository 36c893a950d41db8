/*
 * Struct holding a sprite renderer, its size on two axes, and a message.
 */
using UnityEngine;

public struct sGiftSprite {

	public float spriteSizeX;
	public float spriteSizeY;
	public SpriteRenderer giftSprite;
	public string _message;
}
