/*
 * A scrollable info window with fixed body text (text ID 1233) and a title set by the caller.
 * Start sizes the grid cell to fit the text, and Show resets the scroll position before setting
 * the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityInfo : MonoBehaviour
{
    public Text title;
    public Text content;
    public GridLayoutGroup grid;
    public RectTransform scrollView;

    void Start()
    {
        ShowContent();
    }

    private void ShowContent()
    {
        content.text = RuntimeGameConfigs.instance.text.GetText(1233);
        var size = grid.cellSize;
        // The cell is the text's preferred height plus 150 units, so the grid grows with the text.
        size.y = content.preferredHeight + 150;
        grid.cellSize = size;
    }

    public void Show(string title)
    {
        var localPos = grid.transform.localPosition;
        // Sets the grid's local y to half the scroll view's height.
        localPos.y = scrollView.sizeDelta.y / 2;
        grid.transform.localPosition = localPos;
        this.title.text = title;
    }

    public void ClickClose()
    {
        Debug.Log("click close");
        gameObject.GetComponent<Animator>().Play("Anim_Window-Out");
    }
}
