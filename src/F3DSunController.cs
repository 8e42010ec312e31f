/*
 * Orbits the object around the world origin by accumulated mouse movement each frame, and in
 * windowed mode draws a button that switches to fullscreen.
 */
using UnityEngine;

public class F3DSunController : MonoBehaviour
{
    private float mouseX;
    private float mouseY;
    private Vector3 offsetVector;

    void Start()
	{
	}
    void Update()
    {
        mouseX += Input.GetAxis("Mouse X") * 3;
        mouseY += Input.GetAxis("Mouse Y") * 3;
        // Yaw comes first: the base offset (0,3,3) is spun about the up axis by mouseX degrees,
        // which keeps its length at 3√2, about 4.24.
        offsetVector = Quaternion.AngleAxis(mouseX, Vector3.up) * (Vector3.forward + Vector3.up) * 3;
        Vector3 axis = Vector3.Cross(offsetVector, Vector3.up).normalized;
        // Pitch then turns the offset about the horizontal axis perpendicular to it, so mouseY
        // tilts it without changing its length.
        offsetVector = Quaternion.AngleAxis(mouseY, axis) * offsetVector;
        transform.position = offsetVector;
    }
	void OnGUI()
	{
		if (Screen.fullScreen == false)
		{
            if (GUI.Button(new Rect(10, 10, 150, 100), "Fullscreen"))
            {
                Resolution[] res = Screen.resolutions;
                Screen.SetResolution(res[res.Length - 1].width, res[res.Length - 1].height, true);
            }
		}
	}
}
