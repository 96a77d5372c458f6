/*
 * Serializable set of experience amounts per id, read field by field by ExpConfigTable.
 */
using System;
using UnityEngine;

[Serializable]
public class ExpConfig
{
	public int id;
	public float clear;
	public float combo;
	public float holeInOne;
	public float foul;
	public float ball;
}
