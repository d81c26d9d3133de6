using UnityEngine;

[RequireComponent (typeof(Camera))]
public class ShooterWeaponCamera : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		}
}
