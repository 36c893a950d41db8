/*
 * Runs the Simon memory game as a small state machine over a list of pad indices 0 to 3. Start
 * fills two labels in one of two language variants and seeds StartSecuence random steps; timed
 * Invoke calls then play the steps back by lighting PetsOn entries and playing Pets audio.
 * OnClicked checks each press against the sequence. A mismatch ends the game through
 * SPGameManager, and a full match pays coins and sets THINKING, in which Update appends one step
 * and replays. Playback and input both use secuencePoint, which is reset before each phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimonManager : MonoBehaviour {

	private SPGameManager _manager;
	/// <summary>
	/// Both arrays are indexed by pad values from Random.Range(0, 4), so each needs at least four
	/// entries in the same order.
	/// </summary>
	[SerializeField]
	private PetSimon[] Pets;
	[SerializeField]
	private GameObject[] PetsOn;

	[SerializeField]
	private int StartSecuence = 4;
	[SerializeField]
	private GameObject yourTurn;
	[SerializeField]
	private GameObject wrong;
	[SerializeField]
	private GameObject nice;
	[SerializeField]
	private TextMesh _Excellent;
	[SerializeField]
	private TextMesh _Excellent_Ru;
	[SerializeField]
	private TextMesh _YourTurn;
	[SerializeField]
	private TextMesh _YourTurn_Ru;
	
	/// <summary>
	/// During playback this is the index of the step being shown; buttonOff advances it, and
	/// DisplaySecuence stops when it reaches the sequence length.
	/// </summary>
	private int secuencePoint;

	private enum eState {
		INVALID_STATE = -1,
		THINKING = 0,
		DISPLAY_SECUENCE,
		WAITING_FOR_USER,
		NUM_STATES
	};

	/// <summary>
	/// INVALID_STATE also works as a lock: while it is set, clicks are ignored and Update does
	/// nothing until a pending Invoke moves the state on.
	/// </summary>
	private eState currentState = eState.INVALID_STATE;
	private List<int> secuence;
	private List<int> clickedSecuence;

	/// <summary>
	/// Grows by one per completed round and is passed whole each time, so rounds one, two and three
	/// pass 1, 2 and 3.
	/// </summary>
	private int coinsToAdd = 0;

	public AudioClip nicesound;
	public AudioClip wrongsound;
	// Use this for initialization
	void Start () {		
		string language = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();
		if (language.Length < 2)
		{
			language = "en";
		}
		else
		{
			language = language.Substring(0,2);
		}
		if (language != "ru") {
			_Excellent.text  = BxLib.BxAds.BxAds.GetInstance ().GetLanguageValue ("Excellent");
			_YourTurn.text = BxLib.BxAds.BxAds.GetInstance ().GetLanguageValue ("Your_Turn");
			_Excellent.gameObject.SetActive(true);
			_Excellent_Ru.gameObject.SetActive(false);
			_YourTurn.gameObject.SetActive(true);
			_YourTurn_Ru.gameObject.SetActive(false);
		}
		else{
			//Languaje
			_Excellent_Ru.text  = BxLib.BxAds.BxAds.GetInstance ().GetLanguageValue ("Excellent");
			_YourTurn_Ru.text = BxLib.BxAds.BxAds.GetInstance ().GetLanguageValue ("Your_Turn");
			_Excellent.gameObject.SetActive(false);
			_Excellent_Ru.gameObject.SetActive(true);
			_YourTurn.gameObject.SetActive(false);
			_YourTurn_Ru.gameObject.SetActive(true);
		}
		
		_manager = FindObjectOfType<SPGameManager>();
		yourTurn.SetActive(false);
		wrong.SetActive(false);
		nice.SetActive(false);
		
		secuence = new List<int>(100);
		clickedSecuence = new List<int>( 100);
		secuencePoint = 0;
		
		for (int index = 0; index < StartSecuence; ++index){
			// Random.Range with int bounds excludes the upper bound, which gives pads 0 to 3.
			secuence.Add( Random.Range(0, 4) );
			
		}
		
		currentState =  eState.DISPLAY_SECUENCE;
		Invoke("DisplaySecuence", 1);
	}
	
	// Update is called once per frame
	void Update () {
		
		// THINKING lasts one frame, because AddNewSecuence switches to DISPLAY_SECUENCE; this
		// limits each round to one added step.
		if (currentState ==  eState.THINKING)
		{
			//play once
			AddNewSecuence();
		}
		
	}
	
	void OnClicked(int petcolor){
		
		
		if (currentState == eState.WAITING_FOR_USER)
		{
			clickedSecuence.Add(petcolor);
			secuencePoint ++;
			
			// VerifySecuence compares only the presses made so far with the same positions in
			// secuence, so each press is judged as soon as it is made.
			if (!VerifySecuence())
			{
				//wrongsequence
				currentState = eState.INVALID_STATE;
				// The state is left before the 0.8 s delay, so clicks are ignored while the
				// wrong-answer feedback plays.
				_manager.setGameOver();
				Invoke("Wrong",  0.8f);
			}
			else
			{
				//sum Score
				_manager.addScore();
				// Score is added for every correct press; the round ends only when the press count
				// equals the sequence length.
				if (clickedSecuence.Count == secuence.Count)
				{	
					coinsToAdd +=1;
					_manager.addCoins(coinsToAdd);
					
					//playNice
					yourTurn.SetActive(false);
					Invoke("Nice", 0.8f);
					currentState = eState.INVALID_STATE;
					clickedSecuence.Clear();
				}
			}
		}
	}
	
	bool VerifySecuence()
	{
		for (int index = 0; index < clickedSecuence.Count; ++index)
		{
			if (clickedSecuence[index] != secuence[index])
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Each step is lit for 0.8 s and then stays dark for 0.2 s. buttonOff must run before the next
	/// DisplaySecuence at 1 s because it advances secuencePoint. For example, with 4 steps the pads
	/// light at 0, 1, 2 and 3 s; at 4 s the index equals the count, and the player's turn begins
	/// 0.1 s later.
	/// </summary>
	void DisplaySecuence()
	{
		nice.SetActive (false);
		if (currentState == eState.DISPLAY_SECUENCE)
		{
			if (secuencePoint == secuence.Count)
			{
				Invoke ("waitForPlayer", 0.1f);
				return;
			}
			else	
			{
				//display 1 one one
				buttonOn();
				
				//in the delay
				Invoke("buttonOff", 0.8f);
				Invoke("DisplaySecuence", 1);
			}
		}
	}
	
	/// <summary>
	/// secuencePoint is reset so playback starts again from the first step of the longer sequence.
	/// </summary>
	void AddNewSecuence(){
		secuence.Add( Random.Range(0, 4) );
		
		currentState = eState.DISPLAY_SECUENCE;
		secuencePoint = 0;
		Invoke("DisplaySecuence", 1);
	}
	
	void waitForPlayer(){
		secuencePoint = 0;
		currentState = eState.WAITING_FOR_USER;
		yourTurn.SetActive(true);
		
	}
	
	void Nice(){
		
		//PlayWinSound
		if (PlayerPrefs.GetInt ("Sound", 1) == 1)
		{
			audio.PlayOneShot(nicesound);
		}
		nice.SetActive(true);
		currentState = eState.THINKING;
	}
	void Wrong(){
		
		//PlayLoseSound
		if (PlayerPrefs.GetInt ("Sound", 1) == 1)
		{
			audio.PlayOneShot(wrongsound);
		}
		yourTurn.SetActive(false);
		wrong.SetActive(true);
		
		Invoke("onGameOver",1);
		
	}
	void onGameOver()
	{
		_manager.onGameOver();
	}
	/// <summary>
	/// Clearing both lists and setting THINKING makes Update add one step, so play resumes with a
	/// one-step sequence.
	/// </summary>
	void ResetGame(){
		currentState = eState.THINKING;
		secuence.Clear();
		clickedSecuence.Clear();
		secuencePoint = 0;
	}
	
	public bool IsWaiting()
	{
		if (currentState == eState.WAITING_FOR_USER)
		{
			return true;
		}
		return false;
	}
	void buttonOn()
	{
		//On
		PetsOn[secuence[secuencePoint]].SetActive(true);
		Pets[secuence[secuencePoint]].PlayAudio();
	}
	
	/// <summary>
	/// These public overloads light or dim a pad by index without changing secuencePoint or playing
	/// audio.
	/// </summary>
	public void buttonOn(int button)
	{
		//On
		PetsOn[button].SetActive(true);
	}
	void buttonOff()
	{
		//off
		PetsOn[secuence[secuencePoint]].SetActive(false);
		secuencePoint ++;
	}
	public void buttonOff(int button)
	{
		
		PetsOn[button].SetActive(false);
	}
}
