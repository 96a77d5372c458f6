/*
 * Base type for the sections of the personal data panel, which are filled either with the local
 * player or with supplied player data.
 */
using UnityEngine;

public abstract class BasePersonalDataPanel : MonoBehaviour
{
	public abstract void InitializeAsLocal();
	
	public virtual void Initialize(IAppPlayerInfo data)
	{
	}
}
