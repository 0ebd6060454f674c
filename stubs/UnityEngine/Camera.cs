// Stand-in for Unity's engine (UnityEngine): Camera, a plain orthographic camera that maps world to screen and back.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		Matrix4x4 projection;
		bool customProjection;

		// The first enabled camera tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					var camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// The mapping here is for an orthographic camera that never turns and fills the whole
		/// screen. Unity also applies the camera's rotation, its viewport rect and a perspective
		/// projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var offset = position - transform.position;
			return new Vector3((offset.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, (offset.y / (2f * orthographicSize) + 0.5f) * Screen.height, offset.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var origin = transform.position;
			return new Vector3(origin.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect, origin.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize, origin.z + position.z);
		}

		public Matrix4x4 projectionMatrix
		{
			get { return customProjection ? projection : Orthographic(); }
			set
			{
				projection = value;
				customProjection = true;
			}
		}

		Matrix4x4 Orthographic()
		{
			var m = Matrix4x4.identity;
			m.m00 = 1f / (orthographicSize * aspect);
			m.m11 = 1f / orthographicSize;
			m.m22 = -2f / (farClipPlane - nearClipPlane);
			m.m23 = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
			return m;
		}

		public void ResetProjectionMatrix()
		{
			customProjection = false;
		}

		public void ResetWorldToCameraMatrix()
		{
		}
	}
}
