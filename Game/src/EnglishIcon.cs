/*
 * Moves a draggable marker inside a circle of radius 207 local units and reads it back as a
 * direction scaled to the unit disc. OnDrag raycasts the pointer through the UI camera, moves the
 * marker to the hit point, clamps it to the circle and copies it into a thumbnail at one fifth
 * scale.
 */
using UnityEngine;

public class EnglishIcon : MonoBehaviour {
    public Transform icon;
    public Transform thumbnail;

    private float radius = 207.0f;

    private void Start()
    {
        icon = transform.FindChild("Image_Anchor");
        icon.localPosition = Vector3.zero;
    }

    public Vector2 GetEnglishDirection()
    {
        Vector2 dir = Vector2.zero;
        // Dividing by radius maps the circle onto the unit disc, e.g. a marker at (103.5, 0) gives
        // (0.5, 0).
        dir.x = icon.localPosition.x / radius;
        dir.y = icon.localPosition.y / radius;
        return dir;
    }

    public void OnDrag()
    {
        Ray ray = SingleClass<UIMgr>.GetInstance().GetUICamera().ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            icon.position = hit.point;

            Vector2 localPos = icon.localPosition;
            if (Vector2.Distance(localPos, Vector2.zero) > radius)
            {
                localPos = localPos.normalized * radius;
            }
            
            icon.localPosition = localPos;
            thumbnail.localPosition = icon.localPosition * 0.2f;
        }
    }

    public void ShowRivalEnglish(Vector3 pos)
    {
        // The value is scaled back by radius and then by 0.2, so (1, 0) lands at (41.4, 0), the
        // same spot a fully dragged marker gives the thumbnail.
        thumbnail.localPosition = pos * 0.2f * radius;
    }
    //释放鼠标时执行的方法
    public void PointerUp()
    {
        (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel).pvpEnglish.ClickEnglishCloseBtn();
    }
}
