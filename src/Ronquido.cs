/*
 * Keeps _aud's object active while _playSound is set and the "Sound" preference (default 1) is
 * nonzero, and inactive whenever _playSound is cleared.
 */
using UnityEngine;

public class Ronquido : MonoBehaviour 
{
	[SerializeField]
	private AudioSource _aud;

	[SerializeField]
	private bool _playSound;

	private void Start()
	{
		_aud.gameObject.SetActive(false);
	}

	private void Update()
	{
		if(_playSound)
		{
			if(PlayerPrefs.GetInt("Sound", 1) != 0)
			{
				_aud.gameObject.SetActive(true);
			}
		}
		else
		{
			_aud.gameObject.SetActive(false);
		}
	}
}
