/*
 * A button that ignores hover and drag and tints grey while held. Once a delay after Start has
 * passed, each press fades it further until it deactivates itself.
 */
using UnityEngine;

public class FadeButton : UIButton {

	Color pressedColor;
	Color unPressedColor;

	bool canHide;

	float currentAlphaValue =1;
	float timeToHide = 5;


	// Use this for initialization
	void Start () {
		pressedColor =Color.grey;
		unPressedColor = defaultColor;
		// Fading only begins after timeToHide seconds, so presses before that change the colour
		// but never the alpha.
		Invoke("SwitchOffCanPress",timeToHide);
	}

	void SwitchOffCanPress(){
		canHide=true;
	}

	protected override void OnHover (bool isOver){
		
	}
	
	protected override void OnDragOut(){
		
	}
	
	protected override void OnDragOver (){
		
	}

	protected override void OnPress (bool isPressed){
		if(currentAlphaValue>0){
			if (isPressed){
				SetState(State.Pressed, false);
			}else{
				SetState(State.Normal, false);
			}
			if(canHide){
				// Press and release both land here, and each lowers alpha by 0.08. From 1, alpha
				// is below zero after 13 such events, and the next press or release then
				// deactivates the object.
				currentAlphaValue-=0.08f;
				pressedColor.a=currentAlphaValue;
				unPressedColor.a=currentAlphaValue;
			}
		}else{
			pressedColor.a=0;
			unPressedColor.a=0;
			gameObject.SetActive(false);
		}
	}


	public override void SetState (State state, bool immediate){
		if (mState != state){
			mState = state;
			NewUpdateColor(immediate);
		}
	}

	void NewUpdateColor (bool instant){

		TweenColor tc;

		switch (mState){
		case State.Pressed: 
			tc=TweenColor.Begin(tweenTarget, duration, pressedColor); 
			break;
		case State.Normal:
			tc=TweenColor.Begin(tweenTarget, duration, unPressedColor);
			break;
		default: 
			tc=TweenColor.Begin(tweenTarget, duration, mDefaultColor); 
			break;
		}
	
		// If this is not a tweening call, stop the tweener
		if (instant && tc != null){
			tc.value=tc.to;
			tc.enabled=false;
		}
	}

}
