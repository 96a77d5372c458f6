/*
 * Base class for code-driven panels. InitPanel stores the Transform that the other members use.
 * Destroy removes that Transform's GameObject. GetUICoroutine returns a MonoBehaviour on the same
 * object, which subclasses use to run their coroutines.
 */
using ZENDADOR.PVPSdk;
using System;
using UnityEngine;

public abstract class BasePanel
{
	public Transform panel;

	public virtual void InitPanel(Transform panel)
	{
		this.panel = panel;
	}

	public abstract void Show(object param);

	public virtual void Destroy()
	{
		if (this.panel != null)
		{
            UnityEngine.Object.Destroy(this.panel.gameObject);
		}
	}

	public MonoBehaviour GetUICoroutine()
	{
		MonoBehaviour monoBehaviour = this.panel.gameObject.GetComponent<MonoBehaviour>();
		if (monoBehaviour == null)
		{
			monoBehaviour = this.panel.gameObject.AddComponent<MonoBehaviour>();
		}
		return monoBehaviour;
	}
}
