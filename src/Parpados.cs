using UnityEngine;

/// <summary>
/// Clase Parpados.
/// 
/// En esta parte del codigo se establece todo lo referente a los parpados de la mascota
/// </summary>
public class Parpados : MonoBehaviour {
	// ---------- Variables privadas ----------

	/// <summary>
	/// Objetos parpados superior e inferior 
	/// </summary>
	[SerializeField] private GameObject _ParpadoSuperior;
	[SerializeField] private GameObject _ParpadoInferior;
    
	// ---------- Funciones ----------
	/// <summary>
	/// Metodo Start
	/// Ni bien se instancio la clase.. aca se hacen todos los menesteres antes de que arranque..
	/// </summary>
	void Start () {
    }
    
	/// <summary>
	/// Metodo que se actualiza cada frame.
	/// </summary>
	void Update () {

		// Mantengo la escala del parpado superior en su tamaño original
		_ParpadoSuperior.transform.localScale = new Vector3(1, 1, 1);
	}
}
