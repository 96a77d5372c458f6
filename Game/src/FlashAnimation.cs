/*
 * Blinks this object's Image by fading its alpha to 1 and back in a yoyo loop. StartAnimation does
 * nothing while a tween already exists. StopAnimation kills the tween and leaves the image fully
 * transparent. The G and H keys start and stop the blinking.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FlashAnimation : MonoBehaviour {

    Tweener t;
    Image image;

    public int flashTimes = -1; //小于0则是不限次数
    
    
    public void StartAnimation()
    {
        if (this.t == null)
        {
            // Each flash is one fade up and one fade down, so the count is doubled: 3 flashes give
            // 6 loops, and -1 loops forever.
            int flashTime = this.flashTimes < 0 ? -1 : this.flashTimes * 2;
            this.t = this.image.DOFade(1, 0.4f).SetLoops(flashTime, LoopType.Yoyo);
        }
    }

    public void StopAnimation()
    {
        if (this.t != null)
        {
            this.t.Kill();
            this.t = null;
            Color _color = this.image.color;
            _color.a = 0f;
            this.image.color = _color;
        }
    }

    void Start()
    {
        this.image = this.GetComponent<Image>();
        this.t = null;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            this.StartAnimation();
            Debug.Log("Hello");
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            this.StopAnimation();
        }
    }
}
