/*
 * Builds the scene graph in code: camera spots, the main camera, two controllers, the car's part
 * slots, and a canvas holding the menu, main bar, part panels and car-select explorer, setting the
 * scripts' fields directly. Each component added through Add is recorded under its class name, and
 * only the first of a class is kept, so Shell can reach it by type or by name. Behaviours register
 * with Host as they are added, so the order of the constructor is the order in which Awake and
 * Start run on the first frame. Find looks objects up by name across the roots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the Unity scene would hold: the objects, their components and the field
/// values, with blank placeholder sprites for the art.
/// </summary>
public class Scene
{
    /// <summary>
    /// Parentless objects in creation order; Show prints them in this order.
    /// </summary>
    public readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Keyed by the type's short name; the first AddText is "RotationValue", so Get&lt;Text&gt;()
    /// returns that one and later Text, Image or ScrollRect components stay unreachable by name.
    /// </summary>
    readonly Dictionary<string, Component> components = new Dictionary<string, Component>();

    /// <summary>
    /// Throws for a class never added, while the string overload below gives null, which Execute
    /// reports as an unknown command.
    /// </summary>
    public T Get<T>() where T : Component => (T)components[typeof(T).Name];

    public Component Get(string className) => components.TryGetValue(className, out Component c) ? c : null;

    // The first object of that name, depth first.
    public GameObject Find(string name) => roots.Select(root => Find(root.transform, name)).FirstOrDefault(found => found != null);

    /// <summary>
    /// The object itself comes first, then its children in order, so Find("Pos") returns the Pos
    /// under the first part spot, not the center's.
    /// </summary>
    static GameObject Find(Transform t, string name)
    {
        if (t.gameObject.name == name)
            return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
            if (Find(t.GetChild(i), name) is GameObject found)
                return found;
        return null;
    }

    // UI objects (below the canvas) get a RectTransform.
    GameObject Make(string name, Transform parent, bool active = true, bool ui = false)
    {
        // Checking the parent makes everything below the canvas a RectTransform, which the casts
        // to RectTransform further down need.
        GameObject go = ui || parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent == null)
            roots.Add(go);
        else
            go.transform.SetParent(parent);
        // Passing false marks objects that start hidden.
        go.SetActive(active);
        return go;
    }

    T Add<T>(GameObject go) where T : Component => (T)Add(go, typeof(T));

    Component Add(GameObject go, Type type)
    {
        Component component = go.AddComponent(type);
        // TryAdd leaves an existing entry, so a second component of the same class is attached but
        // not recorded.
        components.TryAdd(type.Name, component);
        return component;
    }

    Text AddText(string name, Transform parent)
    {
        return Add<Text>(Make(name, parent));
    }

    // Preset orbit angle and zoom that each part spot restores when leaving its close-up; the two
    // fenders have none. Spots sit around a car at the origin, each looking at its part.
    static readonly (Vector3 spot, float turn, Vector3 angle, Vector3 offset)[] partSpots =
    {
        (new Vector3(0f, 0.5f, 3f), 180f, new Vector3(-10f, 0f, 0f), new Vector3(0f, 0f, 1f)),      // FrontBumper
        (new Vector3(0f, 0.5f, -3f), 0f, new Vector3(-10f, 180f, 0f), new Vector3(0f, 0f, 1f)),     // RearBumper
        (new Vector3(0f, 0.7f, 2.8f), 180f, new Vector3(-5f, 0f, 0f), new Vector3(0f, 0f, 2f)),     // Grill
        (new Vector3(0f, 1.8f, 2.5f), 180f, new Vector3(-30f, 0f, 0f), new Vector3(0f, 0f, 1f)),    // Bonnet
        (new Vector3(1.8f, 0.8f, 1.5f), 270f, Vector3.zero, Vector3.zero),                          // FrontFender
        (new Vector3(1.8f, 0.8f, -1.5f), 270f, Vector3.zero, Vector3.zero),                         // RearFender
        (new Vector3(2f, 0.4f, 1.4f), 270f, new Vector3(-5f, 90f, 0f), new Vector3(0f, 0f, 1.5f)),  // WheelTire
        (new Vector3(1.6f, 0.4f, 1.4f), 270f, new Vector3(-5f, 90f, 0f), new Vector3(0f, 0f, 2.5f)),// Brake
        (new Vector3(0f, 2f, -3f), 0f, new Vector3(-20f, 180f, 0f), new Vector3(0f, 0f, 1f)),       // Spoiler
        (new Vector3(0.5f, 0.3f, -3f), 0f, new Vector3(-5f, 180f, 0f), new Vector3(0f, 0f, 2f)),    // ExhaustPipe
        (new Vector3(1.5f, 0.2f, 1.4f), 270f, new Vector3(0f, 90f, 0f), new Vector3(0f, 0f, 2f)),   // Suspension
    };

    /// <summary>
    /// Each row is a brand and then its cars: Hyundai holds Avante and Sonata, Kia holds K5.
    /// </summary>
    static readonly string[][] brands =
    {
        new[] { "Hyundai", "Avante", "Sonata" },
        new[] { "Kia", "K5" },
    };

    public Scene()
    {
        // Two sprites shared by the main bar and the explorer; Show prints them by name.
        Sprite up = new Sprite { name = "UpArrow" }, down = new Sprite { name = "DownArrow" };

        // Camera spots, in TypeOfCamera order; Center is the orbit pivot, its spot 6 away looking at it.
        Transform spots = Make("CameraPos", null).transform;
        // Row i of partSpots configures spotTypes[i], so reordering one list means reordering the
        // other.
        Type[] spotTypes =
        {
            typeof(FrontBumperCameraPos), typeof(RearBumperCameraPos), typeof(GrillCameraPos), typeof(BonnetCameraPos),
            typeof(FrontFenderCameraPos), typeof(RearFenderCameraPos), typeof(WheelTireCameraPos), typeof(BrakeCameraPos),
            typeof(SpoilerCameraPos), typeof(ExhaustPipeCameraPos), typeof(SuspensionCameraPos),
        };
        for (int i = 0; i < spotTypes.Length; i++)
        {
            // Each spot object is named after its class and holds a "Pos" child whose local pose
            // is the spot.
            GameObject go = Make(spotTypes[i].Name, spots);
            CameraPos spot = (CameraPos)Add(go, spotTypes[i]);
            spot.selectedCameraPosTransform = Make("Pos", go.transform).transform;
            // The CameraPos root and each spot sit at the origin unturned, so these local values
            // are world values: the first row puts Pos at (0, 0.5, 3), turned 180 to face the
            // origin.
            spot.selectedCameraPosTransform.localPosition = partSpots[i].spot;
            spot.selectedCameraPosTransform.localEulerAngles = new Vector3(0f, partSpots[i].turn, 0f);
            // A class without a public field of this name is skipped instead of failing.
            spotTypes[i].GetField("centerCameraPosRotation")?.SetValue(spot, partSpots[i].angle);
            spotTypes[i].GetField("mainCameraOffset")?.SetValue(spot, partSpots[i].offset);
        }
        GameObject centerObject = Make("CenterCameraPos", spots);
        centerObject.transform.localPosition = new Vector3(0f, 0.6f, 0f);
        CenterCameraPos center = Add<CenterCameraPos>(centerObject);
        center.centerCameraPosTransform = centerObject.transform;
        center.selectedCameraPosTransform = Make("Pos", centerObject.transform).transform;
        // With the center at (0, 0.6, 0), this Pos sits at world (0, 0.6, 6), turned 180 to face
        // back along z.
        center.selectedCameraPosTransform.localPosition = new Vector3(0f, 0f, 6f);
        center.selectedCameraPosTransform.localEulerAngles = new Vector3(0f, 180f, 0f);
        center.minZoom = -2f;
        center.maxZoom = 4f;

        GameObject cameraObject = Make("Main Camera", null);
        Add<Camera>(cameraObject);
        MainCamera mainCamera = Add<MainCamera>(cameraObject);
        mainCamera.mainCamera = cameraObject.transform;
        // The main camera starts out at the center spot's Pos.
        mainCamera.currentPos = center.selectedCameraPosTransform;

        // Both controllers are bare roots with no fields set.
        Add<DBController>(Make("DBController", null));
        Add<BundleController>(Make("BundleController", null));

        // The car's part slots: the 11 parts in TypeOfPart order, then the body.
        Transform car = Make("Car", null).transform;
        // Twelve slots: indices 0 to 10 named by casting to TypeOfPart, index 11 named "Body".
        Transform[] slots = new Transform[12];
        for (int i = 0; i < slots.Length; i++)
            slots[i] = Make(i < 11 ? ((TypeOfPart)i).ToString() : "Body", car).transform;

        // ui: true gives the canvas, and through Make's parent check everything below it, a
        // RectTransform.
        Transform canvas = Make("Canvas", null, ui: true).transform;

        // Menu
        GameObject menuObject = Make("MenuTab", canvas);
        MenuTab menu = Add<MenuTab>(menuObject);
        menu.menuButton = Make("MenuButton", menuObject.transform);
        // The background, and so the whole menu under it, starts hidden.
        menu.menuBackground = Make("MenuBackground", menuObject.transform, false);
        menu.mainMenu = Make("MainMenu", menu.menuBackground.transform);
        menu.additional = Make("Additional", menu.menuBackground.transform, false);
        menu.detailMenuTransform = Make("DetailMenu", menu.menuBackground.transform).transform;
        // The camera and exit menus start hidden under DetailMenu.
        Transform cameraMenu = Make("CameraMenu", menu.detailMenuTransform, false).transform;
        Make("ExitMenu", menu.detailMenuTransform, false);
        menu.camRotationSensitivitySlider = Add<Slider>(Make("RotationSlider", cameraMenu));
        menu.camRotationSensitivitySlider.minValue = 0.05f;
        menu.camRotationSensitivitySlider.maxValue = 0.5f;
        // The value is set after minimum and maximum so that a slider that clamps keeps 0.2 inside
        // 0.05 to 0.5; zoom below likewise keeps 1 inside 0.5 to 5.
        menu.camRotationSensitivitySlider.value = 0.2f;
        menu.camRotationSensitivityValueText = AddText("RotationValue", cameraMenu);
        menu.camZoomSensitivitySlider = Add<Slider>(Make("ZoomSlider", cameraMenu));
        menu.camZoomSensitivitySlider.minValue = 0.5f;
        menu.camZoomSensitivitySlider.maxValue = 5f;
        menu.camZoomSensitivitySlider.value = 1f;
        menu.camZoomSensitivityValueText = AddText("ZoomValue", cameraMenu);

        // Main bar
        GameObject barObject = Make("MainBar", canvas);
        MainBar bar = Add<MainBar>(barObject);
        // This cast relies on MainBar sitting under the canvas.
        bar.mainBarRectTransform = (RectTransform)barObject.transform;
        bar.upPositionY = 0f;
        // The bar's two y positions, 0 and -300.
        bar.downPositionY = -300f;
        bar.upArrowSprite = up;
        bar.downArrowSprite = down;
        bar.upDownButtonImage = Add<Image>(Make("UpDownButton", barObject.transform));
        // The up/down button starts on the up sprite.
        bar.upDownButtonImage.sprite = up;
        bar.mainBarScrollRect = Add<ScrollRect>(Make("MainBarScrollView", barObject.transform));
        bar.mainPartContent = Make("MainPartContent", bar.mainBarScrollRect.transform);
        // The scroll view's content must be a RectTransform, which MainPartContent is as a child
        // of a UI object.
        bar.mainBarScrollRect.content = (RectTransform)bar.mainPartContent.transform;
        bar.partDetailUI = Make("PartDetailUI", barObject.transform, false);
        bar.partNameText = AddText("PartName", bar.partDetailUI.transform);
        // A sibling of MainPartContent inside the scroll view, holding the per-part lists made
        // below.
        bar.partDetailTransform = Make("PartDetail", bar.mainBarScrollRect.transform).transform;
        // Hands the bar the CameraPos root, whose children are the 11 part spots and then the
        // center.
        bar.cameraPosTransform = spots;
        Transform partControl = Make("PartControl", canvas).transform;
        bar.partControlPanelTrasform = Make("Panels", partControl).transform;
        Type[] controlTypes =
        {
            typeof(FrontBumperPartControl), typeof(RearBumperPartControl), typeof(GrillPartControl), typeof(BonnetPartControl),
            typeof(FrontFenderPartControl), typeof(RearFenderPartControl), typeof(WheelTirePartControl), typeof(BrakePartControl),
            typeof(SpoilerPartControl), typeof(ExhaustPipePartControl), typeof(SuspensionPartControl),
        };
        // For each part index i: a hidden "<part>List" under PartDetail, and a hidden
        // "<part>Panel" under Panels carrying controlTypes[i], registered under its class name.
        for (int i = 0; i < 11; i++)
        {
            Make(((TypeOfPart)i) + "List", bar.partDetailTransform, false);
            Add(Make(((TypeOfPart)i) + "Panel", bar.partControlPanelTrasform, false), controlTypes[i]);
        }
        bar.partControlBackgroundTransform = Make("Background", partControl, false).transform;
        bar.partControlActivationButton = Make("ActivationButton", partControl);

        // Car explorer: a folder per brand holding its car buttons, and at the top a button per
        // brand; buttons carry the tag the explorer looks for.
        GameObject selectObject = Make("CarSelectTab", canvas);
        CarSelectTab select = Add<CarSelectTab>(selectObject);
        select.carSelectButton = Make("CarSelectButton", selectObject.transform);
        select.explorer = Make("Explorer", selectObject.transform, false);
        select.explorerRectTransform = (RectTransform)select.explorer.transform;
        select.rightPositionX = 0f;
        // The explorer's two x positions, 0 and -500.
        select.leftPositionX = -500f;
        select.upArrowSprite = up;
        select.downArrowSprite = down;
        select.leftRightButtonImage = Add<Image>(Make("LeftRightButton", select.explorer.transform));
        // The left/right button starts on the down sprite.
        select.leftRightButtonImage.sprite = down;
        select.contentNameText = AddText("ContentName", select.explorer.transform);
        select.explorerScrollRect = Add<ScrollRect>(Make("ExplorerScrollView", select.explorer.transform));
        select.contentTransform = Make("Content", select.explorerScrollRect.transform).transform;
        select.explorerScrollRect.content = (RectTransform)select.contentTransform;
        // Folders stay untagged; only the car buttons inside them get the tag.
        foreach (string[] brand in brands)
        {
            Transform folder = Make(brand[0], select.contentTransform).transform;
            for (int i = 1; i < brand.Length; i++)
                Make(brand[i], folder).tag = "CarSelect_Button";
        }
        foreach (string[] brand in brands)
            Make(brand[0] + "Button", select.contentTransform).tag = "CarSelect_Button";
        // The same twelve-slot array built above, body last.
        select.carPartsTransform = slots;
    }
}
