/*
 * Orbits the center camera pivot by dragging and, on touch devices, pinch-zooms the main camera,
 * but only while Static.cameraType is Center. Awake publishes this instance as
 * Scripts.centerCameraPos so the part views can restore its angles and return here. degreeX and
 * degreeY drive the rotation, which is rebuilt from them on each drag frame. The pinch loop writes
 * only Scripts.mainCamera.offset.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class CenterCameraPos : CameraPos
{
    [Header("Component")]
    public Transform centerCameraPosTransform;

    [Header("Rotation")]
    Vector3 preMousePos;

    public float degreeX, degreeY;
    /// <summary>
    /// Set at each press, so a drag that begins over UI does not rotate until the next press, even
    /// after it leaves the UI.
    /// </summary>
    public bool cursorOnUI;

    [Header("Pinch")]
    public float minZoom;
    public float maxZoom;

    void Awake()
    {
        // Set in Awake so the part views' coroutines find it assigned.
        Scripts.centerCameraPos = this;
    }

    void Start()
    {
        if (Static.deviceType == TypeOfDevice.PC)
            StartCoroutine(RotateMainPosForPC());
        else
        {
            StartCoroutine(RotateMainPosForAndroid());
            StartCoroutine(PinchZoom());
        }
    }

    IEnumerator RotateMainPosForPC()
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // The drag start is recorded on every press in any mode, so a press that returns
                // another view to Center starts its drag from that point.
                preMousePos = Input.mousePosition;
                cursorOnUI = EventSystem.current.IsPointerOverGameObject();
            }

            if (Static.cameraType == TypeOfCamera.Center && Input.GetMouseButton(0) && !cursorOnUI)
            {
                degreeY += (Input.mousePosition.x - preMousePos.x) * Static.cameraRotationSensitivity;
                // The C# remainder keeps the sign: 350 + 20 = 370 becomes 10, and -370 becomes
                // -10.
                degreeY %= 360f;
                degreeX += (Input.mousePosition.y - preMousePos.y) * Static.cameraRotationSensitivity;
                // Pitch stays in [-90, 0]; with sensitivity 0.2, a 100 px upward drag from -10
                // adds 20 and is clamped to 0.
                degreeX = Mathf.Clamp(degreeX, -90f, 0f);

                centerCameraPosTransform.eulerAngles = new Vector3(degreeX, degreeY, centerCameraPosTransform.eulerAngles.z);
                preMousePos = Input.mousePosition;
            }
            yield return null;
        }
    }

    IEnumerator RotateMainPosForAndroid()
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                preMousePos = Input.GetTouch(0).position;
                cursorOnUI = EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
            }
            if (Static.cameraType == TypeOfCamera.Center)
            {
                if (Input.touchCount == 1 && !cursorOnUI)
                {
                    degreeY += (Input.GetTouch(0).position.x - preMousePos.x) * Static.cameraRotationSensitivity;
                    degreeY %= 360f;
                    degreeX += (Input.GetTouch(0).position.y - preMousePos.y) * Static.cameraRotationSensitivity;
                    degreeX = Mathf.Clamp(degreeX, -90f, 0f);

                    centerCameraPosTransform.eulerAngles = new Vector3(degreeX, degreeY, centerCameraPosTransform.eulerAngles.z);
                }
                // Following the first touch every frame, during a pinch as well, means a return to
                // one finger rotates only by new movement.
                if (Input.touchCount > 0)
                    preMousePos = Input.GetTouch(0).position;
            }
            yield return null;
        }
    }

    IEnumerator PinchZoom()
    {
        while (true)
        {
            if (Static.cameraType == TypeOfCamera.Center)
            {
                if (Input.touchCount == 2)
                {
                    Touch t1 = Input.GetTouch(0);
                    Touch t2 = Input.GetTouch(1);

                    Vector2 t1PrePos = t1.position - t1.deltaPosition;
                    Vector2 t2PrePos = t2.position - t2.deltaPosition;

                    // Change in finger spread times the zoom range per screen width. With min -10,
                    // max -2, width 800 and sensitivity 1, spreading 100 px gives 100 * 8 / 800 =
                    // 1.
                    float offset = (Vector3.Distance(t1.position, t2.position) - Vector3.Distance(t1PrePos, t2PrePos)) * ((maxZoom - minZoom) / Static.setWidth) * Static.cameraZoomSensitivity;
                    // x and y of the offset are reset to 0 on every pinch frame.
                    Scripts.mainCamera.offset = new Vector3(0f, 0f, Mathf.Clamp(Scripts.mainCamera.offset.z + offset, minZoom, maxZoom));
                }
            }
            yield return null;
        }
    }
}
