/*
 * A localised text label with two TextMesh objects, one used for Russian. Start and changeLenguage
 * fetch the text from BxAds when Id_string is set, otherwise they keep the serialized _texto. Only
 * the first two letters of the application language are used. "ru" shows _text_Ru and any other
 * value shows _text, and only the shown mesh gets the text.
 */
using UnityEngine;
using BxLib.BxAds;

public class Text : MonoBehaviour
{

        [SerializeField]
        private string _texto;

        [SerializeField]
        private TextMesh _text;

        [SerializeField]
        private TextMesh _text_Ru;

        [SerializeField]
        private string Id_string = string.Empty;

		private string lang = "en";

        private void Start ()
        {
		if (Id_string != string.Empty)
		{
			_texto = BxAds.GetInstance().GetLanguageValue(Id_string);
				}

		string _language = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();
				// A language string shorter than two characters falls back to "en". For example,
				// "ru-RU" becomes "ru", and "e" becomes "en", which shows _text.
				if (_language.Length < 2) {
						_language = "en";
				} else {
						_language = _language.Substring (0, 2);
				}

				if (_language != "ru") {
						_text.gameObject.SetActive(true);
						_text_Ru.gameObject.SetActive(false);
						_text.text = _texto;
				} else {
						_text.gameObject.SetActive(false);
						_text_Ru.gameObject.SetActive(true);
						_text_Ru.text = _texto;
				}
                
        
				}

        private void Update ()
        {
        }

	public void changeLenguage ()
	{
		if (Id_string != string.Empty)
				{
						_texto = BxAds.GetInstance().GetLanguageValue(Id_string);
						}
		
		string _language = BxLib.BxAds.BxAds.GetInstance().GetApplicationLanguage();
		if (_language.Length < 2) {
						_language = "en";
				} else {
						_language = _language.Substring (0, 2);
				}
		
		if (_language != "ru") {
						_text.gameObject.SetActive(true);
						_text_Ru.gameObject.SetActive(false);
						_text.text = _texto;
				} else {
						_text.gameObject.SetActive(false);
						_text_Ru.gameObject.SetActive(true);
						_text_Ru.text = _texto;
				}
	}

	/// <summary>
	/// Changing the id refetches the text at once and reapplies the language choice.
	/// </summary>
	public void changeIdString (string pValue)
	{
		Id_string = pValue;
		changeLenguage ();
	}
}
