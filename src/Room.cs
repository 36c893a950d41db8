using UnityEngine;

/// <summary>
/// Tags a room prefab with the room it is.
/// </summary>
public class Room : MonoBehaviour {

	[SerializeField]
	private eScene _roomType;

	public eScene getRoomType(){
		return _roomType;
	}
}
