/*
 * Returns from the front fender close-up to the center view on a fresh press that is not over UI
 * while Static.cameraType is FrontFender. It only switches the mode and moves the main camera to
 * the center transform. The center pivot rotation, degreeX/degreeY and the camera offset keep
 * whatever values they already hold.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class FrontFenderCameraPos : CameraPos
{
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
            if (Static.cameraType == TypeOfCamera.FrontFender && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                Static.cameraType = TypeOfCamera.Center;
                // The camera goes back to the center view with the pivot angles it had before.
                Scripts.mainCamera.SetCurrentPos(Scripts.centerCameraPos.selectedCameraPosTransform);
            }
            yield return null;
        }
    }

    IEnumerator BackToCenterCamerPosForAndroid()
    {
        while (true)
        {
            if (Static.cameraType == TypeOfCamera.FrontFender && Input.GetMouseButtonDown(0))
            {
                // On touch, the UI check uses the finger id of the first touch.
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    Static.cameraType = TypeOfCamera.Center;
                    Scripts.mainCamera.SetCurrentPos(Scripts.centerCameraPos.selectedCameraPosTransform);
                }
            }
            yield return null;
        }
    }
}
