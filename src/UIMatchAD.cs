using UnityEngine;

public class UIMatchAD : MonoBehaviour
{
		private int adHight;
		private Vector3 startPos;
		public int mul = 1;
		// Use this for initialization
		void Start ()
		{
				startPos = transform.localPosition;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (adHight != ADManger.ADHight) {
						adHight = ADManger.ADHight;
						transform.localPosition = new Vector3 (startPos.x, startPos.y + adHight * mul, startPos.z);
				}
		}
}
