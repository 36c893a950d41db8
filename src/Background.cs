using UnityEngine;

/// <summary>
/// Background of the game.
/// </summary>
public class Background : MonoBehaviour 
{
	/***********************************************************************************************************************
	 *  							MEMBERS
	 ***********************************************************************************************************************/

	// Public
	[SerializeField] private eBackground _backgroundType; // This background's type.
	/// <summary>
	/// Assigned in the Inspector; callers get the renderer component, not a Sprite asset, so they
	/// can change what is drawn.
	/// </summary>
	[SerializeField] private SpriteRenderer _sprite; // this background sprite.


	/** UNITY METHODS *******************************************************************************************************/

	private void Start()
	{
	}

	private void Update()
	{
	}


	/** PUBLIC METHODS ******************************************************************************************************/

	/// <summary>
	/// Returns this background's type.
	/// </summary>
	/// <returns>This background's type.</returns>
	public eBackground getBackgroundType()
	{
		// This class never changes the value after the Inspector sets it.
		return _backgroundType;
	}

	/// <summary>
	/// Returns this background's sprite.
	/// </summary>
	/// <returns>This background's sprite.</returns>
	public SpriteRenderer getSprite()
	{
		// Null when nothing was assigned in the Inspector.
		return _sprite;
	}
}
