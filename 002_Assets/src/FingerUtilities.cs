/*
 * Reads touch input and reports the state of the first touch that is not over a UI element, with
 * its screen position. Touches over UI are skipped, so a finger on a button does not count as game
 * input.
 */
using System;
using UnityEngine;

public class FingerUtilities
{
	public static FingerState GetFingerState(out Vector3 mousePosition)
	{
		int touchCount = Input.touchCount;
		if (touchCount > 0)
		{
            var eventSystem = UnityEngine.EventSystems.EventSystem.current;
			for (int i = 0; i < touchCount; i++)
			{
                var touch = Input.GetTouch(i);

                // Checks the touch by its fingerId against the current EventSystem.
                if (eventSystem.IsPointerOverGameObject(touch.fingerId))
                    continue;

                switch (touch.phase)
				{
                    case TouchPhase.Began: mousePosition = touch.position; return FingerState.Down;
                    case TouchPhase.Ended: mousePosition = touch.position; return FingerState.Up;
                    case TouchPhase.Canceled: mousePosition = touch.position; return FingerState.None;
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary: mousePosition = touch.position; return FingerState.Pressed;
                    // Covers any phase beyond the five listed.
                    default: throw new InvalidProgramException(); 
				}
			}
		}
		// Reached with no touches, or when every touch is over UI.
		mousePosition = Vector3.zero;
		return FingerState.None;
	}
}
