// Stand-in for UnityEngine.Camera: an orthographic 2D view over Screen.width x Screen.height pixels, centred on the
// camera's position (its rotation is ignored); Camera.main is the first enabled camera tagged "MainCamera".
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (var o in Engine.FindAll(typeof(Camera), false))
                {
                    var c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// The mapping is orthographic even when orthographic is false, where Unity projects in
        /// perspective. With size 5 on 1920x1080, halfW is 8.89, so a point 5 units right of the
        /// camera lands at x 960 + 0.5625 * 960 = 1500.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            return new Vector3(
                (position.x - cam.x) / halfW * (pixelWidth / 2f) + pixelWidth / 2f,
                (position.y - cam.y) / halfH * (pixelHeight / 2f) + pixelHeight / 2f,
                position.z - cam.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            return new Vector3(
                cam.x + (position.x - pixelWidth / 2f) / (pixelWidth / 2f) * halfW,
                cam.y + (position.y - pixelHeight / 2f) / (pixelHeight / 2f) * halfH,
                cam.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
            => ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
    }
}
