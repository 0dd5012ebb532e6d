using UnityEngine;

/// <summary>
/// Drag item for bag gems. Dropping it on a gem socket hides the bag icon and hands the gem to that
/// socket. The socket then calls GetResult, which either destroys the item or shows its icon again.
/// </summary>
public class GemDropItem : UIDragDropItem {

    GemData gemData;
    BagSlot bagSlot;
    /// <summary>
    /// The base release handling runs after the socket call whatever the surface is.
    /// </summary>
    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface != null)
        {
            Equipment_Gem_GemPosition slot = surface.GetComponent<Equipment_Gem_GemPosition>();

            if (slot != null)
            {
                ChangeEquip(slot);
            }
        }  
        base.OnDragDropRelease(surface);
    }

    void ChangeEquip(Equipment_Gem_GemPosition slot)
    {
        bagSlot = GetComponent<BagSlot>();
        // The icon is hidden while the socket decides; GetResult(false) sets it back to fully
        // visible.
        bagSlot.icon.alpha = 0;
        slot.ChangeGem( bagSlot.iCard as GemData, this);
    }

    public void GetResult(bool judge)
    {
        bagSlot = GetComponent<BagSlot>();
        if (judge)
        {
            Destroy(gameObject);
        }
        else
        {
            bagSlot.icon.alpha = 1f;
        }
    }

}
