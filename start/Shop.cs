// The start: the gacha prefab (UIGacha/Gacha), the car collection (UICarCollection/CarCollection), the gem
// shop (the menu scene's Panel-Shop) and the limited offer of a race's result (Race/RaceResult's
// Panel-LimitSellerPopup): the inspector lists as long as the code reads them, the parts the code shows on
// each panel under it, and the panels that open on demand hidden.
using System;
using System.Linq;
using UnityEngine;

namespace GameStart
{
	public static partial class Scenes
	{
		// the frame and a panel for each of the four gachas, their tabs, the lucky gauge's seven icons, the
		// reveal's parts (hidden until a draw) and the coin shop's buttons; the make-car flash's two tweens
		// hand over to the next step when they finish
		static void Gacha(GameObject prefab)
		{
			GachaUIManager gacha = prefab.GetComponent<GachaUIManager>();
			gacha.gachaObject = Parts(prefab, "gachaObject", 5);
			gacha.toggleGacha = Tabs(prefab, "toggleGacha", 11, gacha, "ShowCouponGacha", "ShowPreminuGacha", "ShowChoroqGacha", "ShowZentemexGacha");
			Under(gacha.panelCatalogue.gameObject, gacha.panelCatalogueScrollView, gacha.labelCatalogueTitle);
			Under(gacha.panelCoinShop.gameObject, gacha.panelCoinShopScrollView, gacha.labelCoinShopGold, gacha.selectCardInfoObj.transform);
			gacha.tutorialCharacter = Parts(gacha.panelTutorial.gameObject, "tutorialCharacter", 2);
			gacha.tutorialObject = Parts(gacha.panelTutorial.gameObject, "tutorialObject", 3);
			gacha.luckyIcon = Parts<UISprite>(gacha.luckyObject, "luckyIcon", 7);
			GameObject effect = gacha.panelGachaEffect.gameObject;
			gacha.effectCarmera = Parts<Camera>(effect, "effectCarmera", 2);
			gacha.uiEffectObj = Enum.GetNames(typeof(Common.Def.UIEffectType)).Select(name => Part(effect, name)).ToArray();
			GameObject sequence = gacha.uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_SEQUENCE];
			gacha.uiSequenceCardObj = Parts(sequence, "uiSequenceCardObj", Common.Def.MAX_GACHA_SEQUENCE);
			Under(sequence, gacha.btnSequenceCloseObj.transform);
			gacha.carGradeObj = Parts(effect, "carGradeObj", Common.Def.MAX_CAR_GRADE);
			gacha.starParticleObj = Parts<ParticleSystem>(effect, "starParticleObj", 2);
			gacha.shineParticleObj = Parts<ParticleSystem>(effect, "shineParticleObj", 2);
			gacha.curtainAnimation = Parts<Animation>(effect, "curtainAnimation", 4);
			gacha.gachaAniBGTexture = Parts<UITexture>(effect, "gachaAniBGTexture", 2);
			GameObject info = gacha.uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARDINFO];
			gacha.carTypeIcon = Parts<UISprite>(info, "carTypeIcon", 2);
			gacha.sliderCarInfo = Parts<UISlider>(info, "sliderCarInfo", 5);
			gacha.labelCarInfo = Parts<UILabel>(info, "labelCarInfo", 5);
			Under(gacha.uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_EXIST], gacha.objNormalGetCard.transform, gacha.objOverLimitGetCard.transform, gacha.btnAgain);
			gacha.buildEffect = Parts<UISprite>(effect, "buildEffect", 2);
			gacha.buildEffect[0].GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(gacha, "ReverseWhiteEffect"));
			gacha.buildEffect[1].GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(gacha, "EndWhiteEffect"));
			gacha.uniqueIconEffect = Parts<UISprite>(gacha.uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_CARD2], "uniqueIconEffect", 2);
			gacha.btnCoinShop = Parts<UIButton>(gacha.panelCoinShop.gameObject, "btnCoinShop", 2);
			gacha.coinResultBtn = Parts<UIButton>(gacha.uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_COIN_SHOP], "coinResultBtn", 4);
			// a tap on the reveal moves it on; the buttons the code names, and the new card's make-car button, tell the screen
			Button(effect.GetComponent<UIButton>(), gacha, "SkipAnimation");
			Button(gacha.btnAgain, gacha, "StartBonusGacha");
			Button(gacha.btnCatalogue, gacha, "ShowCatalogue");
			Button(gacha.btnCoinShop[(int)Common.Def.CoinShopBtnType.TYPE_BUY], gacha, "PurchaseCard");
			Button(gacha.coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_BUILD], gacha, "StartBuildCar");
			Button(gacha.coinResultBtn[(int)Common.Def.GachaCoinResultBtnType.TYPE_FORWARD], gacha, "CloseCoinShopEffect");
			Button(Part(gacha.uiEffectObj[(int)Common.Def.UIEffectType.UI_GACHA_BTN_NEW], "Btn-MakeCar").GetComponent<UIButton>(), gacha, "StartBuildCar");
			foreach (GameObject go in gacha.uiEffectObj.Concat(gacha.buildEffect.Select(b => b.gameObject)).Concat(new[] { effect, gacha.panelCatalogue.gameObject,
				gacha.panelCoinShop.gameObject, gacha.panelSorting.gameObject, gacha.panelTutorial.gameObject, gacha.labelStart }))
				go.SetActive(false);
		}

		// a tab per brand (the first on, as the list starts), the list (shown once loaded) and the sorting panel
		static void CarCollection(GameObject prefab)
		{
			CarCollectionUIManager collection = prefab.GetComponent<CarCollectionUIManager>();
			collection.toggleBrand = Tabs(prefab, "toggleBrand", 12, collection, "ShowCylarixCarList", "ShowKiaCarList", "ShowChoroqCarList");
			Under(collection.uiDefault, collection.panelCollectionScrollView);
			collection.uiDefault.SetActive(false);
			collection.panelSort.gameObject.SetActive(false);
		}

		// the gem shop of the menu scene: its product list and the monthly pack's days, each shown when it opens
		static void GemShop(GameObject panel)
		{
			ShopUIManager shop = panel.GetComponent<ShopUIManager>();
			Under(shop.goShopList, shop.gridItem);
			Under(shop.goMonthlyPackInfo, shop.labelMonthlyPackDay);
			foreach (GameObject go in new[] { shop.goShopList, shop.goMonthlyPackInfo, shop.prefShopItem })
				go.SetActive(false);
		}

		// the limited offer of a race's result: its labels on its panel, hidden with its two buttons until it opens
		static void LimitSeller(GameObject popup)
		{
			LimitShopUIManager shop = popup.GetComponent<LimitShopUIManager>();
			Under(shop.uiDefault, shop.labelItem1Count, shop.labelItem1Percent, shop.labelItemCost);
			Button(shop.buyBtn, shop, "BuyLimiteItem");
			Button(shop.closeBtn, shop, "CloseLimiteShop");
			foreach (GameObject go in new[] { shop.uiDefault, shop.buyBtn.gameObject, shop.closeBtn.gameObject })
				go.SetActive(false);
		}

		// a group of toggles (a number no other screen part uses), the first on, each telling the screen when tapped
		static UIToggle[] Tabs(GameObject parent, string name, int group, MonoBehaviour screen, params string[] methods)
		{
			UIToggle[] tabs = Parts<UIToggle>(parent, name, methods.Length);
			for (int i = 0; i < tabs.Length; i++)
			{
				tabs[i].group = group;
				tabs[i].value = i == 0;
				UIButtonMessage message = tabs[i].GetComponent<UIButtonMessage>();
				message.target = screen.gameObject;
				message.functionName = methods[i];
			}
			return tabs;
		}

		static void Button(UIButton button, MonoBehaviour screen, string method)
		{
			button.onClick.Add(new EventDelegate(screen, method));
		}

		static T[] Parts<T>(GameObject parent, string name, int count) where T : Component
		{
			return Parts(parent, name, count).Select(g => g.GetComponent<T>()).ToArray();
		}
	}
}
