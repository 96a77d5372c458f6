/*
 * Shows a level as a row of child objects: the first `level` children are switched on and the rest
 * off, so level 3 with five children lights the first three.
 */
using System;
using UnityEngine;
using ValtaLin;
public class BlockParameter : UIParameter
{
	public override void ChangeParameterLevel(int level)
	{
		if(level > this.transform.childCount)
		{
			throw new Exception(string.Format("Exceed level capacity, {0} out of {1}", level, this.transform.childCount));
		}
		int i = 0;
		for(; i < level; i++)
		{
			this.transform.GetChild(i).gameObject.SetActive(true);
		}

		for(;i < this.transform.childCount; i++)
		{
			this.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
