/*
 * Car selection screen. The left and right buttons step DataManager.currentCar through the
 * textures array, put each texture on a shared material, and call mUpdate to refresh the arrows
 * and the buy or play button. A car counts as owned if it is the first one, is marked in
 * boughtCars, or the game runs as the web build. Buying spends diamonds from the price table or
 * opens the store when the player has too few.
 */
using UnityEngine;
using System;

public class Garage : CustomUnitySingleton<Garage> 
{
	public GameObject menuPanel;
	public GameObject garageObject;

	public GameObject buyButton;
	public UILabel buyLabel;
	public GameObject playButton;

	public GameObject leftButton;
	public GameObject rightButton;

	public Material material;
	public Texture[] textures;
	
	/// <summary>
	/// Prices by car index; it needs at least as many entries as textures, because mUpdate and
	/// clickBuy index it with carIndex.
	/// </summary>
	private readonly int[] carPricesDiamonds = { 0, 1, 3, 5, 10, 20 ,30, 40, 60, 80, 100, 120, 130, 150 };

	/// <summary>
	/// Orders textures by name, so the car index and price follow the asset names.
	/// </summary>
	[ContextMenu("Sort Textures")]
	public void SortTextures() {
		Array.Sort(textures, delegate(Texture x, Texture y) {
			return String.Compare(x.name, y.name);
		});
	}
    
    void OnEnable()
    {
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(menuPanel);
		garageObject.SetActive(true);
        // Shows the car chosen last, because carIndex is stored in DataManager.
        material.SetTexture(0, textures[carIndex]);

        mUpdate();
	}

	void OnDisable()
	{
        if (garageObject != null)
        {
			garageObject.SetActive(false);
        }
	}

	public bool isCarBought
	{
		get { return carIndex == 0 || CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.boughtCars[carIndex] || CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Web; }
	}
	
	public void clickNext()
	{
        if (isCarBought)
        {
			CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game);
        }
    }
    
	/// <summary>
	/// Stored in DataManager, so the choice lasts after this screen is left.
	/// </summary>
	private int carIndex
	{
		get { return CustomUnitySingletonPersistent<DataManager>.Instance.currentCar; }
		set { CustomUnitySingletonPersistent<DataManager>.Instance.currentCar = value; }
	}
    public void clickRight()
    {
		// Stepping stops at either end, where mUpdate also hides the arrow.
		if (carIndex < textures.Length - 1)
        {
			// The pre-increment writes the new index to DataManager before the texture is picked.
			material.SetTexture(0, textures[++carIndex]);
            mUpdate();
        }
    }
    
    public void clickLeft()
    {
		if (carIndex > 0)
        {
			material.SetTexture(0, textures[--carIndex]);
            mUpdate();
        }
    }
    
	private void mUpdate()
	{
		leftButton.SetActive(carIndex != 0);
		rightButton.SetActive(carIndex != textures.Length - 1);
		
		buyButton.SetActive(!isCarBought);
		buyLabel.text = "Buy for " + carPricesDiamonds[carIndex];
		playButton.SetActive(isCarBought);
	}

	public void clickBuy()
	{
		if (!isCarBought)
        {
			// For example, car 3 costs 5: with 7 diamonds, 2 remain and the car is recorded; with
			// 4, the store opens.
			if (CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds >= carPricesDiamonds[carIndex])
            {
				CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds -= carPricesDiamonds[carIndex];
                CustomUnitySingletonPersistent<DataManager>.Instance.buyNewCar(carIndex);
                mUpdate();
            }
            else
            {
                CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
            }
        }
	}
}
