/*
 * Reskins a table for a city theme: ChangePattern loads that theme's SpriteCollection from
 * Resources and tints the floor, then sets every renderer in content1 through content5 to sprites
 * 0 through 4 of the collection. The renderers are assigned in the inspector, and the sprite index
 * depends only on which array holds a renderer.
 */
using UnityEngine;

public class TablePattern : MonoBehaviour
{
    public enum Type
    {
        Berlin,
        Chicago,
        London,
        Singapore,
        Tokyo,
        Shanghai,
        Tutorial
    };
    
    public SpriteRenderer[] content1;
    public SpriteRenderer[] content2;
    public SpriteRenderer[] content3;
    public SpriteRenderer[] content4;
    public SpriteRenderer[] content5;
    public Color berlinColor;
    public Color chicagoColor;
    public Color londonColor;
    public Color singaporeColor;
    public Color tokyoColor;
    public Color shanghaiColor;
    public Color tutorialColor;
    public SpriteRenderer floor;
    
    public void ChangePattern(Type type)
    {
        // Stays null only if the load finds no asset; the loops below then throw unless all five
        // arrays are empty.
        SpriteCollection cell = null;
        switch (type)
        {
            case Type.Berlin:
                cell = Resources.Load<SpriteCollection>("TablePatterns/Berlin");
                floor.color = berlinColor;
                break;
            case Type.Chicago:
                cell = Resources.Load<SpriteCollection>("TablePatterns/Chicago");
                floor.color = chicagoColor;
                break;
            case Type.London:
                cell = Resources.Load<SpriteCollection>("TablePatterns/London");
                floor.color = londonColor;
                break;
            case Type.Singapore:
                cell = Resources.Load<SpriteCollection>("TablePatterns/Singapore");
                floor.color = singaporeColor;
                break;
            case Type.Tokyo:
                cell = Resources.Load<SpriteCollection>("TablePatterns/Tokyo");
                floor.color = tokyoColor;
                break;
            case Type.Shanghai:
                cell = Resources.Load<SpriteCollection>("TablePatterns/Shanghai");
                floor.color = shanghaiColor;
                break;
            // Tutorial reuses the Chicago collection and the Chicago floor color.
            case Type.Tutorial:
                cell = Resources.Load<SpriteCollection>("TablePatterns/Chicago");
                floor.color = chicagoColor;
                break;
            default:
                // Reached only by an int cast to Type outside its seven members; nothing has been
                // changed before the throw.
                throw new System.Exception("Unknown pattern type.");
        }
        
        // Example: a renderer in content3 gets sprite index 2, and a renderer listed in two arrays
        // ends with the later array's sprite.
        foreach (var r in content1)
        {
            r.sprite = cell.GetSpriteByIndex(0);
        }
        
        foreach (var r in content2)
        {
            r.sprite = cell.GetSpriteByIndex(1);
        }
        
        foreach (var r in content3)
        {
            r.sprite = cell.GetSpriteByIndex(2);
        }
        
        foreach (var r in content4)
        {
            r.sprite = cell.GetSpriteByIndex(3);
        }
        
        foreach (var r in content5)
        {
            r.sprite = cell.GetSpriteByIndex(4);
        }
    }
}
