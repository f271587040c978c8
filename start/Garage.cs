// The start: the garage prefab (UIDualGarage/DualGarage): its panels, each holding the parts the code
// shows on it, the inspector lists as long as the code reads them, and the item templates it copies.
using System;
using System.Reflection;
using UnityEngine;

namespace GameStart
{
	public static partial class Scenes
	{
		static void Garage(GameObject prefab)
		{
			GarageUIManager g = prefab.GetComponent<GarageUIManager>();
			// the car and card scroll lists: pages of eight items, each item a button of its own
			ScrollList(g.panelGarageScrollView, "CarItem", typeof(CardListItemTrigger), "UI-CarInfo/Crown");
			ScrollList(g.panelPlayerCardScrollView, "CardItem", typeof(SelectPartsItemTrigger), "UI-CardInfo/NewIcon");
			Under(g.panelGarage.gameObject, g.labelPlayerCoin);
			g.btnTitleCar.GetComponent<UIButton>().onClick.Add(new EventDelegate(g, "ChangeTitleCar"));
			List(g, "labelCarInfo", 9);
			List(g, "sliderCarInfo", 3);
			List(g, "spriteCarTypeIcon", 2, g.panelBottom.gameObject);
			List(g, "toggleGarage", 2);
			foreach (UIToggle tab in g.toggleGarage) tab.group = 20;	// the garage's two tabs
			List(g, "enableTuningIcon", 5);
			List(g, "toggleRent", 2, g.panelRaceCar.gameObject);
			foreach (UIToggle tab in g.toggleRent) tab.group = 21;	// my cars, the clan's cars
			Under(g.panelRaceCar.gameObject, g.labelPlayerCoinRace, g.objRentInfo.transform, g.objRentOwnerInfo.transform, g.objMyInfo.transform);
			Under(g.objRentInfo, g.labelRentCount, g.labelRentMaxCount, g.labelEmptyCar);
			Under(g.objRentOwnerInfo, g.labelRentUserLv, g.labelRentUser);
			Under(g.panelGarageInRace.gameObject, g.uiGarageCarInfo.transform);
			Under(g.panelNoMatchCar, g.labelNoMatchCar);
			// tuning: the car's level and experience, the chosen cards and the stats they raise
			Under(g.panelTuning.gameObject, g.labelTuningPlayerCoin, g.labelTuningCost, g.textureTuningCar, g.labelTuningCarLvl, g.labelTuningCurLvl,
				g.labelExpLvl, g.labelExp, g.sliderCurExp, g.sliderNewExp);
			List(g, "selectCardList", 8, g.panelTuning.gameObject);
			List(g, "expectTuningGage", 4, g.panelTuning.gameObject);
			List(g, "tuningUpIcon", 4, g.panelTuning.gameObject);
			List(g, "tuningUpGage", 4, g.panelTuning.gameObject);
			// the card list: the chosen card's sale price, or (tuning) the chosen cards and what they add
			Under(g.panelCardList.gameObject, g.labelCardListPlayerCoin, g.uiHaveCard.transform, g.uiTuningCardInfo.transform);
			Under(g.uiHaveCard, g.labelSellCardCost);
			Under(g.uiTuningCardInfo, g.labelDetailCurLvl, g.labelDetailExpLvl, g.labelDetailExp, g.sliderDetailCurExp, g.sliderDetailNewExp, g.labelTuningDetailCost);
			List(g, "selectDetailCardList", 8, g.uiTuningCardInfo);
			// refuelling: the car's gauge, the player's tank (one digit each) and the coins it costs
			Under(g.panelGasoline.gameObject, g.sliderGasolineBar, g.labelSpendValue, g.labelSpendCoin, g.labelCurGasolineValue, g.btnStartCharge,
				g.toggleGasolineTankStatus, g.labelGasolineTankStatus);
			List(g, "spriteTangGage", 4, g.panelGasoline.gameObject);
			Under(g.panelBreakResult.gameObject, g.tableBreakResult);
			g.resultItem = Template("resultItem");
			// compounding three cards into one
			List(g, "compoundViewObj", 2, g.panelCompound.gameObject);
			List(g, "compoundObj", 3, g.panelCompound.gameObject);
			List(g, "compoundCardTypeObj", 3, g.panelCompound.gameObject);
			List(g, "spriteCompoundCardTypeIcon", 2, g.panelCompound.gameObject);
			Under(g.panelCompound.gameObject, g.percentObj.transform);
			List(g, "objCompoundType", 5, g.panelCompoundResult.gameObject);
			Under(g.panelCompoundResult.gameObject, g.compoundParticleObj, g.compoundEffectCamera, g.compoundAnimation);
			// the new car's show (making a car, over-limit)
			List(g, "uiEffectObj", 4, g.panelEffect.gameObject);
			List(g, "uniqueIconEffect", 2, g.panelEffect.gameObject);
			List(g, "buildEffect", 2, g.panelEffect.gameObject);
			List(g, "effectCarTypeIcon", 2, g.panelEffect.gameObject);
			List(g, "sliderEffectCarInfo", 5, g.panelEffect.gameObject);
			List(g, "labelEffectCarInfo", 5, g.panelEffect.gameObject);
			Under(g.panelEffect.gameObject, g.effectCarTexture, g.particleObj, g.shineAnimation, g.effectCarmera);
			// the sell count box: its label is the count the code reads, a typed count (digits) sets it
			Under(g.panelSellPopup, g.inputObj, g.labelPartsCount, g.labelSellPrice);
			Under(g.inputObj.gameObject, g.labelSellCount);
			g.inputObj.label = g.labelSellCount;
			g.inputObj.onValidate = (text, at, c) => char.IsDigit(c) ? c : (char)0;
			g.inputObj.onSubmit.Add(new EventDelegate(g, "SetSellPartsCount"));
			// race items: one template per item (numbers 22601 on) for the shop and for the chosen strip, four slots
			Under(g.panelBuyItem.gameObject, g.tableItemList, g.tableSelectItemList, g.labelItemName, g.labelItemDesc, g.labelItemShopCurCoin, g.focusIcon, g.labelPlayerItemCoin);
			List(g, "lockedObj", 4, g.panelBuyItem.gameObject);
			foreach (GameObject locked in g.lockedObj) Shown(locked);
			g.raceItemObj = new GameObject[4];
			g.selectRaceItemObj = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				g.raceItemObj[i] = Shown(Template("raceItem" + (i + 1), typeof(ItemTrigger)));
				g.raceItemObj[i].GetComponent<ItemTrigger>().selectedItemNo = 22601 + i;
				g.selectRaceItemObj[i] = Shown(Template("selectRaceItem" + (i + 1), typeof(ItemTrigger)));
				g.selectRaceItemObj[i].GetComponent<ItemTrigger>().selectedItemNo = 22601 + i;
			}
			g.disableTeamBuffItem = Template("disableTeamBuffItem", typeof(ItemTrigger));
			// the flashes' tweens (still until played) lead on to the next step, as the prefab wires them
			Then<TweenAlpha>(g.buildEffect[0].gameObject, g, "ReverseWhiteEffect");
			Then<TweenAlpha>(g.buildEffect[1].gameObject, g, "EndWhiteEffect");
			GameObject baseCard = Part(g.panelCompoundResult.gameObject, "Base-CardItem");
			Then<TweenPosition>(baseCard, g, "ShowCompoundMoveEffectComplete");
			Then<TweenAlpha>(Part(baseCard, "White-Effect"), g, "ShowCompoundAlphaEffectComplete");
			List(g, "tutorialCharacter", 2, g.panelTutorial.gameObject);
			List(g, "tutorialObject", 19, g.panelTutorial.gameObject);
			Under(g.panelTutorial.gameObject, g.labelTutorial, g.tutorialDimBG);
			// the garage's panels for its own jobs and for a race's car, and what opens over them, start closed
			foreach (Component c in new Component[] { g.panelGarage, g.panelRaceCar, g.panelBuyItem, g.panelGarageInRace, g.panelSort, g.panelBreakResult, g.panelTuning,
				g.panelGasoline, g.panelCardList, g.panelSkip, g.panelCompound, g.panelCompoundResult, g.panelEffect, g.panelTutorial,
				g.panelSellPopup.transform, g.panelNoMatchCar.transform })
				c.gameObject.SetActive(false);
		}

