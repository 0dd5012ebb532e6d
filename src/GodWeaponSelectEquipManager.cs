/*
 * Lists the player's equipment that can be forged or broken through, one pooled WaitSelectItem row
 * each. The list is built in Start and rebuilt whenever a RELIC_FORGE or RELIC_ADVANCED reply
 * arrives, so rows follow the changes. Close and back both close the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GodWeaponSelectEquipManager : MonoBehaviour {
    
    public UIGrid mGrid;
    public GameObject mWaiSelectItem;
    public GameObject mCloseBtn;

    public GameObject backBtn;

    private List<WaitSelectItem> mItemList;
	void Start () {
        UIEventListener.Get(mCloseBtn).onClick += Close;
        UIEventListener.Get(backBtn).onClick += Close;
        // The pool must exist before Init runs, because Init compares against its count.
        mItemList = new List<WaitSelectItem>();
        Init();
    }

    void Init()
    {
        List<EquipData> mEquipDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetCanForfingEquipDataList();
        int itemCount = 0;
        // Reuses rows before creating new ones. For example, with 4 pooled rows and 2 items, rows
        // 0–1 are refilled and rows 2–3 hidden; with 6 items, two new rows are instantiated.
        for (int i = 0; i < mEquipDataList.Count; i++)
        {
            if (itemCount >= mItemList.Count)
            {
                GameObject _Obj = (GameObject)Instantiate(mWaiSelectItem);
                _Obj.transform.parent = mGrid.transform;
                _Obj.transform.localScale = mWaiSelectItem.transform.localScale;
                _Obj.transform.localPosition = Vector3.zero;
                mItemList.Add(_Obj.GetComponent<WaitSelectItem>());
            }
            mItemList[itemCount].gameObject.SetActive(true);
            mItemList[itemCount].Init(mEquipDataList[i]);

            itemCount++;
        }
        if (itemCount < mItemList.Count)
        {
            for (int i = itemCount; i < mItemList.Count; i++)
            {
                mItemList[i].gameObject.SetActive(false);
            }
        }
        // Asks the grid to lay out the rows again after they are shown or hidden.
        mGrid.repositionNow = true;
    }

    void Close(GameObject go)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }


    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }
    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.RELIC_FORGE:
            case Opcodes.RELIC_ADVANCED:
                Init();
                break;
        }
    }
}
