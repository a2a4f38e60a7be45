using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI置灰：精灵换成灰色，取消时换回原来的颜色
/// </summary>
public class GreyUIController
{
    public enum AtlasName
    {
        WorldMap,
        ItemIcon,
        GameScene,
        BossIcon,
        MerPuzzle,
        InstanceZones,
    }

    private static GreyUIController instance;

    //置灰前的颜色
    private Dictionary<UISprite, Color> colors = new Dictionary<UISprite, Color>();

    public static GreyUIController GetInstance()
    {
        if (instance == null)
        {
            instance = new GreyUIController();
        }
        return instance;
    }

    public void ChangeObjectsToGray(GameObject go, bool bMapToGray, AtlasName atlas = AtlasName.WorldMap)
    {
        UISprite[] sprites = go.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < sprites.Length; i++)
        {
            ChangeUISpriteToGray(sprites[i], bMapToGray, atlas);
        }
    }

    public void ChangeUISpriteToGray(UISprite sprite, bool bMapToGray, AtlasName atlas = AtlasName.WorldMap)
    {
        if (bMapToGray)
        {
            if (!colors.ContainsKey(sprite))
            {
                colors.Add(sprite, sprite.color);
            }
            sprite.color = new Color(0.5f, 0.5f, 0.5f, sprite.color.a);
        }
        else if (colors.ContainsKey(sprite))
        {
            sprite.color = colors[sprite];
            colors.Remove(sprite);
        }
    }
}
