/*
 * Holds global settings and shared state, along with the part, camera and device enums. TypeOfPart
 * values double as array slots, database column offsets and UI child indices elsewhere, so their
 * order matters.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Static
{
    /// <summary>
    /// This is the design resolution for viewport fitting. setHeight is also the pixels-per-second
    /// speed of the sliding bar and panel animations.
    /// </summary>
    public static int setWidth = 1920, setHeight = 1080;
    public static int screenWidth, screenHeight;
    public static Rect cameraRect;
    /// <summary>
    /// Maps every TypeOfPart value to the Korean label shown in the bar header.
    /// </summary>
    public static Dictionary<TypeOfPart, string> part_english_Korean = new Dictionary<TypeOfPart, string>()
    {
        {TypeOfPart.FrontBumper, "프론트 범퍼"},
        {TypeOfPart.RearBumper, "리어 범퍼"},
        {TypeOfPart.Grill, "그릴"},
        {TypeOfPart.Bonnet, "본넷"},
        {TypeOfPart.FrontFender, "프론트 휀다"},
        {TypeOfPart.RearFender, "리어 휀다"},
        {TypeOfPart.WheelTire, "휠 타이어"},
        {TypeOfPart.Brake, "브레이크"},
        {TypeOfPart.Spoiler, "스포일러"},
        {TypeOfPart.ExhaustPipe, "배기"},
        {TypeOfPart.Suspension, "서스펜션"},
    };
    /// <summary>
    /// Android is the default device type, so BundleController keeps bundles under
    /// persistentDataPath unless this is changed to PC.
    /// </summary>
    public static TypeOfDevice deviceType = TypeOfDevice.Android;
    public static TypeOfCamera cameraType = TypeOfCamera.Center;
    public static float cameraRotationSensitivity;
    public static float cameraZoomSensitivity;
}

public enum TypeOfDevice
{
    PC,
    Android
}

/// <summary>
/// The order fixes the integer values 0 to 10. These are DBController column offsets (value + 1),
/// CarSelectTab slot indices and MainBar child indices.
/// </summary>
public enum TypeOfPart
{
    FrontBumper,
    RearBumper,
    Grill,
    Bonnet,
    FrontFender,
    RearFender,
    WheelTire,
    Brake,
    Spoiler,
    ExhaustPipe,
    Suspension
}

/// <summary>
/// The first eleven entries match TypeOfPart value for value. Center is 11 and points at the last
/// cameraPosTransform child.
/// </summary>
public enum TypeOfCamera
{
    FrontBumper,
    RearBumper,
    Grill,
    Bonnet,
    FrontFender,
    RearFender,
    WheelTire,
    Brake,
    Spoiler,
    ExhaustPipe,
    Suspension,
    Center
}
