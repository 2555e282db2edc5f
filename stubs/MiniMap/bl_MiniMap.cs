// Stand-in for the MiniMap asset (bl_MiniMap, bl_MiniMapItem): the map follows a target object and shows an
// icon for each item until the item is hidden. Nothing is drawn.
using UnityEngine;

/// <summary>The minimap; its camera follows m_Target.</summary>
public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

/// <summary>An object shown as an icon on the minimap.</summary>
public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem()
    {
    }
}
