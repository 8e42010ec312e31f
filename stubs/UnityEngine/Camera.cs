// Stand-in for the engine: a camera with plain perspective math from its transform and vertical fieldOfView,
// over the whole screen. Camera.main is the first enabled camera on an active object tagged "MainCamera".
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60.0f;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject obj in GameObject.all)
				{
					if (obj.tag != "MainCamera" || !obj.activeInHierarchy)
						continue;
					foreach (Camera camera in obj.GetComponents<Camera>())
					{
						if (camera.enabled)
							return camera;
					}
				}
				return null;
			}
		}

		private float aspect()
		{
			return (float)Screen.width / Screen.height;
		}

		private float tanHalfFov()
		{
			return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		// Screen point (pixels, y up) to a ray from the near plane through it.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float x = (position.x / Screen.width * 2.0f - 1.0f) * tanHalfFov() * aspect();
			float y = (position.y / Screen.height * 2.0f - 1.0f) * tanHalfFov();
			Vector3 direction = t.forward + t.right * x + t.up * y;
			return new Ray(t.position + direction * nearClipPlane, direction.normalized);
		}

		// World point to screen pixels (y up); z is the depth along the camera's forward.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 v = position - t.position;
			float depth = Vector3.Dot(v, t.forward);
			float x = Vector3.Dot(v, t.right) / (depth * tanHalfFov() * aspect());
			float y = Vector3.Dot(v, t.up) / (depth * tanHalfFov());
			return new Vector3((x + 1.0f) * 0.5f * Screen.width, (y + 1.0f) * 0.5f * Screen.height, depth);
		}
	}
}
