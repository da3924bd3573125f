/*
 * Sets the frame rate and the viewport at startup and keeps the camera attached to a target
 * transform. Awake registers the instance in Scripts.mainCamera and fits the camera rect to the
 * screen. After Start, a coroutine snaps the camera to currentPos plus offset every 0.03 s.
 * SetCurrentPos stops both coroutines, swaps the target and runs a smooth move. When the move
 * converges, it restarts the snapping loop, so only one coroutine drives the camera at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCamera : MonoBehaviour
{
    [Header("Component")]
    public Transform mainCamera;
    public Transform currentPos;
    [Header("Variable")]
    public Vector3 offset;
    [Header("Cache")]
    private Coroutine traceCurrentPos;
    private Coroutine moveToCurrentPos;

    private void Awake()
    {
        // Turning off vSync lets targetFrameRate take effect, which caps the app at 30 frames per
        // second.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
        SetResolution();
        Scripts.mainCamera = this;
    }

    private void SetResolution()
    {
        Static.screenWidth = Screen.width;
        Static.screenHeight = Screen.height;
        Camera cam = mainCamera.GetComponent<Camera>();
        // Compares the 1920:1080 design aspect with the screen aspect. A wider screen gets side
        // bars, and a taller one gets bars at the top and bottom. In both cases the width is
        // forced to setWidth and the height keeps the screen ratio. For example, a 2400x1080
        // screen gives 1920x864.
        if ((float)Static.setWidth / Static.setHeight < (float)Static.screenWidth / Static.screenHeight)
        {
            Screen.SetResolution(Static.setWidth, (int)(((float)Static.screenHeight / Static.screenWidth) * Static.setWidth), true);
            // For 2400x1080, scalewidth = 1.778 / 2.222 = 0.8, so the rect starts at x = 0.1 and
            // is 0.8 wide. For 1600x1200, scaleheight = 1.333 / 1.778 = 0.75, so the rect starts
            // at y = 0.125.
            float scalewidth = ((float)Static.setWidth / Static.setHeight) / ((float)Static.screenWidth / Static.screenHeight);
            cam.rect = new Rect((1f - scalewidth) / 2f, 0f, scalewidth, 1f);
        }
        else
        {
            Screen.SetResolution(Static.setWidth, (int)(((float)Static.screenHeight / Static.screenWidth) * Static.setWidth), true);
            float scaleheight = ((float)Static.screenWidth / Static.screenHeight) / ((float)Static.setWidth / Static.setHeight);
            cam.rect = new Rect(0f, (1f - scaleheight) / 2f, 1f, scaleheight);
        }
        Static.cameraRect = cam.rect;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void Start()
    {
        traceCurrentPos = StartCoroutine(TraceCurrentPos());
    }

    #region Camera Trace CurrentPosition
    /// <summary>
    /// The camera is snapped, not eased. It copies the target's rotation and sits at offset
    /// expressed in the target's local space.
    /// </summary>
    private IEnumerator TraceCurrentPos()
    {
        WaitForSeconds waitFor30Frame = new WaitForSeconds(0.03f);
        while (true)
        {
            mainCamera.position = currentPos.TransformPoint(offset);
            mainCamera.rotation = currentPos.rotation;
            yield return waitFor30Frame;
        }
    }
    #endregion

    #region Move To CurrentPosition
    /// <summary>
    /// Runs until the camera, with its offset taken out, is within 0.01 of the target and the
    /// rotations differ by at most 0.01 degrees.
    /// </summary>
    private IEnumerator MoveToCurrentPos()
    {
        WaitForSeconds waitFor30Frame = new WaitForSeconds(0.03f);
        while ((Vector3.Distance(mainCamera.position - mainCamera.TransformDirection(offset), currentPos.position) > 0.01f) ||
                        (Quaternion.Angle(mainCamera.rotation, currentPos.rotation) > 0.01f))
        {
            // Each step closes 45% of the remaining gap (0.03 * 15), so a gap of 1 shrinks to
            // 0.55, then 0.3025. The rotation slerps 60% of the way per step.
            mainCamera.position += (currentPos.TransformPoint(offset) - mainCamera.position) * 0.03f * 15f;
            mainCamera.rotation = Quaternion.Slerp(mainCamera.rotation, currentPos.rotation, 0.03f * 20f);
            yield return waitFor30Frame;
        }
        // Snapping resumes after the move so that the camera keeps following the target if it
        // moves.
        traceCurrentPos = StartCoroutine(TraceCurrentPos());
    }
    #endregion

    #region Set MianCamera Position
    /// <summary>
    /// Both coroutines are stopped before currentPos changes, so a move that was cut short never
    /// competes with a new one.
    /// </summary>
    public void SetCurrentPos(Transform pos)
    {
        if (moveToCurrentPos != null)
        {
            StopCoroutine(moveToCurrentPos);
        }
        if (traceCurrentPos != null)
        {
            StopCoroutine(traceCurrentPos);
        }
        currentPos = pos;
        moveToCurrentPos = StartCoroutine(MoveToCurrentPos());
    }
    #endregion
}
