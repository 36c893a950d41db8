/*
 * Exposes an inspector-set eyelash type and sprite renderer to other components through getters.
 */
using UnityEngine;

public class Eyelashes : MonoBehaviour
{
	[SerializeField]
	private eEyelash _eyelashType;

	[SerializeField]
	private SpriteRenderer _sprite;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public eEyelash getEyelashType()
	{
		return this._eyelashType;
	}

	public SpriteRenderer getSprite()
	{
		return this._sprite;
	}

	/// <summary>
	/// Reads through the assigned renderer, so _sprite must be set in the inspector.
	/// </summary>
	public Color getSpriteColor()
	{
		return this._sprite.color;
	}
}
