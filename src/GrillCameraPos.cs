/*
 * Leaves the grill close-up for the center view when a new press that is not over UI arrives while
 * Static.cameraType is Grill. Start launches one never-ending coroutine chosen by device type. On
 * a qualifying press the coroutine switches the shared mode to Center and restores the center
 * pivot's rotation and its degreeX/degreeY from the configured vector. It then applies the main
 * camera offset and moves the camera to the center transform.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class GrillCameraPos : CameraPos
{
    [Header("CameraOffset")]
    public Vector3 centerCameraPosRotation;
    public Vector3 mainCameraOffset;

    void Start()
    {
        if (Static.deviceType == TypeOfDevice.PC)
            StartCoroutine(BackToCenterCamerPosForPC());
        else
            StartCoroutine(BackToCenterCamerPosForAndroid());
    }

    IEnumerator BackToCenterCamerPosForPC()
    {
        while (true)
        {
            if (Static.cameraType == TypeOfCamera.Grill && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                Static.cameraType = TypeOfCamera.Center;
                Scripts.centerCameraPos.centerCameraPosTransform.localEulerAngles = centerCameraPosRotation;
                // Matching degreeX and degreeY to the pivot keeps the next center drag from
                // snapping to old angles.
                Scripts.centerCameraPos.degreeX = centerCameraPosRotation.x;
                Scripts.centerCameraPos.degreeY = centerCameraPosRotation.y;
                Scripts.mainCamera.offset = mainCameraOffset;
                Scripts.mainCamera.SetCurrentPos(Scripts.centerCameraPos.selectedCameraPosTransform);
            }
            yield return null;
        }
    }

    IEnumerator BackToCenterCamerPosForAndroid()
    {
        while (true)
        {
            if (Static.cameraType == TypeOfCamera.Grill && Input.GetMouseButtonDown(0))
            {
                // The UI test here uses touch 0's finger id.
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    Static.cameraType = TypeOfCamera.Center;
                    Scripts.centerCameraPos.centerCameraPosTransform.localEulerAngles = centerCameraPosRotation;
                    Scripts.centerCameraPos.degreeX = centerCameraPosRotation.x;
                    Scripts.centerCameraPos.degreeY = centerCameraPosRotation.y;
                    Scripts.mainCamera.offset = mainCameraOffset;
                    Scripts.mainCamera.SetCurrentPos(Scripts.centerCameraPos.selectedCameraPosTransform);
                }
            }
            yield return null;
        }
    }
}
