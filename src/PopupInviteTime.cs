/*
 * Shows a countdown until the next invite or gift, measured from a start time stored in
 * PlayerPrefs. setTimeToInvite or setTimeToGift sets the length in minutes and chooses which label
 * is visible. That label choice decides whether Update reads the "DateInvite" or the "DateGift"
 * key. While active, it recomputes hours, minutes and seconds every frame and closes itself once
 * any part goes negative. Escape, or a tap that begins and ends on the accept button, also closes
 * it.
 */
using UnityEngine;
using System;

public class PopupInviteTime : MonoBehaviour 
{
	//UNITY
	[SerializeField]
	private GameObject btn_accept;
	[SerializeField]
	private GameObject _textInvite;
	[SerializeField]
	private GameObject _textGift;
	[SerializeField]
	private TextMesh _textHours;
	[SerializeField]
	private TextMesh _textMinutes;
	[SerializeField]
	private TextMesh _textSeconds;
	// VARIABLES
	private bool _onPress;
	private DateTime _dateInvite;
	/// <summary>
	/// The countdown length in minutes, since Update subtracts elapsed minutes from it directly.
	/// </summary>
	private float _timeToInvite;


	void Start () 
	{
	}

	public void setTimeToInvite(float pValue)
	{
		_timeToInvite = pValue;
		_textInvite.SetActive(true);
		_textGift.SetActive(false);
	}

	public void setTimeToGift(float pValue)
	{
		_timeToInvite = pValue;
		_textInvite.SetActive(false);
		_textGift.SetActive(true);
	}
	
	void Update () 
	{
		if(gameObject.activeSelf)
		{
			leerTouch();
			DateTime dateNow = DateTime.Now;
			string nameDate = string.Empty;
			if (_textInvite.activeSelf)
			{
				nameDate = PlayerPrefs.GetString("DateInvite", string.Empty);
			}
			else
			{
				nameDate = PlayerPrefs.GetString("DateGift", string.Empty);
			}
			// The stored date is parsed again every frame, so a changed PlayerPrefs value takes
			// effect on the next update.
			_dateInvite = DateTime.Parse(nameDate);
			double minute = (dateNow - _dateInvite).TotalMinutes;
			double second = (dateNow - _dateInvite).TotalSeconds;
			int hour = (int)((_timeToInvite - minute) / 60);
			int mins = (int)(_timeToInvite - minute - (hour*60));
			// For example, with 90 minutes and 1830 seconds elapsed: hour is (int)(59.5/60) = 0,
			// mins is (int)59.5 = 59, and secs is (int)(5400 - 1830 - 3540) = 30, shown as
			// 00:59:30.
			int secs = (int)(_timeToInvite*60 - second - (hour*3600) - (mins*60));
			_textHours.text = hour.ToString("D2");
			_textMinutes.text = mins.ToString("D2");
			_textSeconds.text = secs.ToString("D2");
			// The int casts truncate toward zero, so in the final minute of overtime hour and mins
			// both read 0 while secs turns negative. The popup closes once any of them is negative.
			if (hour < 0 || mins < 0 || secs < 0)
			{
				close();
			}
		}
	}

	private void leerTouch()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			close();
		}

		foreach (Touch t in Input.touches)
		{
			Vector3 pos = Vector3.zero;
			pos.x = t.position.x;
			pos.y = t.position.y; 
			
			if (t.phase == TouchPhase.Began)
			{
				OnPointerBegan(pos);
			}
			if (t.phase == TouchPhase.Ended)
			{
				OnPointerEnded(pos);
			}
		}
	}

	private void OnPointerBegan(Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction,20);
				if (hit)
				{
					GameObject touchedObject = hit.transform.gameObject;
					
					// Only a touch that begins on the accept button arms the press.
					if (touchedObject ==  btn_accept)
					{
						_onPress = true;
					}
				}
			}
		}
	}

	private void OnPointerEnded(Vector3 position)
	{
		foreach (Camera cam in Camera.allCameras)
		{
			if (cam.name == "Main Camera")
			{
				Ray ray = cam.ScreenPointToRay(position);
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction,20);
				if (hit)
				{
					GameObject touchedObject = hit.transform.gameObject;
					
					// Closing needs both the release over the button and a press that began on it.
					// The flag is cleared on every release.
					if (touchedObject == btn_accept && _onPress)
					{
						close();
					}
				}
			}
		}
		_onPress = false;
	}
	
	private void close()
	{
		gameObject.SetActive(false);
	}
}
