/// <summary>
/// Shared static references that components fill in during Awake, so others can reach them.
/// </summary>
public static class Scripts
{
    public static MainCamera mainCamera;
    public static CenterCameraPos centerCameraPos;
    public static BundleController bundleController;
    public static DBController dbController;
}
