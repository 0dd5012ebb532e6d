/*
 * Fills the title, content and inscription labels of one announcement entry from an
 * AnnouncementPro record.
 */
using UnityEngine;

public class AnnouncePrefab : MonoBehaviour {
	public UILabel Title;
	public UILabel Text;
	public UILabel Inscribe;

	public void Init (AnnouncementPro pro) {
		Title.text = pro.tTitle;
		Text.text = pro.tContent;
		Inscribe.text = pro.tInscribe;
	}
}
