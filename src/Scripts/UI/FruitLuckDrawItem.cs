/*
 * One slot on a fruit luck-draw board. Init loads the config for its index and picks the view by
 * type: 1 shows an item, 2 a luck icon, 3 the player model. Only type 1 fills the item icon,
 * rarity background, chip marker, glow and count. Lighten and TurnOff drive the highlight as the
 * board runs, and isOn marks a highlight that is held.
 */
using UnityEngine;
using System;

public class FruitLuckDrawItem : MonoBehaviour
{
  public UISprite MerIcon;
  public UISprite BG;
  public GameObject ClipIcon;
  public UILabel BetCountLabel;
  public GameObject LightSprite;
  public GameObject BetCount;
  public TweenScale LightTS;
  public GameObject LuckIcon;
  public GameObject Mercenary;
  public UISprite Light;
  public GameObject ManPlayer;
  public GameObject WomanPlayer;
  public GameObject EquipPlayer;

  private int index;
  private int betCount;

  private FruitLuckDrawConfig luckConfig;
  private ItemInfo luckItemInfo = null;


  public bool isOn = false;
  public void Init(int index)
  {
    BetCount.SetActive(false);
    luckConfig = GameDB.GetFruitLuckDrawConfig(index);
    Light.gameObject.SetActive(false);
    this.index = index;
    LightSprite.SetActive(false);
    Mercenary.SetActive(luckConfig.Type == 1);
    LuckIcon.SetActive(luckConfig.Type == 2);
    //主角装备
    ManPlayer.SetActive(Singleton<PlayerData>.Instance.selfData.IsMan());
    // Both player models get a suit whichever one is visible; the suit and role numbers come
    // straight from the code.
    ManPlayer.GetComponent<ChangeEquController>().ChangeSuit(13, (int)GameConfig.MAN_PLAYER);
    WomanPlayer.SetActive(!Singleton<PlayerData>.Instance.selfData.IsMan());
    WomanPlayer.GetComponent<ChangeEquController>().ChangeSuit(26, (int)GameConfig.WOMAN_PLAYER);

    EquipPlayer.SetActive(luckConfig.Type == 3);

    switch (luckConfig.Type)
    {
      case 1:
        {
          luckItemInfo = luckConfig.GetItemInfo();
          MerIcon.spriteName = luckItemInfo.GetItemIconName();
          BG.spriteName = luckItemInfo.GetEquipRareBG();
          ClipIcon.SetActive(luckItemInfo.GetTableIndex() == ItemTabelIndex.CHIPS);
          MerIcon.transform.localScale = new Vector3(luckConfig.Zoom, luckConfig.Zoom);
          // Glow appears for a real rarity above 1 outside the ITEMS table; for example, rarity 3
          // uses "EquipBGLight2".
          if (luckItemInfo.GetRealRareLv() > 1 && luckItemInfo.GetTableIndex() != ItemTabelIndex.ITEMS)
          {
            Light.gameObject.SetActive(true);
            Light.spriteName = "EquipBGLight" + (luckItemInfo.GetRealRareLv() - 1);
          }
          SetTimes();
        }
        break;
      default:
        break;
    }

  }

  public ItemInfo GetLuckItemInfo()
  {
    return luckItemInfo;
  }

  public int GetType()
  {
    return luckConfig.Type;
  }

  public int GetIndex()
  {
    return index;
  }

  private void SetTimes()
  {
    // The badge shows only for counts above 1, but the label is always written, for example "X3".
    BetCount.SetActive(luckItemInfo.GetNum() > 1);
    BetCountLabel.text = "X" + luckItemInfo.GetNum();
  }

  /// <summary>
  /// Stops the scale tween and shows the highlight at full size and alpha. With autoOff and no held
  /// light, it fades to 0 over 0.5s; otherwise it marks the light held, so later auto-off calls
  /// don't fade it. It plays the run sound on every call.
  /// </summary>
  public void Lighten(bool autoOff = true)
  {
    LightTS.enabled = false;
    LightSprite.transform.localScale = Vector3.one;
    
    LightSprite.SetActive(true);
    LightSprite.GetComponent<UISprite>().alpha = 1f;

    if (autoOff && !isOn)
    {
      TweenAlpha.Begin(LightSprite, 0.5f, 0f);
      isOn = false;
    }
    else
    { 
      isOn = true;
    }
    AudioTools.instance.GetAudioManager().PlaySE("FruitsRun", 0);
  }

  public void TurnOff()
  {
    // Hides the highlight by alpha only, leaving the object active, and clears the held flag.
    LightSprite.GetComponent<UISprite>().alpha = 0f;
    isOn = false;
  }
}
