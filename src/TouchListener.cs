/*
 * Subscribes to the TouchManager singleton's touch and flick events while enabled and turns them
 * into public flags that other code polls. A touch start sets isClick and clears direction; a
 * flick start sets isFlick, clears isClick and stores the flick's direction. Nothing here clears
 * isFlick, and the other handlers only format or log messages.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TouchListener : MonoBehaviour
{
	private const int MAX_LOGS = 30;
	public bool isFlick;
	public bool isClick;
	public FlickEventArgs.Direction4 direction;
	private List<string> logs = new List<string>();

    private void OnEnable()
	{
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps handlers from being added
		// twice when the object is re-enabled. This assumes TouchManager.Instance already exists
		// when the object is enabled.
		TouchManager.Instance.Drag += OnSwipe;
		TouchManager.Instance.TouchStart += OnTouchStart;
		TouchManager.Instance.TouchEnd += OnTouchEnd;
		TouchManager.Instance.FlickStart += OnFlickStart;
		TouchManager.Instance.FlickComplete += OnFlickComplete;
	}
	
	private void OnDisable()
	{
		// Guards against the manager already being gone, for example when it is destroyed before
		// this object during teardown.
		if (TouchManager.Instance != null)
		{
			TouchManager.Instance.Drag -= OnSwipe;
			TouchManager.Instance.TouchStart -= OnTouchStart;
			TouchManager.Instance.TouchEnd -= OnTouchEnd;
			TouchManager.Instance.FlickStart -= OnFlickStart;
			TouchManager.Instance.FlickComplete -= OnFlickComplete;
		}
	}

	private void OnTouchStart(object sender, CustomInputEventArgs e)
	{
		var msg = String.Format("OnTouchStart X={0} Y={1}", e.Input.ScreenPosition.x, e.Input.ScreenPosition.y);
		Debug.Log (msg);
		this.isClick = true;
		// Each new touch starts as a click with no direction until a flick start overrides it.
		this.direction = FlickEventArgs.Direction4.None;
	}
	
	private void OnTouchEnd(object sender, CustomInputEventArgs e)
	{
		var msg = String.Format("OnTouchEnd X={0} Y={1}", e.Input.ScreenPosition.x, e.Input.ScreenPosition.y);
		Debug.Log (msg);
	}

	private void OnSwipe(object sender, CustomInputEventArgs e)
	{
		var msg = String.Format("OnSwipe Pos[{0},{1}] Move[{2},{3}]",
		                        e.Input.ScreenPosition.x.ToString("0"),
		                        e.Input.ScreenPosition.y.ToString("0"),
		                        e.Input.DeltaPosition.x.ToString("0"),
		                        e.Input.DeltaPosition.y.ToString("0"));
	}

	private void OnFlickStart(object sender, FlickEventArgs e)
	{
		var msg = String.Format("OnFlickStart [{0}] Speed[{1}] Accel[{2}] ElapseTime[{3}]",
		                        e.Direction.ToString(),
		                        e.Speed.ToString("0.000"),
		                        e.Acceleration.ToString("0.000"),
		                        e.ElapsedTime.ToString("0.000"));
		Debug.Log(msg);
		// A flick overrides the click from the same touch, so a poller sees a flick and not a
		// click.
		this.isFlick = true;
		this.isClick = false;
		this.direction = e.Direction;
	}

	private void OnFlickComplete(object sender, FlickEventArgs e)
	{
		// Completion only logs, because the flick's flags were already set at flick start.
		var msg = String.Format("OnFlickComplete [{0}] Speed[{1}] Accel[{2}] ElapseTime[{3}]",
		                        e.Direction.ToString(),
		                        e.Speed.ToString("0.000"),
		                        e.Acceleration.ToString("0.000"),
		                        e.ElapsedTime.ToString("0.000"));
		Debug.Log(msg);
	}
}
