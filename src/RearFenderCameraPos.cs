/*
 * Returns from the rear fender close-up to the center view on a new click or tap that is not over
 * UI while Static.cameraType is RearFender. Only the mode change and the SetCurrentPos call happen
 * here. The center pivot's rotation, its degreeX/degreeY and the main camera offset stay as they
 * were.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class RearFenderCameraPos : CameraPos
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
            if (Static.cameraType == TypeOfCamera.RearFender && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                Static.cameraType = TypeOfCamera.Center;
                // The center view resumes with its previous pivot angles and offset.
                Scripts.mainCamera.SetCurrentPos(Scripts.centerCameraPos.selectedCameraPosTransform);
            }
            yield return null;
        }
    }

    IEnumerator BackToCenterCamerPosForAndroid()
    {
        while (true)
        {
            if (Static.cameraType == TypeOfCamera.RearFender && Input.GetMouseButtonDown(0))
            {
                // The touch path checks UI with touch 0's finger id.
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
