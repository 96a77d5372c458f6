/*
 * Keeps one back-button action per GameObject, and SetHandler replaces any earlier one.
 * HandleBackButton invokes the action without a null check, so canHandle must be true before it is
 * called.
 */
using ZENDADOR.PVPSdk.Lobby;
using System;
using UnityEngine;

public class BackButtonHandler : MonoBehaviour
{
	private Action handler;

	public bool canHandle
	{
		get
		{
			return this.handler != null;
		}
	}

	public void SetHandler(Action handler)
	{
		this.handler = handler;
	}

	public void ClearHandler()
	{
		this.handler = null;
	}

	public void HandleBackButton()
	{
        this.handler();
	}
}
