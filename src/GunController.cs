/*
 * Unity component that carries a GunData value, hidden from the Inspector and set from code.
 */
using UnityEngine;

public class GunController : MonoBehaviour {

    [HideInInspector]
    public GunData gunData;

    void Start () {
	
    }
	
    void Update () {
        
    }

    public void Fire() {
    }
}
