/*
 * Lets the player drag a slider vertically under NGUI and exposes its position as a value from 0
 * to 1. Only one touch controls it at a time. OnPress starts a drag on a camera-facing plane
 * through the hit point and records the grab offset. OnDrag projects later touch positions onto
 * that plane and moves the object through UpdatePosition, which clamps Y between minY and maxY.
 */
using UnityEngine;

public class UISightSlider : MonoBehaviour
{
	private bool isDragging;

	private float spareValue0;

	private float spareValue1;

	private float releaseValue;

	private float spareValue3;

	private float spareValue4;

	/// <summary>
	/// World Y limits: Value is 0 at maxY and 1 at minY.
	/// </summary>
	private float maxY = 0.35f;

	private float minY = -0.36f;

	private float dragOffset;

	private float currentY;

	private float range;

	private Plane dragPlane;

	private Vector2 spareVector;

	private Vector3 startPosition;

	private int touchId = -1;

	private void Awake()
	{
		range = maxY - minY;
		currentY = maxY;
		startPosition = base.transform.position;
	}

	private void OnDrag(Vector2 delta)
	{
		if (isDragging && touchId == UICamera.currentTouchID && base.enabled && NGUITools.GetActive(base.gameObject))
		{
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			float enter = 0f;
			if (dragPlane.Raycast(ray, out enter))
			{
				Vector3 point = ray.GetPoint(enter);
				UpdatePosition(point.y);
			}
		}
	}

	private void OnPress(bool pressed)
	{
		if (!base.enabled || !NGUITools.GetActive(base.gameObject))
		{
			return;
		}
		if (pressed)
		{
			if (isDragging)
			{
				return;
			}
			touchId = UICamera.currentTouchID;
			isDragging = true;
			Transform cameraTransform = UICamera.currentCamera.transform;
			// The plane faces the camera and passes through the hit point, so later drag rays meet
			// it at the slider's depth.
			dragPlane = new Plane(cameraTransform.rotation * Vector3.back, UICamera.lastHit.point);
			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			float enter = 0f;
			if (dragPlane.Raycast(ray, out enter))
			{
				Vector3 point = ray.GetPoint(enter);
				// Keeping the grab offset stops the slider from jumping to put its pivot under the
				// finger.
				dragOffset = point.y - base.transform.position.y;
			}
		}
		else if (isDragging && touchId == UICamera.currentTouchID)
		{
			isDragging = false;
			touchId = -1;
			releaseValue = 0f;
		}
	}

	private void UpdatePosition(float y)
	{
		y -= dragOffset;
		if (y < minY)
		{
			y = minY;
		}
		else if (y > maxY)
		{
			y = maxY;
		}
		Vector3 position = startPosition;
		currentY = y;
		position.y = y;
		base.transform.position = position;
	}

	public bool IsDragSightSlider()
	{
		return isDragging;
	}

	public float Value
	{
		get
		{
			// Example: range = 0.35 - (-0.36) = 0.71, so a currentY of 0 gives 0.35 / 0.71 ≈ 0.49.
			float belowTop = maxY - currentY;
			return Mathf.Clamp01(belowTop / range);
		}
		set
		{
			value = Mathf.Clamp01(value);
			float y = maxY - value * range;
			// dragOffset is added back because UpdatePosition subtracts it.
			UpdatePosition(y + dragOffset);
		}
	}
}
