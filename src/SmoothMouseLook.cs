/*
 * Turns touch drags into view rotation. Each frame Update takes the leftmost touch that does not
 * hit ignoreCamera's layer and converts its movement since the last frame into moveX and moveY.
 * These accumulate into rotationX, a yaw about world up, and rotationY, a pitch about the negative
 * right axis. With useLookAtTarget set, the view is built around the direction to lookAtTarget: it
 * either turns toward that direction while PlayerPropsManager's continueLerpView is set, or
 * offsets from it by the accumulated angles. Otherwise the angles offset originalRotation. Start
 * must run first, because it caches the parent's PlayerPropsManager and this transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SmoothMouseLook : MonoBehaviour
{

		/// <summary>
		/// True to using look at target.
		/// </summary>
		public bool useLookAtTarget;

		/// <summary>
		/// Overwritten on every frame that reads a touch, with a value from 0.1 to 0.15.
		/// </summary>
		public float mobileTouchFixRate=0.1f;
		
		public Camera ignoreCamera;
		
		public float sensitivity = 4;
		/// <summary>
		/// Copied from sensitivity in Start, so later changes to sensitivity have no effect.
		/// </summary>
		public float sensitivityAmt = 4;
		
		/// <summary>
		/// Kept between minUserSensitivity and maxUserSensitivity by OnUpdateSensitivity.
		/// </summary>
		public float userSensitivity = 1;
		public float maxUserSensitivity = 1;
		public float minUserSensitivity = 0.3f;
		
		/// <summary>
		/// Start overwrites these with -180 and 180.
		/// </summary>
		public float minimumX = -60F;
		public float maximumX = 60F;

		public float smoothSpeed = 0.35f;
		
		/// <summary>
		/// The look at target.
		/// </summary>
		public Transform lookAtTarget;

		/// <summary>
		/// Pitch limits for the look direction; with a target they are shifted by the target's
		/// elevation.
		/// </summary>
		private float minimumY = -75F;
		private float maximumY = 75F;

		/// <summary>
		/// The rotation Y.
		/// </summary>
		public float rotationY = 0F;

		/// <summary>
		/// The is in tutorials.
		/// </summary>
		public bool isInTutorials = false;

		/// <summary>
		/// The is moving.
		/// </summary>
		private bool isMovoing = false;

		/// <summary>
		/// Player props changer.
		/// </summary>
		private PlayerPropsManager mPlayerPropsManager;

		/// <summary>
		/// Clamps the angle.
		/// </summary>
		/// <returns>The angle.</returns>
		/// <param name="angle">Angle.</param>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		public static float ClampAngle (float angle, float min, float max)
		{
				// C# % keeps the sign, so the angle lands strictly between -360 and 360 and is
				// then folded into -180..180 before clamping. For example, 350 becomes -10, -200
				// becomes 160 and 540 becomes 180.
				angle = angle % 360;
				if ((angle >= -360F) && (angle <= 360F)) {
						if (angle < -180F)
								angle += 360F;
						if (angle > 180F)
								angle -= 360F;
				}
				return Mathf.Clamp (angle, min, max);
		}

		public void OnUpdateSensitivity ()
		{
				float percentage = GameZomSetting.GetInstance ().playerConfiguration.sensitivity;
				// Squaring makes the low end of the setting finer. A setting of 0.5 gives t =
				// 0.25, so 0.3 + 0.25 × 0.7 = 0.475.
				userSensitivity = Mathf.Lerp (minUserSensitivity, maxUserSensitivity, percentage * percentage);
		}

		public void resetRotation ()
		{
				// Needs lookAtTarget, and myTransform from Start. The target direction is
				// flattened to the horizontal before the stored angles are applied around it.
				Quaternion rotationTarget = Quaternion.LookRotation (new Vector3 (lookAtTarget.position.x - transform.position.x, 0, lookAtTarget.position.z - transform.position.z));
		
				// Thie value is absolute angle of 
				float eulerY = 360 - rotationTarget.eulerAngles.x;
				
				// e.g. 180 -360
				if (eulerY > 180) {
						eulerY -= 360;
				}
				
				// Find the best rotation float
				rotationY = ClampAngle (rotationY, minimumY - eulerY, maximumY - eulerY);
				Quaternion xRotation = Quaternion.AngleAxis (rotationX, Vector3.up);
				Quaternion yRotation = Quaternion.AngleAxis (rotationY, -Vector3.right);
				
				myTransform.rotation = xRotation * rotationTarget * yRotation;
		}

		/// <summary>
		/// The rotation X.
		/// </summary>
		private float rotationX = 0F;

		/// <summary>
		/// My transform.
		/// </summary>
		private Transform myTransform;
		
		/// <summary>
		/// The debug Y.
		/// </summary>
		private float debugY;

		/// <summary>
		/// The debug x.
		/// </summary>
		private float debugX;

		/// <summary>
		/// The last rotation.
		/// </summary>
		private Quaternion lastLookAtRatition;

		/// <summary>
		/// The original rotation.
		/// </summary>
		private Quaternion originalRotation;

		/// <summary>
		/// Sets the is tutorials false.
		/// </summary>
		public void setIsTutorialsFalse ()
		{
				isInTutorials = false;
				Screen.lockCursor = false;
				
		}

		

		/// <summary>
		/// Sets the is tutorials true.
		/// </summary>
		public void setIsTutorialsTrue ()
		{
				isInTutorials = true;
				Screen.lockCursor = false;
		}

		/// <summary>
		/// Remembers which finger is being tracked and where it was on the previous frame.
		/// </summary>
		class FPSTouch
		{
				public Touch touch;
				public Vector2 position;
		}

		private FPSTouch currentFPSTouch;

		private bool isPcMove;

		private Vector3 preTouchPos;
		
		// Use this for initialization
		void Start ()
		{
				// Requires a PlayerPropsManager on the parent object. A Rigidbody, if present, has
				// its rotation frozen so physics cannot turn the view.
				isPcMove = false;
				minimumX = -180;
				maximumX = 180;
				mPlayerPropsManager = gameObject.transform.parent.gameObject.GetComponent<PlayerPropsManager> ();
				if (GetComponent<Rigidbody>()) {
						GetComponent<Rigidbody>().freezeRotation = true;
				}
				
				myTransform = transform;
				originalRotation = myTransform.localRotation;
				// Only the main camera's yaw is kept; its pitch and roll are dropped from the base
				// rotation.
				Vector3 axis = new Vector3 (0, Camera.main.transform.eulerAngles.y, 0);
				originalRotation.eulerAngles = axis;

				Debug.Log ("originalRotation:" + originalRotation.eulerAngles.y);
				sensitivityAmt = sensitivity;
				Screen.lockCursor = false;						
				OnUpdateSensitivity ();
		}
		
		
		void Update ()
		{
				// Skips paused frames and frames after the story ends. This also keeps
				// Time.timeScale above 0.01 for the divisions by it further down.
				if (Time.timeScale < 0.01 || mPlayerPropsManager.snipUIManager.storyController.isOver) {
						return;
				}
				float moveX = 0;
				float moveY = 0;
				ArrayList validTouches = new ArrayList (Input.touches);
		
				// Touches that hit an object on ignoreCamera's layer within 1000 units are
				// removed, so they do not turn the view.
				if (ignoreCamera != null) {
						foreach (Touch touch in Input.touches) {
								RaycastHit hit;						
								if (Physics.Raycast (ignoreCamera.ScreenPointToRay (touch.position), out hit, 1000.0f, 1 << ignoreCamera.gameObject.layer)) {										
										validTouches.Remove (touch);
								}
						}
				}
		
				if (validTouches.Count > 0) {
			
						// A drag is read only while mouse button 0 also reports pressed; otherwise
						// tracking resets and the next touch starts fresh.
						if (Input.GetMouseButton (0)) {
								Touch touch = (Touch)validTouches [0];
								// The leftmost touch wins: with touches at x 300 and 900, the one
								// at 300 drives the view.
								foreach (Touch t in validTouches) {
										if (touch.position.x > t.position.x) {
												touch = t;
										}
								}
				
								float fixedRotationX;
								float fixedRotationY;
				
								// The step rate grows with the touch's per-frame movement: under 3
								// pixels gives 0.1, under 6 gives 0.12, and more gives 0.15. The
								// larger of the two axes' rates is used for both. With dx 4 and dy
								// 1, the rates are 0.12 and 0.1, so 0.12 is used.
								if (Mathf.Abs (touch.deltaPosition.x) < 2) {
										fixedRotationX = 0.1f;
								} else if (Mathf.Abs (touch.deltaPosition.x) < 3) {
										fixedRotationX = 0.1f;
								} else if (Mathf.Abs (touch.deltaPosition.x) < 6) {
										fixedRotationX = 0.12f;
								} else {
										fixedRotationX = 0.15f;
								}						
				
								if (Mathf.Abs (touch.deltaPosition.y) < 2) {
										fixedRotationY = 0.1f;
								} else if (Mathf.Abs (touch.deltaPosition.y) < 3) {
										fixedRotationY = 0.1f;
								} else if (Mathf.Abs (touch.deltaPosition.y) < 6) {
										fixedRotationY = 0.12f;
								} else {
										fixedRotationY = 0.15f;
								}
				
								mobileTouchFixRate = fixedRotationX <= fixedRotationY ? fixedRotationY : fixedRotationX;
								float sensivityFix=1f;
								debugX = touch.position.x;
								debugY = touch.position.y;
								// A new or different finger restarts tracking so the first frame
								// of the new finger gives a zero delta instead of a jump; a new
								// touch may reuse the id of one lifted where it was not tracked.
								if (currentFPSTouch == null || currentFPSTouch.touch.fingerId != touch.fingerId || touch.phase == TouchPhase.Began) {
										currentFPSTouch = new FPSTouch ();
										currentFPSTouch.touch = touch;
										currentFPSTouch.position = touch.position;
								} 
				
								// The delta comes from the position stored last frame rather than
								// from touch.deltaPosition.
								Vector2 deltaPosition = touch.position - currentFPSTouch.position;
								currentFPSTouch.position = touch.position;
				
					
								if (moveX != 0) {
										Debug.Log ("dx:" + touch.deltaPosition.x + " " + moveX);
								}
								
								// A 10-pixel horizontal move at rate 0.12 gives moveX = 10 × 0.12
								// × 0.5 = 0.6.
								moveX = deltaPosition.x * mobileTouchFixRate * sensivityFix * 0.5f;
								moveY = deltaPosition.y * mobileTouchFixRate * sensivityFix * 0.5f;
				
								preTouchPos = Input.mousePosition;
						} else {					 			
								currentFPSTouch = null;
						}
				}
		
				// In tutorials input is ignored, but smoothing toward the current target continues
				// below.
				if (isInTutorials) {
						moveX = moveY = 0;
				}

				Quaternion rotationTarget = myTransform.rotation;
				
				if (!isInTutorials) {
						Screen.lockCursor = false;
				} 
				
				if (Time.timeSinceLevelLoad > 0 && Time.timeScale>0 && !isPcMove) {
						// The rotation target :)
						if (useLookAtTarget) {
				
								Quaternion newLookRotation = Quaternion.LookRotation (new Vector3 (lookAtTarget.position.x - transform.position.x, lookAtTarget.position.y - transform.position.y, lookAtTarget.position.z - transform.position.z));
				
								Quaternion targetRotation;
				
								// If we need to continue lerp to the target rotation otherwise we need to freely rotate it.
								if (mPlayerPropsManager.continueLerpView) {
				
										// Turns at most smoothSpeed × smoothDeltaTime × 2000
										// degrees per frame. With 0.35 and 0.016, that is about
										// 11.2 degrees.
										targetRotation = Quaternion.RotateTowards (myTransform.rotation, newLookRotation, (smoothSpeed * Time.smoothDeltaTime * 2000));

										// Calculate the rotation which is needed to convert back to our current rotaiton (after rotation we will get it)
										Quaternion extraModifiedRotation = Quaternion.FromToRotation (newLookRotation * Vector3.forward, myTransform.rotation * Vector3.forward);
				
										rotationX = extraModifiedRotation.eulerAngles.y;
										rotationY = extraModifiedRotation.eulerAngles.x;
				
										// Stop lerping
										if (Quaternion.Angle (newLookRotation, targetRotation) < 0.01f && !mPlayerPropsManager.lockUserBehaviour) {
												mPlayerPropsManager.continueLerpView = false;
												Debug.Log ("Unlock ");
										}
											
								} else {

										// Input is scaled by timeScale here, while the Slerp
										// factor is divided by it. In slow motion, smoothDeltaTime
										// shrinks with timeScale, so smoothing keeps about the
										// same fraction per frame: 0.35 × (1/60) × 60 = 0.35 at 60
										// fps.
										rotationX += moveX * sensitivityAmt * Time.timeScale * userSensitivity;
										rotationY += moveY * sensitivityAmt * Time.timeScale * userSensitivity;
										rotationX = ClampAngle (rotationX, minimumX, maximumX);
										rotationY = ClampAngle (rotationY, minimumY, maximumY);

										// This value is absolute angle of 
										float eulerY = 360 - newLookRotation.eulerAngles.x;
					
										// e.g. 180 -360
										if (eulerY > 180) {
												eulerY -= 360;
										}
					
										// Find the best rotation float
										rotationY = ClampAngle (rotationY, minimumY - eulerY, maximumY - eulerY);
					
										Quaternion xRotation = Quaternion.AngleAxis (rotationX, Vector3.up);
										Quaternion yRotation = Quaternion.AngleAxis (rotationY, -Vector3.right);
				
										targetRotation = Quaternion.Slerp (myTransform.rotation, xRotation * newLookRotation * yRotation, smoothSpeed * Time.smoothDeltaTime * 60 / Time.timeScale);
								}
								
								myTransform.rotation = targetRotation;
				
						} else {
								rotationX += moveX * sensitivityAmt * Time.timeScale * userSensitivity;
								rotationY += moveY * sensitivityAmt * Time.timeScale * userSensitivity;
								// After folding, the ±360 bounds do not limit yaw; only pitch is
								// held to ±75 around originalRotation.
								rotationX = ClampAngle (rotationX, -360, 360);
								rotationY = ClampAngle (rotationY, minimumY, maximumY);
								Quaternion xRotation = Quaternion.AngleAxis (rotationX, Vector3.up);
						
								Quaternion yRotation = Quaternion.AngleAxis (rotationY, -Vector3.right);
				
								myTransform.rotation = Quaternion.Slerp (myTransform.rotation, xRotation * originalRotation * yRotation, smoothSpeed * Time.smoothDeltaTime * 60 / Time.timeScale);
						}
				}
				
				// Movement is detected when the combined move exceeds 0.0003. The crosshair is
				// told only on transitions, and StartMove receives that sum times 10.
				if (Mathf.Abs (moveX) + Mathf.Abs (moveY) > 0.0003f) {
						if (!isMovoing && mPlayerPropsManager.snipUIManager.crossHairManager.gameObject.activeSelf) {
								mPlayerPropsManager.snipUIManager.crossHairManager.StartMove ((Mathf.Abs (moveX) + Mathf.Abs (moveY)) * 10);
						}
						isMovoing = true;				
				} else {
						if (isMovoing && mPlayerPropsManager.snipUIManager.crossHairManager.gameObject.activeSelf) {
								mPlayerPropsManager.snipUIManager.crossHairManager.EndMove ();
						} 
						isMovoing = false;				
				}
		
				if (lookAtTarget != null) {
						Debug.DrawLine (transform.position, lookAtTarget.transform.position);
				}
				RuntimePlatform pf = Application.platform;
				if (pf == RuntimePlatform.WindowsPlayer) {
				}
		}
}
