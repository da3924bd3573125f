/*
 * Drives the viewer through the shell's text commands (button handlers, wait, mouse, touch and
 * slide) and checks the scene objects, camera state and static settings that those commands
 * change. Each test calls Start first, which builds a fresh shell. The small accessors below reach
 * scene objects by name and components by type.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (Scripts, Static, input, time), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The viewer, through the scene that the example builds and its commands.</summary>
public class SceneTests
{
    Shell shell;

    /// <summary>
    /// The camera type is static, so it is reset before each shell starts. Tests that send mouse
    /// commands pass pc as true; touch tests leave it false.
    /// </summary>
    void Start(bool pc = false, int width = 1920, int height = 1080)
    {
        Static.cameraType = TypeOfCamera.Center;
        shell = Shell.Start(pc, width, height);
    }

    void Run(params string[] lines)
    {
        foreach (string line in lines)
            shell.Run(line);
    }

    GameObject Find(string name) => shell.scene.Find(name);

    CenterCameraPos Center => shell.scene.Get<CenterCameraPos>();

    MainCamera Main => shell.scene.Get<MainCamera>();

    Transform Camera => Main.mainCamera;

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} != {actual}");

    // A camera rect centred on the screen, with these margins.
    static void Near(float x, float y, Rect rect)
    {
        Assert.Equal(x, rect.x, 4);
        Assert.Equal(y, rect.y, 4);
        // Only the margins are passed, since the rect is centred: a margin of 0.1 gives a width of
        // 1 - 0.2 = 0.8.
        Assert.Equal(1f - 2f * x, rect.width, 4);
        Assert.Equal(1f - 2f * y, rect.height, 4);
    }

    [Fact]
    public void StartUpSetsPillarOrLetterBoxAndFollowsTheCurrentSpot()
    {
        // Set to -1 first so that the check below proves start-up itself sets 30.
        Application.targetFrameRate = -1;
        Start(width: 2400, height: 1080);
        Rect rect = Find("Main Camera").GetComponent<UnityEngine.Camera>().rect;
        // At 2400 x 1080, margins of 0.1 leave 0.8 of the width, so the view is 1920 x 1080, which
        // is 16:9.
        Near(0.1f, 0f, rect);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Same(Main, Scripts.mainCamera);
        Run("wait 0.1");
        Near(Center.selectedCameraPosTransform.position, Camera.position);

        Start(width: 1440, height: 1080);
        rect = Static.cameraRect;
        // At 1440 x 1080 the full width stays and 0.75 of the height is used, so the view is 1440
        // x 810, also 16:9.
        Near(0f, 0.125f, rect);
    }

    [Fact]
    public void MainBarSlidesUpAfterStartAndTheButtonSlidesItDownAndBack()
    {
        Start();
        RectTransform bar = (RectTransform)Find("MainBar").transform;
        // The bar starts 300 below its rest position and reaches 0 within a second; the arrow
        // sprite shows which way the next click moves it.
        Assert.Equal(-300f, bar.anchoredPosition.y);
        Run("wait 1");
        Assert.Equal(0f, bar.anchoredPosition.y);
        Assert.Equal("DownArrow", Find("UpDownButton").GetComponent<Image>().sprite.name);
        Run("MainBar.OnClickUpDownButton", "wait 1");
        Assert.Equal(-300f, bar.anchoredPosition.y);
        Assert.Equal("UpArrow", Find("UpDownButton").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void PartButtonShowsThePartAndFliesTheCameraThereWithTheZoomCleared()
    {
        Start();
        // A nonzero zoom is set first so that the close-up can be seen clearing it.
        Main.offset = new Vector3(0f, 0f, 3f);
        Run("MainBar.OnClickPartButton 3", "wait 2");
        Assert.Equal("본넷", Find("PartName").GetComponent<Text>().text);
        Assert.True(Find("BonnetList").activeSelf && Find("BonnetPanel").activeSelf && Find("PartDetailUI").activeSelf);
        Assert.False(Find("MainPartContent").activeSelf || Find("GrillList").activeSelf);
        Assert.Same(Find("BonnetList").transform, Find("MainBarScrollView").GetComponent<ScrollRect>().content);
        Assert.Equal(TypeOfCamera.Bonnet, Static.cameraType);
        Assert.Equal(Vector3.zero, Main.offset);
        // After two seconds the camera has reached the first child of BonnetCameraPos, the
        // bonnet's close-up spot.
        Near(Find("BonnetCameraPos").transform.GetChild(0).position, Camera.position);
    }

    [Fact]
    public void PartDetailBackHidesTheListsAndPanelsAndFliesBackToTheOrbitSpot()
    {
        Start();
        Run("MainBar.OnClickPartButton 9", "wait 2", "MainBar.OnClickPartDetailUIBackwardButton", "wait 2");
        Assert.False(Find("ExhaustPipeList").activeSelf || Find("ExhaustPipePanel").activeSelf || Find("PartDetailUI").activeSelf);
        Assert.True(Find("MainPartContent").activeSelf);
        Assert.Equal(TypeOfCamera.Center, Static.cameraType);
        Near(Center.selectedCameraPosTransform.position, Camera.position);
    }

    [Fact]
    public void ActivationButtonShowsOrHidesThePanelBackground()
    {
        Start();
        Run("MainBar.OnClickPartControlButton true");
        Assert.True(Find("Background").activeSelf);
        Assert.False(Find("ActivationButton").activeSelf);
        Run("MainBar.OnClickPartControlButton false");
        Assert.False(Find("Background").activeSelf);
        Assert.True(Find("ActivationButton").activeSelf);
    }

    [Fact]
    public void TapOutsideUiLeavesTheCloseUpWithThePartsPreset()
    {
        Start();
        // A touch line with no coordinates has no finger down, so this is a tap at 500, 500 off
        // the UI. It ends the close-up and applies the orbit preset: pitch -30, shown as 330 in
        // Euler angles, and offset 0, 0, 1.
        Run("MainBar.OnClickPartButton 3", "wait 1", "touch 500 500", "touch", "wait 2");
        Assert.Equal(TypeOfCamera.Center, Static.cameraType);
        Assert.Equal((-30f, 0f), (Center.degreeX, Center.degreeY));
        Near(new Vector3(330f, 0f, 0f), Center.centerCameraPosTransform.eulerAngles);
        Assert.Equal(new Vector3(0f, 0f, 1f), Main.offset);
        // The camera sits at the spot moved by the offset along the spot's own axes.
        Near(Center.selectedCameraPosTransform.TransformPoint(new Vector3(0f, 0f, 1f)), Camera.position);
    }

    [Fact]
    public void ClickOnUiDuringACloseUpIsIgnored()
    {
        Start(pc: true);
        // The ui flag marks a press over the UI, which leaves the front bumper close-up in place;
        // the same press without the flag leaves it.
        Run("MainBar.OnClickPartButton 0", "mouse 500 500 down ui", "mouse 500 500 up");
        Assert.Equal(TypeOfCamera.FrontBumper, Static.cameraType);
        Run("mouse 500 500 down", "mouse 500 500 up");
        Assert.Equal(TypeOfCamera.Center, Static.cameraType);
    }

    [Fact]
    public void FenderKeepsTheCurrentAngleAndZoomWhileAnotherSpotRestoresItsPreset()
    {
        Start(pc: true);
        // A 50-pixel drag sets the yaw to 10. Leaving the part 5 close-up keeps that angle and a
        // zero offset, while leaving part 7 loads its preset of -5, 90 and 2.5.
        Run("mouse 100 100 down", "mouse 150 100", "mouse 150 100 up");
        Run("MainBar.OnClickPartButton 5", "mouse 0 0 down", "mouse 0 0 up");
        Assert.Equal(TypeOfCamera.Center, Static.cameraType);
        Assert.Equal((0f, 10f), (Center.degreeX, Center.degreeY));
        Assert.Equal(Vector3.zero, Main.offset);
        Run("MainBar.OnClickPartButton 7", "mouse 0 0 down", "mouse 0 0 up");
        Assert.Equal((-5f, 90f), (Center.degreeX, Center.degreeY));
        Assert.Equal(new Vector3(0f, 0f, 2.5f), Main.offset);
    }

    [Fact]
    public void OneFramePressesAreSeenAtSixtyFramesASecond()
    {
        Start(pc: true);
        // This is above the 30 frames a second that start-up sets.
        Application.targetFrameRate = 60;
        // Presses on frames of both parities: leaving a close-up, then starting a drag in place.
        Run("MainBar.OnClickPartButton 0", "wait 0.01", "mouse 500 500 down", "mouse 500 500 up");
        Assert.Equal(TypeOfCamera.Center, Static.cameraType);
        Run("MainBar.OnClickPartButton 0", "mouse 500 500 down", "mouse 500 500 up");
        Assert.Equal(TypeOfCamera.Center, Static.cameraType);
        Run("mouse 100 100 down", "mouse 100 100", "mouse 100 100 up", "mouse 300 300 down", "mouse 300 300", "mouse 300 300 up");
        Assert.Equal((-10f, 0f), (Center.degreeX, Center.degreeY));
    }

    [Fact]
    public void MouseDragTurnsThePivotWithPitchClampedAndYawWithin360()
    {
        Start(pc: true);
        // Each pixel turns 0.2 degrees: 50 right gives yaw 10, and 20 down gives pitch -4, which
        // Euler angles show as 356.
        Run("mouse 100 100 down", "mouse 150 80");
        Assert.Equal(-4f, Center.degreeX, 3);
        Assert.Equal(10f, Center.degreeY, 3);
        Near(new Vector3(356f, 10f, 0f), Center.centerCameraPosTransform.eulerAngles);
        // From 150, 80 this moves 2000 right and 1080 down. Yaw 10 + 400 wraps to 50, and pitch -4
        // - 216 clamps to -90; the later move far the other way clamps the pitch at 0.
        Run("mouse 2150 -1000");
        Assert.Equal(-90f, Center.degreeX);
        Assert.Equal(50f, Center.degreeY, 3);
        Run("mouse 2150 5000");
        Assert.Equal(0f, Center.degreeX);
    }

    [Fact]
    public void DragThatStartsOnUiDoesNotTurnTheView()
    {
        Start(pc: true);
        // The later move carries no ui flag, yet the drag still does not turn the view, because it
        // began on the UI.
        Run("mouse 100 100 down ui", "mouse 300 300", "mouse 300 300 up");
        Assert.Equal((0f, 0f), (Center.degreeX, Center.degreeY));
    }

    [Fact]
    public void OneFingerTurnsAndTwoFingersZoomUpToMaxZoom()
    {
        Start();
        // One finger moving 50 pixels turns the yaw 10 degrees, as the mouse does.
        Run("touch 100 100", "touch 150 100", "touch");
        Assert.Equal(10f, Center.degreeY, 3);
        // Spreading two fingers from 100 to 900 pixels apart zooms to 2.5 without turning; 1900
        // apart would go past the maximum, so the offset stops at 4.
        Run("touch 900 500 1000 500", "touch 500 500 1400 500");
        Assert.Equal(2.5f, Main.offset.z, 3);
        Assert.Equal(10f, Center.degreeY, 3);
        Run("touch 0 500 1900 500");
        Assert.Equal(4f, Main.offset.z);
    }

    [Fact]
    public void MenuOpensDetailMenusGoesBackClosesAndExits()
    {
        Start();
        Run("MenuTab.OnClickMenuButton", "MenuTab.OnClickDetailMenuButton 0");
        Assert.True(Find("MenuBackground").activeSelf && Find("CameraMenu").activeSelf && Find("Additional").activeSelf);
        Assert.False(Find("MenuButton").activeSelf || Find("MainMenu").activeSelf);
        // Back returns to the main menu, while cancel closes the whole menu and brings back the
        // menu button.
        Run("MenuTab.OnClickBackButton");
        Assert.True(Find("MainMenu").activeSelf);
        Assert.False(Find("CameraMenu").activeSelf || Find("Additional").activeSelf);
        Run("MenuTab.OnClickDetailMenuButton 1", "MenuTab.OnClickCancelButton");
        Assert.True(Find("MenuButton").activeSelf);
        Assert.False(Find("MenuBackground").activeSelf || Find("ExitMenu").activeSelf);
        Run("MenuTab.OnClickExitButton");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void SlidersSetTheSensitivitiesAndShowZeroToHundred()
    {
        Start();
        // Both sensitivities store the raw 0.5, but the rotation label reads 100 and the zoom
        // label reads 0.
        Run("slide rotation 0.5", "slide zoom 0.5");
        Assert.Equal((0.5f, 0.5f), (Static.cameraRotationSensitivity, Static.cameraZoomSensitivity));
        Assert.Equal("100", Find("RotationValue").GetComponent<Text>().text);
        Assert.Equal("0", Find("ZoomValue").GetComponent<Text>().text);
    }

    [Fact]
    public void ExplorerStepsIntoFoldersAndBackClosesAtTheTopAndSlides()
    {
        Start();
        Run("CarSelectTab.OnClickCarSelectButton", "CarSelectTab.OnClickContentButton Kia");
        Assert.True(Find("Explorer").activeSelf && Find("K5").activeSelf);
        Assert.False(Find("CarSelectButton").activeSelf || Find("Hyundai").activeSelf || Find("KiaButton").activeSelf);
        Assert.Equal("Kia", Find("ContentName").GetComponent<Text>().text);
        // Back inside a brand folder returns to the brand buttons; back at the top closes the
        // explorer.
        Run("CarSelectTab.OnClickBackwardButton");
        Assert.True(Find("HyundaiButton").activeSelf && Find("KiaButton").activeSelf && Find("Explorer").activeSelf);
        Assert.False(Find("Kia").activeSelf);
        Assert.Equal("브랜드", Find("ContentName").GetComponent<Text>().text);
        // The left-right button slides the explorer 500 to the left within a second.
        Run("CarSelectTab.OnClickLeftRightButton", "wait 1");
        Assert.Equal(-500f, ((RectTransform)Find("Explorer").transform).anchoredPosition.x);
        Assert.Equal("UpArrow", Find("LeftRightButton").GetComponent<Image>().sprite.name);
        Run("CarSelectTab.OnClickBackwardButton");
        Assert.False(Find("Explorer").activeSelf);
        Assert.True(Find("CarSelectButton").activeSelf);
    }
}
