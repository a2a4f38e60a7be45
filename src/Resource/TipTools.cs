/*
 * Creates the shared overlay UI from prefabs under Prefab/UI/Common: dialogs, short tips,
 * scrolling notices, item previews and one reusable loading mask. init loads every prefab and
 * instantiates MainThread, so it must run before any Show method. Loading requests go through one
 * cached ShowLoading instance. A force flag lets one caller keep the mask up while ordinary
 * DisMaskLoading calls are ignored.
 */
using UnityEngine;

public class TipTools {

    public static GameObject dailogPrefab;
    public static GameObject tipPrefab;//提示页面
    public static GameObject scrollTipPrefab;//滚动提示页面
    public static GameObject loadingPrefab;
    private static GameObject loading;//正在加载
    private static GameObject equipItemShow;
    private static GameObject mercenaryItemShow;
    public static bool isForceShowLoading = false;
    public static bool scrollTipIsActive = false;
    private static System.Action aei;

    public static void init()
    {
        dailogPrefab = ResourceLoader.loadGameObject("Prefab/UI/Common/Dailog");
        tipPrefab = ResourceLoader.loadGameObject("Prefab/UI/Common/Tips");
        scrollTipPrefab = ResourceLoader.loadGameObject("Prefab/UI/Common/ScrollTips");
        loadingPrefab = ResourceLoader.loadGameObject("Prefab/UI/Common/loading");
        equipItemShow = ResourceLoader.loadGameObject("Prefab/UI/Common/EquipItemShow");
        mercenaryItemShow = ResourceLoader.loadGameObject("Prefab/UI/Common/MercenaryItemShow");
        GameObject g = ResourceLoader.loadGameObject("Prefab/UI/Common/MainThread");
        // A MainThread instance is created on each init call, and the prefab reference is not
        // kept.
        GameObject.Instantiate(g);
        g = null;
    }

    public static GameObject CreateLoading()
    {
        GameObject g = GameObject.Instantiate(loadingPrefab);
        g.transform.localPosition = Vector3.zero;
        // Created without a parent at the same 0.003 scale as the tips and dialogs; sortingOrder
        // 11000 puts it below those, which use 11001.
        g.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
        g.GetComponent<UIPanel>().sortingOrder = 11000;
        return g;
    }

    public static void ShowMaskLoadingForce()
    {
        // Set before showing, so DisMaskLoading calls in between are ignored; ShowLoading.Soon
        // cuts the spinner delay to 0.1 seconds.
        isForceShowLoading = true;
        ShowLoading.Soon();
        ShowMaskLoading();
    }

    public static void DisMaskLoadingForce()
    {
        // Cleared first, otherwise DisMaskLoading would return without hiding the mask.
        isForceShowLoading = false;
        DisMaskLoading();
        // Restores the 2-second delay after hiding, for the next non-forced show.
        ShowLoading.Reset();
    }

    public static void ShowMaskLoading()
    {
        // Created on first use and then reused, so repeated calls share one mask.
        if (loading == null)
        {
            loading = CreateLoading();
        }

        loading.GetComponent<ShowLoading>().Show();
    }

    public static void DisMaskLoading()
    {
        // While a forced show is active, only DisMaskLoadingForce hides the mask.
        if (isForceShowLoading)
        {
            return;
        }

        if (loading != null)
        {
            loading.GetComponent<ShowLoading>().dis();
        }
    }

    public static void ShowScrollTips(string txt)
    {
        // Set before the parent lookup and reset when there is nowhere to attach the notice.
        scrollTipIsActive = true;
        Transform parent = WorldMapView.GetBrodcastTransform();//滚动公告要在顶层显示

        if (parent == null)
        {
            scrollTipIsActive = false;
            return;
        }

        GameObject g = GameObject.Instantiate(scrollTipPrefab);
        // Parented under the broadcast transform with local position and scale reset, unlike the
        // other overlays, which stay at the root.
        g.transform.parent = parent;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = Vector3.one;
        
        g.GetComponent<BaseTips>().ShowScrollTip(txt,ScrollTipEnd);
    }

    static void ScrollTipEnd()
    {
        WorldMapView.GetBrodcastTransform();
    }


    /// <summary>
    /// time defaults to 1 and is passed to BaseTips.ShowTip; each call creates a new tip object.
    /// </summary>
    public static void ShowTip(string txt, float time = 1f)
    {
        GameObject g = GameObject.Instantiate(tipPrefab);
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
        g.GetComponent<UIPanel>().sortingOrder = 11001;
        g.GetComponent<BaseTips>().ShowTip(txt, time);
    }

    public static void ShowEquipItemShow(ItemInfo info)
    {
        GameObject g = GameObject.Instantiate(equipItemShow);
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
        g.GetComponent<UIPanel>().sortingOrder = 11001;
        g.GetComponent<EquipItemShow>().Init(info);
    }

    public static void ShowMercenaryItemShow(MercenarInfo info)
    {
        GameObject g = GameObject.Instantiate(mercenaryItemShow);
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
        g.GetComponent<UIPanel>().sortingOrder = 11001;
        g.GetComponent<MercenaryItemShow>().Init(info);
    }

    public static void ShowDailog(string txt, bool isTowBtn, System.Action yes, System.Action no, System.Action sure = null,bool isClose=true)
    {
        GameObject g = GameObject.Instantiate(dailogPrefab);
        g.GetComponent<UIPanel>().sortingOrder = 11001;
        // Besides sortingOrder 11001, the dialog panel's depth is set to 9000.
        g.GetComponent<UIPanel>().depth = 9000;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = new Vector3(0.003f, 0.003f, 0.003f);
        // The text, button mode, callbacks and isClose all pass unchanged to BaseDailog.
        g.GetComponent<BaseDailog>().ShowDailog(txt, isTowBtn, yes, no, sure,isClose);

    }

   
}
