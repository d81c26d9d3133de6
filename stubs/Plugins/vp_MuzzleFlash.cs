// Stand-in for UFPS's muzzle flash: nothing is drawn; the flash is shown for a moment after Shoot.
using UnityEngine;

public class vp_MuzzleFlash : MonoBehaviour
{
	public float fadeTime = 0.1f;
	public bool shown;
	float shotTime;

	public void Shoot ()
	{
		shown = true;
		shotTime = Time.time;
	}

	void Update ()
	{
		shown = shown && Time.time - shotTime < fadeTime;
	}
}
