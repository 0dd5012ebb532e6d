/*
 * Drag-and-drop for troop seat entries. A drag starts only when the TroopPosition holds a hero.
 * Dropping on another TroopDropItem swaps the two heroes, redraws both and sends the seat change.
 * Either way, the item returns under the parent saved in Start at local position zero.
 */
using UnityEngine;
//英雄拖拽组件
public class TroopDropItem :UIDragDropItem
{
    Vector3 DragPosition; //拖拽前英雄位置
    Transform troopParent;
    //释放拖拽会进入这里，surface参数是释放后放在哪个UI上面
    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface != null)
        {
            TroopDropItem surfaceDrop = surface.GetComponent<TroopDropItem>();
            if (surfaceDrop != null)
            {
                ChangePosition(surfaceDrop);
            }
            
            
        }
        //如无交换则回到原位置
        transform.localPosition = Vector3.zero;
        AudioManager.Instance.PlayAudio(1003);
        base.OnDragDropRelease(surface);
        // base.OnDragDropRelease may move the item, so it is re-parented afterwards to the parent
        // recorded in Start and re-centred.
        transform.parent = troopParent;
        transform.localPosition = Vector3.zero;
        return;
        
    }

    void ChangePosition(TroopDropItem gb)
    {
        if (gb == null)
        {
            return;
        }
        // Only items carrying a TroopPosition swap; otherwise the drop does nothing.
        if (GetComponent<TroopPosition>()) //交换站位
        {
            ChangeTroop(gb); 
        }
        
    }
    //交换阵法和后备
    void ChangeTroop(TroopDropItem gb)
    {
        HeroData tmp = GetComponent<TroopPosition>().data;
        //交换数据
        GetComponent<TroopPosition>().data = gb.GetComponent<TroopPosition>().data;
        gb.GetComponent<TroopPosition>().data = tmp;
        //更新显示
        GetComponent<TroopPosition>().UpdateHero();
        gb.GetComponent<TroopPosition>().UpdateHero();
        // The packet is sent after both sides are redrawn, using each item's seat id.
        SendPacket.Instance.TROOP_SEAT_CHANGE(GetComponent<TroopPosition>().seatId, gb.gameObject.GetComponent<TroopPosition>().seatId);
    }


    protected override void Start()
    {
        troopParent = gameObject.transform.parent;
        DragPosition = transform.localPosition;
        base.Start();
    }

    //开始拖拽会进入这里
    protected override void OnDragDropStart()
    {
        TroopPosition tp = GetComponent<TroopPosition>();
        // Returning without calling base keeps empty seats from being dragged.
        if (tp.data == null)
        {
            return;
        }
        AudioManager.Instance.PlayAudio(1003);
        base.OnDragDropStart();
        return;

    }
}
