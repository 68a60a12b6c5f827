using UnityEngine;

/// <summary>
/// Pans the drawing canvas and zooms the camera while zoom mode (GlobalValues.canMove) is on,
/// easing both toward lerpPan and lerpZoom.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject drawingCanvas;
    public float lerpZoom;
    public Vector3 lerpPan;
    public float zoomStep = 100, ease = 0.2f;
    Camera cam;
    Vector3 lastMouse;

    void Start()
    {
        cam = GetComponent<Camera>();
        lerpZoom = cam.orthographicSize;
        lerpPan = drawingCanvas.transform.position;
    }

    void Update()
    {
        if (GlobalValues.canMove)
        {
            if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
                lerpPan = lerpPan + (Input.mousePosition - lastMouse);
            lerpZoom -= Input.mouseScrollDelta.y * zoomStep;
        }
        lastMouse = Input.mousePosition;
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, lerpZoom, ease);
        drawingCanvas.transform.position = Vector3.Lerp(drawingCanvas.transform.position, lerpPan, ease);
    }
}
