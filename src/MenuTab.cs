/*
 * Opens and closes the options menu and its detail pages, quits the app, and copies the two camera
 * sensitivity sliders into Static. detailMenuTransform holds one child per detail page, chosen by
 * index. The additional object is shown only while a detail page is open. Start pushes the
 * sliders' starting values into Static before any user input.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTab : MonoBehaviour
{
    [Header("Option")]
    public GameObject menuButton;
    public GameObject menuBackground;
    public GameObject additional;
    public GameObject mainMenu;
    public Transform detailMenuTransform;
    [Header("Camera")]
    public Slider camRotationSensitivitySlider;
    public Slider camZoomSensitivitySlider;
    public Text camRotationSensitivityValueText;
    public Text camZoomSensitivityValueText;

    private void Start()
    {
        OnValueChangedCameraSensitivity();
    }

    #region MainMenu
    public void OnClickMenuButton()
    {
        menuButton.SetActive(false);
        menuBackground.SetActive(true);
    }

    public void OnClickDetailMenuButton(int index)
    {
        mainMenu.SetActive(false);
        // index is a child position under detailMenuTransform, so the button indices must follow
        // the child order.
        detailMenuTransform.GetChild(index).gameObject.SetActive(true);
        additional.SetActive(true);
    }

    /// <summary>
    /// Closing a detail page first means the next time the menu opens it starts on the main menu.
    /// </summary>
    public void OnClickCancelButton()
    {
        OnClickBackButton();
        menuButton.SetActive(true);
        menuBackground.SetActive(false);
    }
    #endregion

    #region Detail Menu
    public void OnClickBackButton()
    {
        additional.SetActive(false);
        for (int i = 0; i < detailMenuTransform.childCount; i++)
        {
            detailMenuTransform.GetChild(i).gameObject.SetActive(false);
        }
        mainMenu.SetActive(true);
    }
    #endregion

    #region Exit
    public void OnClickExitButton()
    {
        Application.Quit();
    }
    #endregion

    #region Camera Sensitivity
    /// <summary>
    /// Static stores the raw slider values. The labels show each value as a whole-number percentage
    /// of its slider's range.
    /// </summary>
    public void OnValueChangedCameraSensitivity()
    {
        Static.cameraRotationSensitivity = camRotationSensitivitySlider.value;
        Static.cameraZoomSensitivity = camZoomSensitivitySlider.value;

        // With min 1, max 5 and value 3, the label shows (3 - 1) * (100 / 4) = 50. The format
        // "{0:0}" rounds to an integer.
        camRotationSensitivityValueText.text = string.Format("{0:0}", ((camRotationSensitivitySlider.value - camRotationSensitivitySlider.minValue) * (100 / (camRotationSensitivitySlider.maxValue - camRotationSensitivitySlider.minValue))));
        camZoomSensitivityValueText.text = string.Format("{0:0}", ((camZoomSensitivitySlider.value - camZoomSensitivitySlider.minValue) * (100 / (camZoomSensitivitySlider.maxValue - camZoomSensitivitySlider.minValue))));
    }
    #endregion
}
