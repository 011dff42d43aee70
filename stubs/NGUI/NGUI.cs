// Small working replacement for the NGUI widgets the game uses: UIWidget/UILabel (text and colour),
// UIButton (state colours with overridable press, hover and drag handlers) and TweenColor (tweens
// a widget's colour over its duration). Written from the game's calls, not from NGUI's code.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled
	}

	public GameObject tweenTarget;
	public Color hover = new Color (0.88f, 0.78f, 0.6f);
	public Color pressed = new Color (0.72f, 0.64f, 0.5f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	protected Color mDefaultColor = Color.white;
	protected State mState = State.Normal;

	public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }

	protected virtual void Awake ()
	{
		tweenTarget = gameObject;
	}

	protected virtual void OnHover (bool isOver) { SetState (isOver ? State.Hover : State.Normal, false); }
	protected virtual void OnPress (bool isPressed) { SetState (isPressed ? State.Pressed : State.Normal, false); }
	protected virtual void OnDragOut () { SetState (State.Normal, false); }
	protected virtual void OnDragOver () { SetState (State.Pressed, false); }

	public virtual void SetState (State state, bool immediate)
	{
		mState = state;
		Color[] colors = { mDefaultColor, hover, pressed, disabledColor };
		TweenColor.Begin (tweenTarget, immediate ? 0f : duration, colors[(int)state]);
	}
}

public class TweenColor : MonoBehaviour
{
	public Color from;
	public Color to;
	public float duration;
	float startTime;
	Color own = Color.white;

	// el color se aplica al widget del objeto, si lo tiene
	public Color value {
		get { UIWidget w = GetComponent<UIWidget> (); return w != null ? w.color : own; }
		set { UIWidget w = GetComponent<UIWidget> (); if (w != null) w.color = value; own = value; }
	}

	public static TweenColor Begin (GameObject go, float duration, Color color)
	{
		TweenColor tc = go.GetComponent<TweenColor> ();
		if (tc == null) {
			tc = go.AddComponent<TweenColor> ();
		}
		tc.from = tc.value;
		tc.to = color;
		tc.duration = duration;
		tc.startTime = Time.time;
		tc.enabled = duration > 0f;
		if (duration <= 0f) {
			tc.value = color;
		}
		return tc;
	}

	void Update ()
	{
		float t = (Time.time - startTime) / duration;
		value = Color.Lerp (from, to, t);
		enabled = t < 1f;
	}
}
