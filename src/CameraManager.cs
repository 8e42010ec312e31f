using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The game camera looks down at a point on the ground from a distance. W, A, S, D or the arrow
	/// keys pan the point, Q and E or dragging with the right mouse button rotate around it and the
	/// mouse wheel zooms. While a cinematic is set, it moves the camera instead.
	/// </summary>
	public class CameraManager : Singleton<CameraManager>
	{
		private const float Pitch = 45.0f;
		private const float MinDistance = 10.0f;
		private const float MaxDistance = 150.0f;
		private const float StartDistance = 40.0f;
		// Panning speed in distances per second, so a far camera pans faster.
		private const float PanSpeed = 1.0f;
		// Degrees per second for keys, and per unit of mouse movement.
		private const float RotateSpeed = 90.0f;
		private const float MouseRotateSpeed = 5.0f;
		private const float TransitionTime = 1.0f;
		private const float SoundRange = 100.0f;

		private Camera mCamera;
		private Cinematic mCinematic;
		private Vector3 mTarget;
		private float mYaw;
		private float mDistance;
		// Seconds left to glide to a new view.
		private float mTransitionTime;

		/// <summary>
		/// The scene's main camera, created when the scene has none.
		/// </summary>
		public CameraManager()
		{
			mCamera = Camera.main;
			if (mCamera == null)
			{
				GameObject cameraObject = new GameObject("Main Camera");
				cameraObject.tag = "MainCamera";
				mCamera = cameraObject.AddComponent<Camera>();
			}
			onTitleScene();
		}

		public void update(float timeStep)
		{
			if (mCinematic != null)
			{
				mCinematic.update(timeStep);
				return;
			}
			Vector3 forward = Quaternion.Euler(0.0f, mYaw, 0.0f) * Vector3.forward;
			Vector3 right = new Vector3(forward.z, 0.0f, -forward.x);
			float forwardInput = getKeyAxis(KeyCode.W, KeyCode.UpArrow) - getKeyAxis(KeyCode.S, KeyCode.DownArrow);
			float rightInput = getKeyAxis(KeyCode.D, KeyCode.RightArrow) - getKeyAxis(KeyCode.A, KeyCode.LeftArrow);
			mTarget += (forward * forwardInput + right * rightInput) * (PanSpeed * mDistance * timeStep);

			mYaw += ((Input.GetKey(KeyCode.E) ? 1.0f : 0.0f) - (Input.GetKey(KeyCode.Q) ? 1.0f : 0.0f)) * RotateSpeed * timeStep;
			if (Input.GetMouseButton(1))
			{
				mYaw += Input.GetAxis("Mouse X") * MouseRotateSpeed;
			}
			mDistance = Mathf.Clamp(mDistance * (1.0f - Input.GetAxis("Mouse ScrollWheel")), MinDistance, MaxDistance);
			applyTransform(timeStep);
		}

		private float getKeyAxis(KeyCode key, KeyCode alternativeKey)
		{
			return (Input.GetKey(key) || Input.GetKey(alternativeKey)) ? 1.0f : 0.0f;
		}

		/// <summary>
		/// Puts the camera at its view of the target; during a transition it moves a share of the way
		/// each frame, arriving when the transition time is over.
		/// </summary>
		private void applyTransform(float timeStep)
		{
			Transform transform = mCamera.transform;
			Quaternion rotation = Quaternion.Euler(Pitch, mYaw, 0.0f);
			Vector3 position = mTarget - rotation * Vector3.forward * mDistance;
			if (mTransitionTime > 0.0f)
			{
				float t = Mathf.Min(timeStep / mTransitionTime, 1.0f);
				position = transform.position + (position - transform.position) * t;
				rotation = Quaternion.Slerp(transform.rotation, rotation, t);
				mTransitionTime -= timeStep;
			}
			transform.position = position;
			transform.rotation = rotation;
		}

		public Transform getTransform()
		{
			return mCamera.transform;
		}

		public Vector3 getPosition()
		{
			return mCamera.transform.position;
		}

		public Vector3 getDirection()
		{
			return mCamera.transform.forward;
		}

		/// <summary>
		/// Sounds that are not 3D are heard anywhere; 3D sounds within range of the camera.
		/// </summary>
		public bool isSoundInRange(SoundDefinition sound, Vector3 position)
		{
			return !sound.is3D() || (position - getPosition()).magnitude < SoundRange;
		}

		/// <summary>
		/// The camera glides to the ship over the given seconds once no cinematic moves it.
		/// </summary>
		public void lookAtColonyShip(ColonyShip colonyShip, float time)
		{
			mTarget = colonyShip.getPosition();
			mTransitionTime = time;
		}

		public void scrollToPosition(Vector3 position)
		{
			mTarget = position;
			mTransitionTime = TransitionTime;
		}

		public void setCameraTransform(SimpleTransform simpleTransform)
		{
			mCamera.transform.position = simpleTransform.getPosition();
			mCamera.transform.rotation = simpleTransform.getRotation();
		}

		/// <summary>
		/// Null gives the camera back to the player.
		/// </summary>
		public void setCinematic(Cinematic cinematic)
		{
			mCinematic = cinematic;
		}

		public Cinematic getCinematic()
		{
			return mCinematic;
		}

		/// <summary>
		/// Back to the starting view, with no cinematic.
		/// </summary>
		public void onTitleScene()
		{
			mCinematic = null;
			mTarget = Vector3.zero;
			mYaw = 0.0f;
			mDistance = StartDistance;
			mTransitionTime = 0.0f;
			applyTransform(0.0f);
		}

		/// <summary>
		/// The camera has no image effects that depend on the quality level.
		/// </summary>
		public void onQualityChanged()
		{
		}

		/// <summary>
		/// The camera has no anti-aliasing to switch.
		/// </summary>
		public void setAntiAliasingEnabled(bool enabled)
		{
		}
	}
}
