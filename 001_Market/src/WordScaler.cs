using UnityEngine;

public class WordScaler : MonoBehaviour {
    public TextMesh ResizeText(TextMesh text1, string str2){
       
        float fsize1 = text1.characterSize;
		string tempstr1 = text1.text;
		// Each character the old text has beyond the new one adds 0.01 to the size, and each
		// character fewer takes 0.01 away. Going from 20 to 10 characters at size 1 gives 1.1.
		float n1 = (tempstr1.Length - str2.Length ) / 100.0f;
		float Newsize = fsize1 + n1;
		text1.text = str2;
		text1.characterSize = Newsize;
		return text1;
    }
}
