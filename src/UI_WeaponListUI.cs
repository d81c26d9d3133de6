/*
 * Weapon shop and selector. The current index is kept in the static curSelectWeaponNO and saved to
 * PlayerPrefs. The arrow buttons step through the list with wrap-around. ShowWeapon loads the
 * chosen WeaponData, replaces the spinning preview model, and shows the price or the select button
 * depending on whether the weapon is owned. Buying deducts gold and saves; selecting hands the
 * weapon to GameManger and hides the panel.
 */
using UnityEngine;

public class UI_WeaponListUI : MonoBehaviour
{
	private static UI_WeaponListUI inter;
	private static int curSelectWeaponNO = 0;
	private GameObject curShowWeaponModel;
	private WeaponData curSelectWeapon;

	public WeaponList weaponList;

	public UILabel weaponNameLabel;
	public UILabel weaponPriceLabel;
	public UILabel playerGoldLabel;


	public UIEventListener previousWeaponButton;
	public UIEventListener nextWeaponButton;
	public UIEventListener buyButton;
	public UIEventListener selectButton;
		
	void Awake()
	{
		inter = this;
		
		// GetInt returns 0 when the key is absent; a saved index beyond the list is reset to 0.
		curSelectWeaponNO = PlayerPrefs.GetInt("CurSelectWeaponNumber");
		if(curSelectWeaponNO >= weaponList.weaponCount){
			curSelectWeaponNO = 0;
		}
		
		previousWeaponButton.onClick += previousWeaponButton_OnClick;
		nextWeaponButton.onClick += nextWeaponButton_OnClick;
		buyButton.onClick += buyButton_OnClick;
		selectButton.onClick += selectButton_OnClick;
		// Calling ShowWeapon here sets curSelectWeapon before any button can be clicked.
		ShowWeapon();
	}
	
	// Use this for initialization
	void Start () {
		
	}

	
	// Update is called once per frame
	void Update () {
		if(curShowWeaponModel != null){
			// Turns the preview by 20 degrees per second around the y axis, independent of frame
			// rate.
			curShowWeaponModel.transform.Rotate(0, -20*Time.deltaTime, 0);
		}
		if(curSelectWeapon != null){
			weaponNameLabel.text =  curSelectWeapon.weaponName;
			weaponPriceLabel.text = curSelectWeapon.weaponPrice.ToString();
			playerGoldLabel.text = PlayerData.playerGold.ToString();
		}
	}
	
	void previousWeaponButton_OnClick(GameObject go)
	{
		curSelectWeaponNO -- ;
		// Example with 3 weapons: stepping back from 0 gives -1, which wraps to 2.
		if(curSelectWeaponNO < 0){
			curSelectWeaponNO = weaponList.weaponCount-1;
		}
		ShowWeapon();
	}

	void nextWeaponButton_OnClick(GameObject go)
	{
		curSelectWeaponNO ++ ;
		if(curSelectWeaponNO >= weaponList.weaponCount){
			curSelectWeaponNO = 0;
		}
		ShowWeapon();
	}

	void selectButton_OnClick(GameObject go)
	{
		// In the editor any weapon can be selected; in a build, only bought ones.
		if(Application.isEditor){
			this.gameObject.SetActive(false);
			GameManger.SetWeaponData(curSelectWeapon);
		}
		else{
			if(curSelectWeapon.isBuy){
				this.gameObject.SetActive(false);
				GameManger.SetWeaponData(curSelectWeapon);
			}
			else{
			
			}
		}
		  
		// Ads are hidden whether or not a weapon was selected.
		ADManger.Hide();
	}
	
	void buyButton_OnClick(GameObject go)
	{
		// Gold must cover the price: 100 gold buys a 100-gold weapon and leaves 0, while 99 gold
		// does not.
		if(!curSelectWeapon.isBuy && PlayerData.playerGold - curSelectWeapon.weaponPrice >= 0){
			PlayerData.playerGold -= curSelectWeapon.weaponPrice;
			curSelectWeapon.ToBuy();
			PlayerData.Save();
			// Redrawing hides the price and reveals the select button now that the weapon is
			// bought.
			ShowWeapon();
		}
		else{

		}
	}


	void ShowWeapon()
	{
		curSelectWeapon = weaponList.GetWeapon(curSelectWeaponNO);
		curSelectWeapon.Load();
		
		Vector3 localEulerAngles = new Vector3(0, -90, 0);
		if(curShowWeaponModel != null){
			// The new model takes over the old one's rotation so the spin continues; the first
			// model starts at y -90.
			localEulerAngles = curShowWeaponModel.transform.localEulerAngles;
			Destroy(curShowWeaponModel);
		}
		if(curSelectWeapon.weaponModel != null)
		{
			curShowWeaponModel = Instantiate(curSelectWeapon.weaponModel) as GameObject;
			curShowWeaponModel.transform.localEulerAngles = localEulerAngles;
			curShowWeaponModel.transform.parent = this.transform;
		}

		if(curSelectWeapon.isBuy){
			weaponPriceLabel.gameObject.SetActive(false);
		}else{
			weaponPriceLabel.gameObject.SetActive(true);
		}
		
		if(curSelectWeapon.isBuy){
			selectButton.gameObject.SetActive(true);
		}else{
			selectButton.gameObject.SetActive(false);
		}
		
		// Saved on every change, so Awake restores this weapon the next time the panel loads.
		PlayerPrefs.SetInt("CurSelectWeaponNumber", curSelectWeaponNO);
	}


	//===========================
		
	public static void Show()
	{
		inter.gameObject.SetActive(true);
		ADManger.Show();
	}
}
