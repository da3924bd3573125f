/*
 * Drives a car picker that walks a hierarchy of UI folders under contentTransform, using a list of
 * child names as the current path. SyncExplorer redraws the view from that path. It hides every
 * node, re-shows the nodes along the path, then shows the direct children of the last node that
 * are tagged "CarSelect_Button". Content buttons replace the whole path, and the back button pops
 * one level or closes the explorer at the root. A car button asks Scripts.dbController for the
 * car's bundle, selected parts and wheel positions. It then starts BundleController coroutines to
 * spawn them under carPartsTransform slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarSelectTab : MonoBehaviour
{
    [Header("Object")]
    public GameObject carSelectButton;
    public GameObject explorer;
    [Header("Content")]
    public ScrollRect explorerScrollRect;
    public Transform contentTransform;
    public Text contentNameText;
    [Header("LeftRight")]
    private bool leftRightButtonState = false;
    public RectTransform explorerRectTransform;
    public Sprite upArrowSprite;
    public Sprite downArrowSprite;
    public float rightPositionX, leftPositionX;
    public Image leftRightButtonImage;
    private Coroutine leftRightCoroutine;
    [Header("Car Select")]
    public Transform[] carPartsTransform;

    private void Start()
    {
        SyncExplorer();
    }

    #region Open & Close Explorer
    public void OnClickCarSelectButton()
    {
        explorer.SetActive(true);
        carSelectButton.SetActive(false);
    }
    #endregion

    #region LeftRightExplorer
    /// <summary>
    /// The sprite and the slide direction both come from the state before it is toggled. A running
    /// slide is stopped first so that two coroutines never move the panel at once.
    /// </summary>
    public void OnClickLeftRightButton()
    {
        if (leftRightButtonState)
        {
            leftRightButtonImage.sprite = downArrowSprite;
        }
        else
        {
            leftRightButtonImage.sprite = upArrowSprite;
        }
        if (leftRightCoroutine != null)
        {
            StopCoroutine(leftRightCoroutine);
        }
        leftRightCoroutine = StartCoroutine(LeftRightExplorerCoroutine(leftRightButtonState));
        leftRightButtonState = !leftRightButtonState;
    }

    /// <summary>
    /// Moves the panel by Static.setHeight * Time.deltaTime every 0.03 s until the next step would
    /// pass the target x. It then snaps exactly onto rightPositionX or leftPositionX. At 1080 and a
    /// deltaTime of 0.033, each step is about 36 units.
    /// </summary>
    private IEnumerator LeftRightExplorerCoroutine(bool isRight)
    {
        WaitForSeconds waitFor30Frame = new WaitForSeconds(0.03f);
        if (isRight)
        {
            while ((explorerRectTransform.anchoredPosition.x + (Static.setHeight * Time.deltaTime)) < rightPositionX)
            {
                explorerRectTransform.position += new Vector3(Static.setHeight * Time.deltaTime, 0, 0);
                yield return waitFor30Frame;
            }
            explorerRectTransform.anchoredPosition = new Vector2(rightPositionX, explorerRectTransform.anchoredPosition.y);
        }
        else
        {
            while ((explorerRectTransform.anchoredPosition.x - (Static.setHeight * Time.deltaTime)) > leftPositionX)
            {
                explorerRectTransform.position -= new Vector3(Static.setHeight * Time.deltaTime, 0, 0);
                yield return waitFor30Frame;
            }
            explorerRectTransform.anchoredPosition = new Vector2(leftPositionX, explorerRectTransform.anchoredPosition.y);
        }
    }
    #endregion

    #region Content Button
    /// <summary>
    /// Hides every descendant of content. It recurses only into children that are not tagged
    /// "CarSelect_Button", so those buttons are treated as leaves.
    /// </summary>
    private void RecursionExplorer(Transform content)
    {
        for (int i = 0; i < content.childCount; i++)
        {
            if (!content.GetChild(i).CompareTag("CarSelect_Button"))
            {
                RecursionExplorer(content.GetChild(i));
            }
            content.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// An empty string resets the path to the root. Otherwise the string is split on '/', so "A/B"
    /// becomes the path [A, B], and the view is rebuilt.
    /// </summary>
    public void OnClickContentButton(string selectedPath)
    {
        path.Clear();
        if (!selectedPath.Equals(""))
        {
            string[] pathSplit = selectedPath.Split('/');
            for (int i = 0; i < pathSplit.Length; i++)
            {
                path.Add(pathSplit[i]);
            }
        }
        SyncExplorer();
    }

    /// <summary>
    /// Rebuilding from scratch means the view depends only on the path list, never on which objects
    /// happened to be active before.
    /// </summary>
    private void SyncExplorer()
    {
        RecursionExplorer(contentTransform);
        Transform target = contentTransform;
        for (int i = 0; i < path.Count; i++)
        {
            // Each path segment must name a direct child of the previous node, because Find looks
            // up the name under the current target.
            target = target.Find(path[i]);
            target.gameObject.SetActive(true);
        }
        for (int i = 0; i < target.childCount; i++)
        {
            if (target.GetChild(i).CompareTag("CarSelect_Button"))
            {
                target.GetChild(i).gameObject.SetActive(true);
            }
        }
        // At the root the header shows a fixed label. Deeper in, it shows the last path segment.
        contentNameText.text = (path.Count == 0) ? "브랜드" : path[path.Count - 1];
        explorerScrollRect.verticalNormalizedPosition = 1.0f; // Scrollbar SetPos Top
    }

    /// <summary>
    /// At the root the back button closes the explorer and brings back the open button. Below the
    /// root it removes the last segment and redraws.
    /// </summary>
    public void OnClickBackwardButton()
    {
        if (path.Count == 0)
        {
            explorer.SetActive(false);
            carSelectButton.SetActive(true);
        }
        else
        {
            path.RemoveAt(path.Count - 1);
            SyncExplorer();
        }
    }
    #endregion

    #region CarButton
    /// <summary>
    /// carInfo is the key for all three database lookups, which each match it against the CarName
    /// column.
    /// </summary>
    public void OnClickCarButton(string carInfo)
    {
        BundleInfo bundleInfo = Scripts.dbController.GetCarBundleInfo(carInfo);
        string[] selectedPartsName = Scripts.dbController.GetSelectedPartsName(carInfo);
        PartsTransform partsTransform = Scripts.dbController.GetPartsTransform(carInfo);
        // The car body bundle is placed at the origin under carPartsTransform[11], one index past
        // the last TypeOfPart value (Suspension is 10).
        StartCoroutine(Scripts.bundleController.DownloadAndLoadBundle(bundleInfo.bundlePath, bundleInfo.bundleName, Vector3.zero, Vector3.zero, carPartsTransform[11]));
        for (int i = 0; i < selectedPartsName.Length; i++)
        {
            if (selectedPartsName[i] != null)
            {
                // Only the WheelTire entry spawns anything here. Any other non-null part name is
                // read but not loaded.
                if (i == (int)TypeOfPart.WheelTire)
                {
                    // The same wheel bundle is spawned four times, once for each stored position.
                    // The second and fourth copies are turned 180 degrees about Y.
                    StartCoroutine(Scripts.bundleController.DownloadAndLoadBundle(((TypeOfPart)i).ToString(), selectedPartsName[i], new Vector3(partsTransform.WheelTire1.X, partsTransform.WheelTire1.Y, partsTransform.WheelTire1.Z), Vector3.zero, carPartsTransform[(int)TypeOfPart.WheelTire]));
                    StartCoroutine(Scripts.bundleController.DownloadAndLoadBundle(((TypeOfPart)i).ToString(), selectedPartsName[i], new Vector3(partsTransform.WheelTire2.X, partsTransform.WheelTire2.Y, partsTransform.WheelTire2.Z), new Vector3(0, 180, 0), carPartsTransform[(int)TypeOfPart.WheelTire]));
                    StartCoroutine(Scripts.bundleController.DownloadAndLoadBundle(((TypeOfPart)i).ToString(), selectedPartsName[i], new Vector3(partsTransform.WheelTire3.X, partsTransform.WheelTire3.Y, partsTransform.WheelTire3.Z), Vector3.zero, carPartsTransform[(int)TypeOfPart.WheelTire]));
                    StartCoroutine(Scripts.bundleController.DownloadAndLoadBundle(((TypeOfPart)i).ToString(), selectedPartsName[i], new Vector3(partsTransform.WheelTire4.X, partsTransform.WheelTire4.Y, partsTransform.WheelTire4.Z), new Vector3(0, 180, 0), carPartsTransform[(int)TypeOfPart.WheelTire]));
                }
            }
        }
    }
    #endregion

    [Header("Cache")]
    private List<string> path = new List<string>();
}
