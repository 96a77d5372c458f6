/*
 * Shows a country flag by building a sprite name from the country code and falling back to a
 * default flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class CountryCodeIcon : MonoBehaviour 
{
	private const string DEFAULT_IMAGE_NAME = "Image_Nationality_0";
	public SpriteCollection sprites;
	
	public void Change(string countryCode)
	{
		var image = GetComponent<Image>();
		if (countryCode.Equals("UNKNOWN"))
		{
			Debug.Log("Here comes an unknown country code.");
			image.sprite = sprites.GetSpriteByName(DEFAULT_IMAGE_NAME);
			return;
		}
		// For example, "US" looks up "Image_Nationality_US". If that sprite is missing, the
		// default flag is shown.
		var spriteName = "Image_Nationality_" + countryCode;
		if(sprites.HaveSprite(spriteName))
			image.sprite = sprites.GetSpriteByName(spriteName);
		else
			image.sprite = sprites.GetSpriteByName(DEFAULT_IMAGE_NAME);
	}
}
