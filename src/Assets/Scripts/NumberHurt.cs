/**
* @Description  : 人物伤害显示脚本
*/
using UnityEngine;
using DG.Tweening;

public class NumberHurt : MonoBehaviour
{
    //伤害数字图片
	public SpriteRenderer[] Numbers;
    //暴击特效
    public SpriteRenderer Crit;
    //闪避文字
    public SpriteRenderer Dodge;
    //伤害数字
    public GameObject Number;

    /// <summary>
    /// Shows a damage number with one sprite per digit, colored by hit type. It then plays a punch,
    /// rise and fade sequence that ends by rewinding and handing this transform to Scene.Despawn.
    /// </summary>
    public void SetNumber(int _number, bool isCrit = false, bool isKnight = false)
    {
        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        Number.SetActive(true);
        Dodge.gameObject.SetActive(false);
        // Values above 999999 are capped, so at most six digits are shown, matching the six-digit
        // offset below.
        if(_number > 999999)
        {
            _number = 999999;
        }
        string t_str = _number.ToString();
        Vector3 v3 = transform.localPosition;
        // Shifts the number left by 0.165 units for each digit short of six. For example, 1234 has
        // 4 digits, so x moves by 16.5 * 2 / 100 = 0.33.
        v3.x -= 16.5f * (6 - t_str.Length) / 100f;
        transform.localPosition = v3;

		// Numbers[0] holds the rightmost digit, because index i reads the character i places from
		// the end of the string. Renderers beyond the digit count are hidden.
		for (int i = 0; i < Numbers.Length; i++)
		{
            if (i < t_str.Length)
            {
                int number = int.Parse(t_str[t_str.Length - i - 1].ToString());
                Sprite sp = AudioTools.instance.GetTextureManager().GetColorNumbers(number);
                Numbers[i].gameObject.SetActive(true);
                Numbers[i].sprite = sp;
                // Crits are red on sorting order 4. Knight hits are white on order 4. Normal hits
                // are yellow on order 2. Only the knight and normal cases hide the Crit sprite.
                if (isCrit)
                {
                    Numbers[i].material.color = Color.red;
                    Numbers[i].sortingOrder = 4;
                }
                else if (isKnight)
                {
                    Numbers[i].material.color = Color.white;
                    Numbers[i].sortingOrder = 4;
                    Crit.gameObject.SetActive(false);
                }
                else
                {
                    Numbers[i].material.color = Color.yellow;
                    Numbers[i].sortingOrder = 2;
                    Crit.gameObject.SetActive(false);
                }
                Numbers[i].gameObject.SetActive(true);
            }
            else
            {
                Numbers[i].gameObject.SetActive(false);
            }
		}

        //播放缓动动画
        var seq = DOTween.Sequence();
        // A crit punches the Number child harder (scale 1.3, two vibrations) and despawns at 1
        // second. Other hits punch this transform and despawn at 0.8 seconds. Each callback
        // rewinds the sequence first, which restores the tweened values.
        if (isCrit)
        {
            seq.Append(Number.transform.DOPunchScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f, 2, 1.0f));
            seq.InsertCallback(1f, delegate
            {
                seq.Rewind(true);
                Singleton<GameManager>.Instance.Scene.Despawn(transform);
            });
        }
        else
        {
            seq.Append(this.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f, 1, 0.5f));
            seq.InsertCallback(0.8f, delegate
            {
                seq.Rewind(true);
                Singleton<GameManager>.Instance.Scene.Despawn(transform);
            });
        }

        // At 0.25 seconds each shown digit drops one sorting order: 4 becomes 3, and 2 becomes 1.
        seq.InsertCallback(0.25f, delegate {
            for (int i = 0; i < Numbers.Length; i++)
            {
                if (i < t_str.Length)
                {
                    if (isCrit || isKnight)
                    {
                        Numbers[i].sortingOrder = 3;
                    }
                    else
                    {
                        Numbers[i].sortingOrder = 1;
                    }
                }
            }
        });
        // From 0.3 seconds, the Number child rises 2 units while each shown digit fades out over
        // 0.5 seconds.
        seq.Insert(0.3f, Number.transform.DOMoveY(2f, 0.5f).SetRelative(true));
        for (int i = 0; i < Numbers.Length; i++)
        {
            if (i < t_str.Length)
            {
                seq.Insert(0.3f, Numbers[i].DOFade(0f, 0.5f));
            }
        }
    }

    /// <summary>
    /// 闪避
    /// </summary>
    public void ShowDodge()
    {
        // Shows only the dodge sprite: it punches, fades from 0.5 seconds and despawns at 1 second
        // after a rewind.
        Number.SetActive(false);
        Crit.gameObject.SetActive(false);
        Dodge.gameObject.SetActive(true);
        var seq = DOTween.Sequence();
        seq.Append(Dodge.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f),0.5f, 1, 0.1f));
        seq.Insert(0.5f, Dodge.DOFade(0f, 0.5f));
        seq.InsertCallback(1f, delegate
        {
            seq.Rewind(true);
            Singleton<GameManager>.Instance.Scene.Despawn(transform);
        });
    }

    /// <summary> 玩家加血 </summary>
    public void AddHP(int _number)
    {
        // Healing is shown in green.
        ShowRecoveryNumb(_number, Color.green);
    }

    /// <summary> 玩家加蓝 </summary>
    public void AddMP(int _number)
    {
        // Mana gain is shown in cyan.
        ShowRecoveryNumb(_number, Color.cyan);
    }

    /// <summary> 显示治疗蓝色绿色数字 </summary>
    public void ShowRecoveryNumb(int _number, Color color)
    {
        // Uses the same digit layout as SetNumber, drawn in the given color on sorting order 2.
        // Order becomes 3 at 0.25 seconds. The Number child rises 2 units over 0.8 seconds while
        // the digits fade from 0.3 seconds, and the object despawns at 0.8 seconds.
        if(!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        Number.SetActive(true);
        Dodge.gameObject.SetActive(false);
        if(_number > 999999)
        {
            _number = 999999;
        }
        string t_str = _number.ToString();
        Vector3 v3 = transform.localPosition;
        v3.x -= 16.5f * (6 - t_str.Length) / 100f;
        transform.localPosition = v3;

		for (int i = 0; i < Numbers.Length; i++)
		{
            if (i < t_str.Length)
            {
                int number = int.Parse(t_str[t_str.Length - i - 1].ToString());
                Sprite sp = AudioTools.instance.GetTextureManager().GetColorNumbers(number);
                Numbers[i].gameObject.SetActive(true);
                Numbers[i].sprite = sp;
                Numbers[i].material.color = color;
                Numbers[i].sortingOrder = 2;
                Crit.gameObject.SetActive(false);
                Numbers[i].gameObject.SetActive(true);
            }
            else
            {
                Numbers[i].gameObject.SetActive(false);
            }
		}

        var seq = DOTween.Sequence();
        seq.Append(Number.transform.DOMoveY(2f, 0.8f).SetRelative(true));

        seq.InsertCallback(0.8f, delegate
        {
            seq.Rewind(true);
            Singleton<GameManager>.Instance.Scene.Despawn(transform);
        });

        seq.InsertCallback(0.25f, delegate {
            for (int i = 0; i < Numbers.Length; i++)
            {
                if (i < t_str.Length)
                {
                    Numbers[i].sortingOrder = 3;
                }
            }
        });
        for (int i = 0; i < Numbers.Length; i++)
        {
            if (i < t_str.Length)
            {
                seq.Insert(0.3f, Numbers[i].DOFade(0f, 0.5f));
            }
        }
    }
}
