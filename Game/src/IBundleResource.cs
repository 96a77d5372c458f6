/// <summary>
/// Asks for an asset by name; the result comes back through the callback.
/// </summary>
public interface IBundleResource
{
	void RequestAsset(string assetName, System.Action<UnityEngine.Object> callback);
}
