/*
 * Flies a stream of chip sprites from startPoint to endPoint. TriggerAnimation, or the J key,
 * starts a coroutine that spawns animChipCount images under this object 0.1 s apart. Each image is
 * tweened on x and y with separate easings so its path curves, and it can optionally fade in and
 * out. When the last chip's y-tween completes, every spawned image is destroyed.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChipAnimation : MonoBehaviour {

    public Transform startPoint;
    public Transform endPoint;
    public Sprite chip;
    List<GameObject> images;
    public bool fadeInAndOut = true;

    public Ease easeX = Ease.OutQuart;
    public Ease easeY = Ease.InQuart;

    float animTime = 0.7f;
    [RangeAttribute(1, 100)]
    public int animChipCount = 10;

    public void TriggerAnimation()
    {
        StartCoroutine(animate());
    }
    void Awake()
    {
        images = new List<GameObject>();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            TriggerAnimation();
        }
    }
    IEnumerator animate()
    {
        int i = 0;
        Tweener lastTweener = null;
        while (i < animChipCount)
        {
            GameObject target = new GameObject("AnimChip" + i);
            target.transform.SetParent(transform, false);
            Image img = target.gameObject.AddComponent<Image>();
            img.sprite = chip;
            img.SetNativeSize();
            target.transform.position = startPoint.position;
            images.Add(target);
            if (fadeInAndOut)
            {
                Color _color = img.color;
                _color.a = 0f;
                img.color = _color;
                // Two yoyo loops of half animTime fade the image from transparent to white and
                // back over one flight: with animTime 0.7, that is 0.35 s in and 0.35 s out.
                img.DOColor(Color.white, animTime / 2f).SetEase(Ease.OutExpo).SetLoops(2, LoopType.Yoyo);
            }
            target.transform.DOMoveX(endPoint.position.x, animTime).SetEase(easeX);
            lastTweener = target.transform.DOMoveY(endPoint.position.y, animTime).SetEase(easeY);


            yield return new WaitForSeconds(0.1f);
            i += 1;
        }
        // Only the last tweener gets the cleanup callback; it starts last and every flight lasts
        // animTime, so it finishes after the others.
        lastTweener.OnComplete(destroyImage);
    }
    void destroyImage()
    {
        foreach (GameObject g in images)
        {
            Destroy(g.gameObject);
        }
        images.Clear();
    }
}
