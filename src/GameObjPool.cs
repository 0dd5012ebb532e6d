/*
 * Routes get and recycle requests to the GameObjConfig pool registered for each GameObjType. Start
 * builds that lookup from the inspector array.
 */
using System.Collections.Generic;
using UnityEngine;



public class GameObjPool : MonoBehaviour {

    public GameObjConfig[] gameObjConfigPool;

	public int GameObjTypeNum = 1;

    public Dictionary<GameObjType, GameObjConfig> objPool = new Dictionary<GameObjType, GameObjConfig>();

	// Use this for initialization
	void Start () {
	    foreach (GameObjConfig config in this.gameObjConfigPool) 
        {
	        // Assigning through the indexer lets a later config with the same type replace an
	        // earlier one instead of throwing.
	        this.objPool[config.gameObjType] = config;
	    }
	}


    public GameObject GetObjByType(GameObjType gameObjType)
    {
        if (this.objPool.ContainsKey(gameObjType))
        {
            return this.objPool[gameObjType].GetObj();
        }
        else
        {
            Debuger.LogError("GetObjByType is null, gameObjType = " + gameObjType);
            // Unknown types return null, so callers must check the result.
            return null;
        }
    }

    public void RecyObjByType(GameObjType gameObjType, GameObject obj)
    {
        if (this.objPool.ContainsKey(gameObjType))
        {
            this.objPool[gameObjType].RecyObj(obj);
        }
        else
        {
            Debuger.LogError("RemoveObjByType gameObjType type not fond gameObjType = " + gameObjType);
        }
    }
}
