/*
 * Runs the bottom bar that slides up and down and switches between the list of parts and each
 * part's detail view. TypeOfPart values serve directly as child indices into partDetailTransform,
 * partControlPanelTrasform and cameraPosTransform. Picking a part shows the matching detail
 * content and control panel and sends the camera to the matching viewpoint through
 * Scripts.mainCamera. It also records the choice in Static.cameraType. The back button hides all
 * of these and returns the camera to the Center child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainBar : MonoBehaviour
{
    [Header("Part")]
    public GameObject mainPartContent;
    public ScrollRect mainBarScrollRect;
    public Transform partDetailTransform;
    public GameObject partDetailUI;
    public Text partNameText;
    public Transform cameraPosTransform;
    [Header("UpDown")]
    public RectTransform mainBarRectTransform;
    public Sprite upArrowSprite;
    public Sprite downArrowSprite;
    public float upPositionY;
    public float downPositionY;
    public Image upDownButtonImage;
    private bool upDownButtonState;
    private Coroutine upDownCoroutine;
    [Header("PartControl")]
    public Transform partControlPanelTrasform;
    public Transform partControlBackgroundTransform;
    public GameObject partControlActivationButton;

    private void Start()
    {
        StartCoroutine(InitUpAnimation());
    }

    #region Init UpAnimation
    /// <summary>
    /// The bar starts at the down position. After 0.5 s the usual toggle runs, and because the
    /// state is down this slides the bar up.
    /// </summary>
    private IEnumerator InitUpAnimation()
    {
        upDownButtonState = true; // true = down, false = up
        mainBarRectTransform.anchoredPosition = new Vector2(mainBarRectTransform.anchoredPosition.x, downPositionY);
        yield return new WaitForSeconds(0.5f);
        OnClickUpDownButton();
    }
    #endregion

    #region Up & Down MainBar
    /// <summary>
    /// Slides the bar by Static.setHeight * Time.deltaTime every 0.03 s until the next step would
    /// pass the target y. It then snaps exactly onto upPositionY or downPositionY.
    /// </summary>
    private IEnumerator UpDownMainBarCoroutine(bool isUp)
    {
        WaitForSeconds waitFor30Frame = new WaitForSeconds(0.03f);
        if (isUp)
        {
            while ((mainBarRectTransform.anchoredPosition.y + (Static.setHeight * Time.deltaTime)) < upPositionY)
            {
                mainBarRectTransform.position += new Vector3(0, Static.setHeight * Time.deltaTime, 0);
                yield return waitFor30Frame;
            }
            mainBarRectTransform.anchoredPosition = new Vector2(mainBarRectTransform.anchoredPosition.x, upPositionY);
        }
        else
        {
            while ((mainBarRectTransform.anchoredPosition.y - (Static.setHeight * Time.deltaTime)) > downPositionY)
            {
                mainBarRectTransform.position -= new Vector3(0, Static.setHeight * Time.deltaTime, 0);
                yield return waitFor30Frame;
            }
            mainBarRectTransform.anchoredPosition = new Vector2(mainBarRectTransform.anchoredPosition.x, downPositionY);
        }
    }

    /// <summary>
    /// The current state is passed as isUp, so a bar that is down slides up, and the sprite is then
    /// set to the down arrow. Any running slide is stopped first, and the state is flipped
    /// afterwards.
    /// </summary>
    public void OnClickUpDownButton()
    {
        if (upDownButtonState)
        {
            upDownButtonImage.sprite = downArrowSprite;
        }
        else
        {
            upDownButtonImage.sprite = upArrowSprite;
        }
        if (upDownCoroutine != null)
        {
            StopCoroutine(upDownCoroutine);
        }
        upDownCoroutine = StartCoroutine(UpDownMainBarCoroutine(upDownButtonState));
        upDownButtonState = !upDownButtonState;
    }
    #endregion

    #region PartButton
    /// <summary>
    /// partType must be a valid TypeOfPart integer. It picks the Korean label, the detail child,
    /// the control panel child and the camera child, so all three transforms must list their
    /// children in TypeOfPart order.
    /// </summary>
    public void OnClickPartButton(int partType)
    {
        partNameText.text = Static.part_english_Korean[(TypeOfPart)partType];
        partDetailUI.SetActive(true);
        mainPartContent.SetActive(false);
        GameObject partDetailUIContent = partDetailTransform.GetChild(partType).gameObject;
        partDetailUIContent.SetActive(true);
        // The scroll view is pointed at the newly shown content so that it scrolls that list
        // rather than the hidden main list.
        mainBarScrollRect.content = partDetailUIContent.GetComponent<RectTransform>();
        partControlPanelTrasform.GetChild(partType).gameObject.SetActive(true);
        Scripts.mainCamera.SetCurrentPos(cameraPosTransform.GetChild(partType).GetComponent<CameraPos>().GetCameraPosTransform());
        // TypeOfCamera lists the same parts in the same order as TypeOfPart, so the cast maps each
        // part to its own camera type.
        Static.cameraType = (TypeOfCamera)partType;
    }

    /// <summary>
    /// Every detail child and every control panel is hidden, not only the one that was opened, so
    /// leftovers cannot stay visible.
    /// </summary>
    public void OnClickPartDetailUIBackwardButton()
    {
        for (int i = 0; i < partDetailTransform.childCount; i++)
        {
            partDetailTransform.GetChild(i).gameObject.SetActive(false);
        }
        partDetailUI.SetActive(false);
        mainPartContent.SetActive(true);
        mainBarScrollRect.content = mainPartContent.GetComponent<RectTransform>();
        for (int i = 0; i < partControlPanelTrasform.childCount; i++)
        {
            partControlPanelTrasform.GetChild(i).gameObject.SetActive(false);
        }
        // Center is 11 in TypeOfCamera, so cameraPosTransform needs a twelfth child after the
        // eleven part viewpoints.
        Scripts.mainCamera.SetCurrentPos(cameraPosTransform.GetChild((int)TypeOfCamera.Center).GetComponent<CameraPos>().GetCameraPosTransform());
        Static.cameraType = TypeOfCamera.Center;
    }
    #endregion

    #region  PartControl
    /// <summary>
    /// When the panel is shown, the activation button is hidden, and the other way round.
    /// </summary>
    public void OnClickPartControlButton(bool isActivation)
    {
        partControlActivationButton.SetActive(!isActivation);
        partControlBackgroundTransform.gameObject.SetActive(isActivation);
    }
    #endregion
}
