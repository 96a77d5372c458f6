/// <summary>
/// Shares a link, with an optional image, title and description.
/// </summary>
public interface IShare
{
	void ShareLink(string url, string imageURL = null, string title = null, string description = null);
}
