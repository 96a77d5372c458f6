/*
 * Builds the chat shop list once, on first enable. Each displayed chat config is cloned from the
 * emoji or phrase template, set up and placed beside the templates. The list is then sorted by
 * weight and scrolled to the top.
 */
using UnityEngine;
using ValtaLin;
using System.Collections.Generic;

public class ShopChatPage : MonoBehaviour
{
	private enum ChatType
	{
		Phrase, Emoji
	}

	public UnityEngine.UI.ScrollRect scroller;
	public GameObject emotionModel;
	public GameObject phraseModel;
	bool hasInit;

	void OnEnable()
	{
		if(hasInit)
		{
			return;
		}
		// The templates stay hidden; only their clones show.
		emotionModel.SetActive(false);
		phraseModel.SetActive(false);

		ChatConfig[] chats = RuntimeGameConfigs.instance.chat.configs;
		List<ShopChatItem> shopItems = new List<ShopChatItem>();
		ShopChatItem shopItem = null;
		for(int i = 0; i < chats.Length; i++)
		{
			if(chats[i].display <= 0)
			{
				continue;
			}
			if(chats[i].type == ChatType.Emoji.ToString())
			{
				shopItem = Instantiate(emotionModel).GetComponent<ShopEmotionItem>();
			}
			else if(chats[i].type == ChatType.Phrase.ToString())
			{
				shopItem = Instantiate(phraseModel).GetComponent<ShopPhraseItem>();
			}
			shopItem.Init(chats[i]);
			shopItem.transform.SetParent(emotionModel.transform.parent);
			// SetParent keeps world scale, so scale is reset to one.
			shopItem.transform.localScale = Vector3.one;
			shopItem.gameObject.SetActive(true);
			shopItems.Add(shopItem);
		}
		shopItems.Sort(ShopChatItem.Ordering);
		// Setting the sibling index makes the on-screen order match the sorted list.
		for(int i = 0; i < shopItems.Count; i++)
		{
			shopItems[i].transform.SetSiblingIndex(i);
		}
		scroller.normalizedPosition = Vector2.up;
		hasInit = true;
	}
}
