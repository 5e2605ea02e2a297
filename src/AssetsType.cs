/// <summary>
/// The catalogue's (MainFile) second column: downloaded bundles or assets shipped under Resources.
/// </summary>
public enum AssetsType
{
    AssetBundles,
    LocalAssets
}
