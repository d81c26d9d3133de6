using UnityEngine;

public class AutoHideObject : MonoBehaviour {

	public float time;
	private float timeNote;

	// Use this for initialization
	void Start () {
		timeNote = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - timeNote > time) {		
            Destroy(gameObject);
        }
	}
}
