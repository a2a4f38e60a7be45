/*
 * Thin wrappers over Resources.Load for prefabs, text and textures, plus helpers that instantiate
 * a prefab from Prefab/UI/Common/ and can attach it under a parent. A load returns null when
 * nothing of the requested type exists at the path.
 */
using UnityEngine;

/// <summary>
/// 资源加载器
/// </summary>
public class ResourceLoader
{
    public static GameObject loadGameObject(string s)
    {
        GameObject go = (GameObject)Resources.Load(s, typeof(GameObject));
        return go;
    }

    public static TextAsset loadText(string s)
    {
        TextAsset text = (TextAsset)Resources.Load(s, typeof(TextAsset));
        return text;
    }

    public static Texture loadTexture(string s)
    {
        Texture tex = (Texture)Resources.Load(s, typeof(Texture));
        return tex;
    }

    public static Texture LoadPlotIcon(int i)
    {
        // Appends the number directly: i = 3 loads Texture/PlotIcon/PlotIcon3.
        return loadTexture("Texture/PlotIcon/PlotIcon" + i);
    }

    /// <summary>
    ///创建一个父物体为parent的新物体,用于批量创建
    /// </summary>
    /// <param name="s"></param>
    /// <param name="parent"></param>
    public static GameObject CreateCommonObj(string s, Transform parent = null)
    {
        GameObject go = loadGameObject("Prefab/UI/Common/" + s);
        GameObject g = InitGameObject(go, parent);
        go = null;
        return g;
    }

    public static GameObject InitGameObject(GameObject prefab, Transform parent)
    {
        var obj = Object.Instantiate(prefab) as GameObject;
        // With a parent, local position and scale are reset to the parent's origin and unit scale;
        // without one, the clone keeps the prefab's transform at the scene root.
        if (parent != null)
        {
            obj.transform.parent = parent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
        return obj;
    }
}
