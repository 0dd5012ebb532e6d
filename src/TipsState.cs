using UnityEngine;

/// <summary>
/// Shows or hides this object from a config value. An id of 0 leaves the object as it is; otherwise
/// it is active only when the value equals exactly 1.
/// </summary>
public class TipsState : MonoBehaviour
{
    public int intProId;
    public TableName useTable;

	// Use this for initialization
	void Start ()
	{
		if (intProId != 0) {
			bool result = false;
            // IntPro reads the IntPro table; any other table name falls back to the
            // IntBasePro table.
            if (useTable == TableName.IntPro)
            {
				result = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue ((IntProEnum)intProId) == 1;
			} else {
				result = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue ((IntBaseProEnum)intProId) == 1;
			}
			gameObject.SetActive (result);
		}
	}
}
