/*
 * Replaces a TextMesh's text and changes its character size by 0.01 per character of length
 * difference.
 */
using UnityEngine;

public class WordScaler : MonoBehaviour {
    public TextMesh ResizeText(TextMesh pText, string pNewText){
       
		float newSize = pText.characterSize + (pText.text.Length - pNewText.Length ) / 100.0f;
		pText.text = pNewText;
		pText.characterSize = newSize;
		return pText;
    }
}
