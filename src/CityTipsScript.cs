/*
 * Holds the action popup for a clicked city. Init enables attack only when the target belongs to
 * another country, and defend only when it belongs to the player's. Either action moves the player
 * marker to the target and hides the popup.
 */
using UnityEngine;

public class CityTipsScript : MonoBehaviour {


		public UIButton attackBtn;
		public UIButton defenseBtn;

		CityManager mMycity;

		CityManager mOtherCity;

		void Start () {
			UIEventListener.Get(attackBtn.gameObject).onClick = GoAttack;
			UIEventListener.Get(defenseBtn.gameObject).onClick = GoDefense;

		}

		public void Init(CityManager myCity,CityManager otherCity)
		{
			mMycity = myCity;
			mOtherCity = otherCity;

			if(mMycity.country == mOtherCity.country){
				attackBtn.isEnabled = false;
				defenseBtn.isEnabled = true;
			}else{
				attackBtn.isEnabled = true;
				defenseBtn.isEnabled = false;
			}
		}

		void GoAttack(GameObject sender){
			// Attacking gives the target to the player's country and changes its sprite. Indexing
			// by id - 1 assumes ids start at 1.
			CountryWarManager.instance.cityBtns[mOtherCity.id-1].country = mMycity.country;
			CountryWarManager.instance.cityBtns[mOtherCity.id-1].img.spriteName ="wu01";

			CountryWarManager.instance.playPos = mOtherCity.id;

			CountryWarManager.instance.ShowMoveTips();

			gameObject.SetActive(false);
		}

		void GoDefense(GameObject sender){
			CountryWarManager.instance.playPos = mOtherCity.id;
			CountryWarManager.instance.ShowMoveTips();
			gameObject.SetActive(false);
		}
}
