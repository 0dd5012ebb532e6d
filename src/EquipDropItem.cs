/*
 * Lets a bag equipment item be dropped onto an equipment slot. When it is released over a surface
 * with MySlotEquip, the slot is asked to take the bag's equipment, and if it accepts, the bag slot
 * is refilled with the slot's old equipment, swapping the two.
 */
using UnityEngine;

public class EquipDropItem : UIDragDropItem
{
    EquipData changeSlot;
    protected override void OnDragDropRelease (GameObject surface){
        if (surface != null){
            MySlotEquip  slot = surface.GetComponent<MySlotEquip>();
            if (slot != null){
                ChangeEquip(slot);
            }
        }
        base.OnDragDropRelease(surface);
    }

    void ChangeEquip(MySlotEquip slot)
    {
        changeSlot = slot.equipData;
        // Read before slot.ChangeEquip runs, so temp still holds the equipment being replaced.
        EquipData temp = slot.equipData;
        if (slot.ChangeEquip(GetComponent<BagSlot>().iCard as EquipData))
        {
            GetComponent<BagSlot>().Init(temp);
        }
    }
}
