/*
 * Marker component that carries one Type value, MiniGame by default, and has no behaviour of its
 * own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DontChangeColor : MonoBehaviour
{
    public DontChangeColor.Type type = DontChangeColor.Type.MiniGame;

    public enum Type
    {
        OneVOneBattle,
        MiniGame
    }
}
