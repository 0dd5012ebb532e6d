/*
 * Pools inactive instances of one prefab. Start pre-creates iniNum copies, GetObj hands one out
 * and activates it (adding extendsNum more when the pool is empty), and RecyObj deactivates an
 * object and puts it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjConfig : MonoBehaviour {

	public GameObject objType;

	public GameObjType gameObjType;

	public int iniNum = 4;//初始化数量 

	public int extendsNum = 1;//扩展数量
/// <summary>
/// 对象池
/// </summary>
	private List<GameObject> objPool = new List<GameObject>();

	// Use this for initialization
	void Start () {

		for (int i = 0; i < iniNum; i++) {

			NewObj();
		}
	}

/// <summary>
/// 获取池对象
/// </summary>
/// <returns>The object.</returns>
	public GameObject GetObj(){

		// If extendsNum is 0, the pool stays empty and objPool[0] throws.
		if ( objPool.Count == 0) {

			for (int i = 0; i < extendsNum; i++) {

				NewObj();
			}
		}

		GameObject obj = objPool[0];

		objPool.Remove(obj);

		obj.SetActive(true);

		return obj;
	}

    public void RecyObj(GameObject obj)
    {
        // A second return of the same object is rejected, so it can't be handed out twice.
        if (objPool.Contains(obj))
        {
            Debuger.LogError("RecyObj recy obj repeat obj = " + obj);
            return;
        }
        obj.SetActive(false);
        objPool.Add(obj);
    }

/// <summary>
/// 新建对象
/// </summary>
	private void NewObj(){

		GameObject obj =(GameObject)Instantiate (objType);

		objPool.Add(obj);

		obj.SetActive(false);
	}

}
