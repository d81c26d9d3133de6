// Stand-in for NGUI: the widgets, events, tweens and scroll view parts that the scripts use.
// Nothing is drawn; the host in example/ reads the widgets and calls the listeners as taps would.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void BoolDelegate (GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UISlider : MonoBehaviour
{
	float current;

	/// <summary>Held between 0 and 1.</summary>
	public float value {
		get { return current; }
		set { current = value < 0 ? 0 : value > 1 ? 1 : value; }
	}
}

/// <summary>Plays from the start on ResetToPlay, on unscaled time, and disables itself when done.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	float factor;

	public void ResetToPlay ()
	{
		factor = 0;
		enabled = true;
		Apply (0);
	}

	void Update ()
	{
		factor += Time.unscaledDeltaTime / duration;
		Apply (factor < 1 ? factor : 1);
		if (factor >= 1)
			enabled = false;
	}

	protected abstract void Apply (float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply (float f) { transform.localPosition = Vector3.Lerp (from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Apply (float f) { transform.localEulerAngles = Vector3.Lerp (from, to, f); }
}

/// <summary>Fades the widget on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1, to = 1;

	protected override void Apply (float f)
	{
		UIWidget widget = GetComponent<UIWidget> ();
		if (widget != null)
			widget.color.a = from + (to - from) * f;
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Moves the view by a world offset (the view is unscaled and unrotated).</summary>
	public void MoveAbsolute (Vector3 absolute) { transform.position += absolute; }

	/// <summary>Follows the finger that drags the view; with none on it, nothing moves.</summary>
	public void Drag () { }

	/// <summary>The panel's centre: where the view's parent stands.</summary>
	internal Vector3 centre { get { return transform.parent == null ? Vector3.zero : transform.parent.position; } }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	void Start ()
	{
		Recenter ();
	}

	/// <summary>Centres the child nearest the panel's centre.</summary>
	public void Recenter ()
	{
		Transform nearest = null;
		Vector3 centre = GetComponentInParent<UIScrollView> ().centre;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf && (nearest == null || Vector3.Distance (child.position, centre) < Vector3.Distance (nearest.position, centre)))
				nearest = child;
		if (nearest != null)
			CenterOn (nearest);
	}

	public void CenterOn (Transform target)
	{
		UIScrollView view = GetComponentInParent<UIScrollView> ();
		view.transform.position -= target.position - view.centre;
		centeredObject = target.gameObject;
	}
}

public static class NGUITools
{
	public static void SetLayer (GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayer (child.gameObject, layer);
	}
}
