/*
 * Returns from the bonnet close-up to the orbiting center view when a fresh click or tap, not over
 * UI, comes while Static.cameraType is Bonnet. Start runs one endless polling coroutine chosen by
 * device type. On a qualifying press the coroutine switches the shared camera mode to Center, sets
 * the center pivot's rotation and angles from the configured values, sets the main camera offset,
 * and then moves the main camera to the center position.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class BonnetCameraPos : CameraPos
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

    /// <summary>
    /// Checks every frame, since a press is seen in one frame only.
    /// </summary>
    IEnumerator BackToCenterCamerPosForPC()
    {
        while (true)
        {
            if (Static.cameraType == TypeOfCamera.Bonnet && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                Static.cameraType = TypeOfCamera.Center;
                Scripts.centerCameraPos.centerCameraPosTransform.localEulerAngles = centerCameraPosRotation;
                // degreeX and degreeY must match the new pivot rotation, because CenterCameraPos
                // rebuilds the rotation from them on its next drag frame; without this the view
                // would snap back to the old angles.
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
            if (Static.cameraType == TypeOfCamera.Bonnet && Input.GetMouseButtonDown(0))
            {
                // GetMouseButtonDown(0) is the tap signal here, and the UI test uses the finger id
                // of the first touch.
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