		// a scroll list (the view's Grid) and the page it copies: eight items, each with its button script
		// and its mark (the title car's crown, a new card's sign)
		static void ScrollList(UIPanel view, string item, Type button, string mark)
		{
			GarageScrollList list = Part(view.gameObject, "Grid", typeof(GarageScrollList)).GetComponent<GarageScrollList>();
			list.Item = Template(item + "s");
			foreach (GameObject i in Parts(list.Item, item, GarageScrollList.GarageScrollGroupNum))
			{
				i.GetComponent(button);
				Shown(Part(i, mark));
			}
		}

		// a tween of the prefab's, still until played, that calls the owner's method when it ends
		static void Then<T>(GameObject go, MonoBehaviour owner, string method) where T : UITweener
		{
			T tween = go.GetComponent<T>();
			tween.enabled = false;
			tween.onFinished.Add(new EventDelegate(owner, method));
		}

		// a part whose art the screen must show: a sprite named after the part
		static GameObject Shown(GameObject part)
		{
			part.GetComponent<UISprite>().spriteName = part.name;
			return part;
		}

		// an asset the code copies (kept out of the scene)
		static GameObject Template(string name, params Type[] components)
		{
			GameObject go = EngineHost.NewPrefab(name);
			foreach (Type t in components) go.GetComponent(t);
			return go;
		}

		// an inspector list of the owner's: count blank parts under parent (the owner's object by default), named after the list
		static void List(Component owner, string field, int count, GameObject parent = null)
		{
			FieldInfo f = owner.GetType().GetField(field);
			Type t = f.FieldType.GetElementType();
			Array list = Array.CreateInstance(t, count);
			GameObject[] parts = Parts(parent ?? owner.gameObject, field, count);
			for (int i = 0; i < count; i++) list.SetValue(t == typeof(GameObject) ? parts[i] : (object)parts[i].GetComponent(t), i);
			f.SetValue(owner, list);
		}
	}
}
