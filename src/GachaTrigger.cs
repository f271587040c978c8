/*
 * Handles taps on one coin shop slot: GachaScrollList fills its fields, Start caches the
 * GachaUIManager found on Gacha(Clone) in a shared static field, and SelectCardItem plays a sound,
 * then forwards the fields unless selectedCarNo is 0.
 */
using UnityEngine;
using tellalix.protocol;

public class GachaTrigger : MonoBehaviour
{
    static GachaUIManager gachaUIManager;

    public int selectedCarNo;
    public int index;
    public int cardPrice;

    /// <summary>
    /// 購入が可能かユーザーのステータスに依存する
    /// </summary>
    public bool isEnableBuy;
    void Start()
    {
        if (gachaUIManager == null)
        {
            gachaUIManager = GameObject.Find("Gacha(Clone)").GetComponent<GachaUIManager>();
        }
    }

    public void SelectCardItem()
    {
        WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.SELECT_CARD);

        if (selectedCarNo != 0 )
        {
            gachaUIManager.SelectCardInShop(index, selectedCarNo, cardPrice, isEnableBuy);
        }
    }
}
