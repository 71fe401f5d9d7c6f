/*
 * Fades a Light from a fixed intensity of 3 down to zero once it receives Activate, after an
 * optional delay. Start removes the script when there is no light.
 */
using UnityEngine;

public class FadeLightInstant : MonoBehaviour
{
	public float delay;
	public float fadeTime;
	private float fadeSpeed;
	private float intensity;
	private Color color;
	private float startIntensity = 3.0f;
	private bool isActive =false;
	
	void Start()
	{
		
			if(light == null)
			{
			    Destroy(this);
				return;
			}

		
	}
	
	void Update() 
	{
	 	if(!isActive)
         return;
		if(delay > 0)
		{
			delay -= Time.deltaTime;
			return;		
		}
		
		if(intensity > 0)
		{
			intensity -= fadeSpeed * Time.deltaTime;
			light.intensity = intensity;						
		}
	}
	
	void Activate()
	{
		
		light.intensity = startIntensity;
		intensity = light.intensity;
		isActive=true;
		
		// Spreads the full intensity over fadeTime seconds, so 3 over 1.5 s falls by 2 per second.
		// With no fadeTime it falls by 3 per second and takes one second.
		if(fadeTime > 0)
			fadeSpeed = intensity / fadeTime;
		else
			fadeSpeed = intensity;
	}
}
