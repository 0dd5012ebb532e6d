/*
 * Holds one city or town button on the country war map: its owning country, building kind and id.
 * CountryWarManager indexes cityBtns by id - 1. Init fills the two progress sprites with fixed
 * amounts.
 */
using UnityEngine;

public class CityManager : MonoBehaviour {
		public  enum Country{
			Wei,
			shu,
			wu
		}

		public enum Building{
			Town,
			City
		}

		public UISprite img;
		public Country country;
		public Building building;
		public UISprite shuProgress;
		public UISprite weiProgress;

		public int id;

		CountryWarManager countryWarManager;

		void Start () {
			Init();
		}

		void Init(){
			shuProgress.fillAmount = 0.7f;
			weiProgress.fillAmount = 0.8f;
		}
}
