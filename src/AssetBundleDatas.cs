/// <summary>
/// The downloadable bundles: { file name, version } appended to ASSET_DOWN_URL. Girls are indexed 0 to 4.
/// </summary>
public class AssetBundleDatas : ClassSingleton<AssetBundleDatas> {

	public string ASSET_DOWN_URL = "http://assets.gamecdn.example/bundle/";

	public string[][] GIRL_ASSET_BUNDLE_DATA = {
		new string[] { "girl1.unity3d", "1" },
		new string[] { "girl2.unity3d", "1" },
		new string[] { "girl3.unity3d", "1" },
		new string[] { "girl4.unity3d", "1" },
		new string[] { "girl5.unity3d", "1" },
	};

	public string[][] PHOTO_ASSET_BUNDLE_DATA = {
		new string[] { "photo.unity3d", "1" },
	};
}
