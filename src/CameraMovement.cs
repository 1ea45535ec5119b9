using UnityEngine;

public class CameraMovement : MonoBehaviour
{

    public Transform follow;
    Camera cam;

    void Start()
    {

        cam = GetComponent<Camera>();

    }

    void Update()
    {

        // Orthographic size is half the screen height in world units at 100 pixels per unit; a
        // 1080-pixel screen gives 5.4.
        cam.orthographicSize = (Screen.height / 100f) / 2f;

        if (follow)
        {
            // Moves 10% of the way each frame toward a point a little above the target and at -10 z,
            // so the camera stays in front of the scene.
            transform.position = Vector3.Lerp(transform.position, follow.position + new Vector3(0, 0.08f, -10f), 0.1f);
        }
    }

}
