/**
 * @Description  : 游戏UI窗口控制器
 */ 
using UnityEngine;
using DG.Tweening;

/// <summary>
/// GUI控制器，控制界面窗口的显示
/// </summary>
public class GUIController:MonoBehaviour
{
    //UI管理器
    public UIGameScenePanel gameScenePanel;
    private GUIStyle labelStyle;
    private GUIStyle labelStyleTR;
    private GUIStyle btnStyle;
    private GameManager gameManager;
    
    public void Awake()
    {
        
    }

    public void Start()
    {
        // The GameManager singleton is cached once here at start.
        gameManager = Singleton<GameManager>.Instance;
        // The label style uses 18-point white text. labelStyleTR is then given upper-left
        // alignment.
        labelStyle = new GUIStyle();
        labelStyle.fontSize = 18;
        labelStyle.normal.textColor = Color.white;
        labelStyleTR = labelStyle;
        labelStyleTR.alignment = TextAnchor.UpperLeft;
    }

    public void OnGUI()
    {
        
    }
}
