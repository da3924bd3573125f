/*
 * Takes the camera from the front bumper close-up back to the center view. The change happens on a
 * fresh click or tap that is not over UI while Static.cameraType is FrontBumper. Start chooses the
 * PC or touch loop; the loop polls every frame. When it acts, it resets CenterCameraPos's pivot
 * rotation and angles, sets the main camera offset and calls SetCurrentPos with the center
 * transform.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class FrontBumperCameraPos : CameraPos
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
            if (Static.cameraType == TypeOfCamera.FrontBumper && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                Static.cameraType = TypeOfCamera.Center;
                Scripts.centerCameraPos.centerCameraPosTransform.localEulerAngles = centerCameraPosRotation;
                // The center drag loop builds the pivot rotation from degreeX and degreeY, so they
                // are set to match the new rotation.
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
            if (Static.cameraType == TypeOfCamera.FrontBumper && Input.GetMouseButtonDown(0))
            {
                // Touch path: GetMouseButtonDown(0) detects the tap, and touch 0's finger id is
                // used for the UI test.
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
