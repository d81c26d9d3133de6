using UnityEngine;

public class UI_HUDRoot : MonoBehaviour
{
	public enum HUDType
	{
		Label,
		Slider,
	}
	
	private static UI_HUDRoot root;

	/// <summary>
	/// Awake is called when the script instance is being loaded.
	/// </summary>
	void Awake()
	{
		root = this;
	}

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public static void AddLabelHUD(string info, Transform target)
	{

	}

	public static void AddSliderHUD(float sliderValue, Transform target)
	{

	}
}
