/*
 * Sets the object's local position to a stored offset every FixedUpdate. StartShake runs a
 * coroutine that fills the offset with Perlin noise, scaled by magnitude and fading linearly over
 * duration, then restores the resting offset of 0.2 on y.
 */
using UnityEngine;
using System.Collections;

public class ShakeCamera : MonoBehaviour
{

	bool _isShaking;
	private Vector3 _shakeOffset;

	void Start ()
	{
		_shakeOffset = Vector2.zero;
		_shakeOffset.y = 0.2f;
		_shakeOffset.z = this.transform.localPosition.z;
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		this.transform.localPosition = _shakeOffset;
	}

	public void StartShake(float duration, float magnitude, float speed)
	{
		StartCoroutine(ShakeCameraRoutine(duration, magnitude, speed));
	}

	public IEnumerator ShakeCameraRoutine(float duration, float magnitude, float speed)
	{
		_isShaking = true;

		float elapsed = 0.0f;

		float randomStart = Random.Range(-1000.0f, 1000.0f);

		_shakeOffset = Vector3.zero;

		while (elapsed < duration)
		{
			elapsed += Time.deltaTime;

			// With duration 0.5, at 0.25 seconds the damper is 0.5, which halves the shake; speed
			// sets how far along the noise the shake travels in total.
			float percentComplete = elapsed / duration;         
			float damper = 1.0f - percentComplete;

			float alpha = randomStart + speed * percentComplete;

			// Both axes read the same noise sample, so x and y move together.
			float x = Mathf.PerlinNoise(0, alpha) * 2.0f - 1.0f;
			float y = Mathf.PerlinNoise(0, alpha) * 2.0f - 1.0f;

			x *= magnitude * damper;
			y *= magnitude * damper;

			_shakeOffset.x = x;
			_shakeOffset.y = y;
			_shakeOffset.z = this.transform.localPosition.z;

			yield return null;
		}

		_shakeOffset.x = Vector2.zero.x;
		_shakeOffset.y = Vector2.zero.y + 0.2f;
		_shakeOffset.z = this.transform.localPosition.z;

		_isShaking = false;
	}
}
