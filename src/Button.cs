/*
 * Turns Unity mouse callbacks into ClickDown, ClickMove and Click events that carry the button and
 * a pointer position. Each Unity message forwards to a protected virtual method so subclasses can
 * change the behaviour. m_pressed records a press that began on this button, so Click and its
 * sound only follow a mouse-up while that press is still held, and any ending touch clears it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Button : MonoBehaviour 
{
	public delegate void ClickHandler(Button button, Vector3 pointer);
	public event ClickHandler Click;
	public event ClickHandler ClickDown;
	public event ClickHandler ClickMove;

	protected bool m_pressed;

	void Awake()
	{
		Awake_Inherit ();
	}

	void Update(){
		Update_Inherit ();
	}
	
	void OnMouseDown()
	{
		OnMouseDown_Inherit ();
	}
	
	void OnMouseDrag()
	{
		OnMouseDrag_Inherit ();
	}
	
	void OnMouseUp ()
	{
		OnMouseUp_Inherit ();
	}

	
	protected virtual void Awake_Inherit()
	{		
		m_pressed = false;
	}

	
	protected virtual void Update_Inherit()
	{
		foreach( Touch touch in Input.touches ) {
			if( touch.phase == TouchPhase.Ended ) {
				Vector3 touchPos = Vector3.zero;
				touchPos.x = touch.position.x;
				touchPos.y = touch.position.y;
				OnPointerUp(touchPos);
			}
		}
	}

	
	protected virtual void OnMouseDown_Inherit()
	{
		m_pressed = true;
		Vector3 position = CalculatePointer();

		if (ClickDown != null) {
			ClickDown(this, position);
		}
	}

	
	protected virtual void OnMouseDrag_Inherit()
	{
		if (m_pressed) {
			Vector3 position = CalculatePointer();
			
			if (ClickMove != null) {
				ClickMove(this, position);
			}
		}
	}

	
	protected virtual void OnMouseUp_Inherit()
	{
		if (m_pressed) {
			Vector3 position = CalculatePointer();
		
			// Uses the AudioSource that RequireComponent guarantees on this object.
			audio.Play();

			if (Click != null) {
				Click(this, position);
			}
		}
		
		m_pressed = false;
	}

	protected virtual void OnPointerUp(Vector3 position)
	{
		m_pressed = false;
	}

	protected virtual Vector3 CalculatePointer()
	{
		Vector3 pointer = Vector3.zero;
		float distance = float.MaxValue;
		
		foreach (Touch touch in Input.touches) {
			Vector2 buttonPos = Vector2.zero;
			buttonPos.x = this.transform.position.x;
			buttonPos.y = this.transform.position.y;
			
			Vector2 delta = touch.position - buttonPos;
			
			float newDistance = delta.magnitude;
			
			// Keeps the touch nearest the button's position; with <= a later touch wins a tie, and
			// with no touches the result stays Vector3.zero.
			if (newDistance <= distance) {
				pointer.x = touch.position.x;
				pointer.y = touch.position.y;
				distance = newDistance;
			}
		}
		
		return pointer;
	}
}
