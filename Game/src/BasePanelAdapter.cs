/*
 * A concrete BasePanel whose Show does nothing, for panels that need only the base init and
 * destroy behaviour.
 */
using UnityEngine;

public class BasePanelAdapter : BasePanel
{
	public override void Show(object param)
	{
	}
}
