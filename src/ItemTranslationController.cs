/*
 * Each frame, casts a ray along this object's forward axis up to itemDetectionDistance. On hitting
 * an object with ItemTranslation, it shows the taught-language name, a dash, then the
 * user-language name, and stores both names in static fields. A hit without ItemTranslation clears
 * the text and the fields, while no hit clears only the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTranslationController : MonoBehaviour {

	public static string item_userLanguage;
	public static string item_taughtLanguage;
	public Text textUI;
	public float itemDetectionDistance = 30f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		Ray popup_ray = new Ray(this.transform.position, this.transform.forward);
		RaycastHit popup_rayHitInfo;

		// Detection of translatable items
		if(Physics.Raycast(popup_ray, out popup_rayHitInfo, this.itemDetectionDistance))
		{
			ItemTranslation itemTranslation = popup_rayHitInfo.transform.GetComponent<ItemTranslation>();
			if(itemTranslation != null)
			{

				item_userLanguage = itemTranslation.GetItemName(false);
				item_taughtLanguage = itemTranslation.GetItemName(true);
				this.textUI.text = item_taughtLanguage + " - " + item_userLanguage;
			}
			else
			{
				item_userLanguage = string.Empty;
				item_taughtLanguage = string.Empty;
				this.textUI.text = string.Empty;
			}
		}
		else
		{
			this.textUI.text = string.Empty;
		}
	}
}
