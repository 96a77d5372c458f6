/*
 * Tweens this object's local X to point2's when switched on and to point1's when off, over
 * moveTime seconds; Y and Z are untouched.
 */
using UnityEngine;
using DG.Tweening;

public class TwoPointMovement : MonoBehaviour
{
    public Transform point1;
    public Transform point2;
    public float moveTime = 0.5f;

    public void ToggleMove(bool isOn)
    {
        if(isOn)
        {
            transform.DOLocalMoveX(point2.localPosition.x, moveTime);
        }
        else
        {
            transform.DOLocalMoveX(point1.localPosition.x, moveTime);
        }        
    }
}
