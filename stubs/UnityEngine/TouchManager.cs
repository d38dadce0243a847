// Stand-in for the touch-gesture library (TouchManager and its event arguments): only the members
// TouchListener uses. TouchManager is a MonoBehaviour the scene holds; each Update it reads
// UnityEngine.Input: a touch that begins raises TouchStart, a move raises Drag (and the first move
// faster than flickSpeed raises FlickStart with its direction), and an end raises FlickComplete
// (after a flick) and TouchEnd.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomInput
{
	public Vector2 ScreenPosition { get; internal set; }
	public Vector2 DeltaPosition { get; internal set; }
}

public class CustomInputEventArgs : EventArgs
{
	public CustomInput Input { get; internal set; }
}

public class FlickEventArgs : EventArgs
{
	public enum Direction4 { None, Up, Down, Left, Right }

	public Direction4 Direction { get; internal set; }
	/// <summary>Pixels per second.</summary>
	public float Speed { get; internal set; }
	/// <summary>Pixels per second squared.</summary>
	public float Acceleration { get; internal set; }
	/// <summary>Seconds since the touch began.</summary>
	public float ElapsedTime { get; internal set; }
}

public class TouchManager : MonoBehaviour
{
	static TouchManager instance;

	/// <summary>The scene's TouchManager, or null when there is none.</summary>
	public static TouchManager Instance
	{
		get
		{
			if (!instance) instance = FindObjectOfType<TouchManager>();
			return instance;
		}
	}

	public event EventHandler<CustomInputEventArgs> Drag, TouchStart, TouchEnd;
	public event EventHandler<FlickEventArgs> FlickStart, FlickComplete;

	/// <summary>The speed (pixels per second) a move must reach to be a flick.</summary>
	public float flickSpeed = 1000f;

	sealed class Finger
	{
		public Vector2 position;
		public float startTime, speed;
		public FlickEventArgs.Direction4 flick;
	}

	readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

	void Awake()
	{
		if (!instance) instance = this;
	}

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			Finger f;
			if (t.phase == TouchPhase.Began || !fingers.TryGetValue(t.fingerId, out f))
			{
				f = fingers[t.fingerId] = new Finger { position = t.position, startTime = Time.time };
			}
			Vector2 delta = t.deltaPosition.x != 0f || t.deltaPosition.y != 0f ? t.deltaPosition : t.position - f.position;
			var args = new CustomInputEventArgs { Input = new CustomInput { ScreenPosition = t.position, DeltaPosition = delta } };
			f.position = t.position;
			switch (t.phase)
			{
				case TouchPhase.Began:
					Raise(TouchStart, args);
					break;
				case TouchPhase.Moved:
					Raise(Drag, args);
					float speed = delta.magnitude / Time.deltaTime;
					if (f.flick == FlickEventArgs.Direction4.None && speed >= flickSpeed)
					{
						f.flick = Math.Abs(delta.x) > Math.Abs(delta.y)
							? (delta.x > 0f ? FlickEventArgs.Direction4.Right : FlickEventArgs.Direction4.Left)
							: (delta.y > 0f ? FlickEventArgs.Direction4.Up : FlickEventArgs.Direction4.Down);
						Raise(FlickStart, Flick(f, speed));
					}
					f.speed = speed;
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					fingers.Remove(t.fingerId);
					if (f.flick != FlickEventArgs.Direction4.None) Raise(FlickComplete, Flick(f, f.speed));
					Raise(TouchEnd, args);
					break;
			}
		}
	}

	FlickEventArgs Flick(Finger f, float speed)
	{
		return new FlickEventArgs
		{
			Direction = f.flick,
			Speed = speed,
			Acceleration = (speed - f.speed) / Time.deltaTime,
			ElapsedTime = Time.time - f.startTime
		};
	}

	void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
	{
		if (handler != null) handler(this, args);
	}
}
