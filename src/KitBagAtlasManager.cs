/*
 * Maps each sprite name to the atlas that holds it, so a UISprite can be set by name alone.
 * Instance loads the prefab from Resources on first access and keeps its component. The name map
 * is built on the first SetSprite call by walking atlasList in order. When a name is duplicated,
 * the first atlas keeps it and an error is logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class KitBagAtlasManager : MonoBehaviour {

	public UIAtlas [] atlasList;
	private static KitBagAtlasManager instance;
	public static KitBagAtlasManager Instance{
		get{
			if(instance == null)
			{
                GameObject go = Resources.Load("Common/KitBagManager") as GameObject;
				// The component comes from the loaded prefab asset itself; nothing is instantiated
				// into the scene.
				instance =  go.GetComponent<KitBagAtlasManager>();
			}

			return instance;
		}
	}

	private Dictionary<string,UIAtlas> spriteDataList;

	private void Init()
	{
		// The map is built only once, so atlases added to atlasList afterwards are not picked up.
		if (spriteDataList == null) {
			spriteDataList = new Dictionary<string, UIAtlas>();
			
			for (int j = 0; j < atlasList.Length; j++) {
				
				List<UISpriteData> spriteList = atlasList[j].spriteList;
				
				for( int i =0 ;i < spriteList.Count ; i ++ )
				{
					if(spriteDataList.ContainsKey(spriteList[i].name))
					{
						Debuger.LogError(" sprite already exists ! sprite name : " + spriteList[i].name + 
						                 " in atlas : " + spriteDataList[spriteList[i].name].name
						                 + " current atlas " + atlasList[j].name);
						continue;
					}
					spriteDataList.Add(spriteList[i].name, atlasList[j]);
				}
			}
		}
	}

	public void SetSprite(UISprite sprite, string spriteName)
	{
		if ( spriteDataList == null )
				Init ();
		if(spriteDataList.ContainsKey(spriteName))
		{
            sprite.spriteName = spriteName;
			sprite.atlas = spriteDataList[spriteName];
		}
		else
		{
			// An unknown name blanks the sprite but leaves its previous atlas assigned.
			sprite.spriteName = string.Empty;
			Debuger.LogError("sprite not found : " + spriteName);
		}
	}
}
